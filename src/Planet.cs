/*
 * A circular body in a scene graph whose child nodes are also planets. update spins the body and
 * removes dead children. interactAll runs each frame with the model transform pushed, so each
 * child's centre comes out in world coordinates. It applies gravity and contact effects to ships
 * and takes damage from blasters and missiles. Once health drops below 1 the body bursts into
 * sparks and hides, and its parent removes it on the next update.
 */
using System;
using Microsoft.Xna.Framework;
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using UWBGL_WinForms_Lib1;

namespace LastStarFighter
{
    public class Planet : UWB_SceneNode
    {

        /// <summary>
        /// The spin rate, in degrees per second.
        /// </summary>
        protected float mRotation;
        protected float mHealth;

        protected bool mIsDead;

        public Planet()
        {
        }
        /// <summary>
        /// Besides the spin rate, this resets health to 1000 and marks the planet alive. A planet
        /// that never gets this call keeps zero health.
        /// </summary>
        public void setRotation(float rot)
        {
           
            mRotation = rot;
            mHealth = 1000f;
            mIsDead = false;
        }

        public virtual void update(float elapsedSeconds)
        {
            //here we spin the planets
            mXFormInfo.setRotationDegrees(mXFormInfo.getRotationInDegrees() + mRotation * elapsedSeconds);
            // Deleting shifts the later children down, so i and length step back to revisit the
            // same slot. With children A, B, C and A dead, B is checked next at index 0.
            int length = this.mChildNodes.count();
            for (int i=0; i<length; i++)
            {
                // Every child node must be a Planet, or this cast throws.
                Planet p = (Planet)mChildNodes.getItem(i);
                if (p.isDead())
                {
                    mChildNodes.deleteItem(i);

                    length--;
                    i--;
                }
                else
                {
                    p.update(elapsedSeconds);
                }
                
            }
        }
        public void gravityAndCollisionToShips(UWB_Array<StarShip> ships, UWB_XNADrawHelper helper)
        {
        

        }
        public virtual void explodePlanet(Vector3 center, float radius)
        {
            // The spark count is ten per unit of radius, so a radius-15 planet gives 150.
            Burn.addFireWorksToModel(center, (int)(radius * 10), 4f, 3f, radius, mPrimitive.getFlatColor());
            // Hiding the circle stops all further collision checks in interactAll, since they
            // require it to be visible.
            mPrimitive.setVisible(false);
            mIsDead = true;
        }

        public bool isDead()
        {
            return mIsDead;
        }

        public virtual void interactAll(UWB_XNADrawHelper helper, UWB_PrimitiveList freeParticles, UWB_PrimitiveList missiles, UWB_Array<StarShip> AIList, StarShip player1, float elapsedSeconds)
        {
            // The push is paired with the pop at the end. Children are processed in between, so
            // their transforms build on this one.
            helper.pushModelTransform();
            mXFormInfo.setupModelStack(helper);
            UWB_PrimitiveCircle circle = (UWB_PrimitiveCircle)mPrimitive; 
            Vector3 center = circle.getLocation();
            // The local centre is carried into world coordinates so it can be compared with ship
            // positions and shot bounds.
            helper.transformPoint(ref center);
            UWB_BoundingSphere sphere = new UWB_BoundingSphere(center, circle.getRadius());
            
                // first check for gravity and collisions with ships
            if (!player1.isExploded())
            {
                // Gravity is applied even when the circle is hidden; only contact checks require
                // it to be visible.
                gravityOnShip(player1, center, circle, elapsedSeconds); 
                // check for collisions with the ships
                if (circle.isVisible())
                {
                    shipIntersect(player1, sphere);
                }
            }
            int shipLength = AIList.count();
            // When there is a second player, gravity is applied only to the first ship in the
            // list, and regardless of whether it has exploded. The other listed ships get no
            // gravity here.
            if (Program.getModel().getPlayer2() != null)
            { //then the second ship is the mTarget
                gravityOnShip(AIList.getItem(0), center, circle, elapsedSeconds);
            }
            for (int i = 0; i < shipLength; i++)
            {
                if (!AIList.getItem(i).isExploded() && circle.isVisible())
                {
                    shipIntersect(AIList.getItem(i), sphere);
                }
               
            }

            //now check for intersections with the missles and free particles
            int freeLength = freeParticles.count();
            if (circle.isVisible())
            {
                // The loops stop once the planet has exploded, so it explodes once.
                for (int i=0; i<freeLength && circle.isVisible(); i++)
                {
                    // The free particle list must hold only Blasters.
                    Blaster b = (Blaster)freeParticles.primitiveAt(i);
                    UWB_BoundingVolume bv = b.getBoundingVolume(eLevelofDetail.eHighest);
                    if (bv.intersects(sphere))
                    {
                        // With 1000 health and shots doing 10 damage, the 100th hit brings health
                        // to 0, below 1, and the planet explodes.
                        mHealth -= b.getDamage();
                        if (mHealth < 1)
                        {
                            explodePlanet(center, circle.getRadius());
                        }
                        // Each hitting shot ends at once, whether or not the planet exploded.
                        b.destroy();
                    }
                }
            
                freeLength = missiles.count();
                // The visibility test in the condition ends the loop once the planet has exploded.
                for (int i = 0; i < freeLength && circle.isVisible(); i++)
                {
                    Missile b = (Missile)missiles.primitiveAt(i);
                    UWB_BoundingVolume bv = b.getBoundingVolume(eLevelofDetail.eHighest);
                    if (sphere.intersects(bv))
                    {
                        mHealth -= b.getDamage();
                        if (mHealth < 1)
                        {
                            explodePlanet(center, circle.getRadius());
                        }
                        // Hitting missiles are only flagged, not removed here.
                        b.setIsDead(true);
                    }
                }
            }
            freeLength = mChildNodes.count();

            // Children see the same ships and shots, inside this planet's transform.
            for (int i = 0; i < freeLength; i++)
            {
                Planet p = (Planet)mChildNodes.getItem(i);
                p.interactAll(helper, freeParticles, missiles, AIList, player1, elapsedSeconds);
            }
            helper.popModelTransform();

        }
        /// <summary>
        /// The strength is G*r²*6.28/d². For radius 15 at a distance of 30, that is G*225*6.28/900,
        /// about 1.57G. It is added to the velocity scaled by the frame time.
        /// </summary>
        public virtual void gravityOnShip(StarShip ship, Vector3 center, UWB_PrimitiveCircle circle, float elapsedSeconds)
        {
            Vector3 shipCenter = ship.getXFormInfo().getTranslation();
            Vector3 direction = center - shipCenter;
            float distance = direction.Length();
            direction.Normalize();
            Vector3 gForce = direction * (Program.getModel().getGravitationalConstant() * circle.getRadius() * circle.getRadius() * 6.28f / (distance*distance));
            ship.setVelocity(ship.getVelocity() + gForce * elapsedSeconds);
        }
        public virtual void shipIntersect(StarShip ship, UWB_BoundingSphere nbs)
        {
            if (ship.getXformedBounds().intersects(nbs))
            {
                // On contact, the ship's velocity is replaced with a push straight out from the
                // centre at 3 times the radius (45 for a radius of 15). Its health is cut by 20%
                // on every frame of contact.
                Vector3 direction = ship.getXFormInfo().getTranslation() - nbs.getCenter();
                direction.Normalize();
                direction *= nbs.getRadius() * 3f;
                ship.setVelocity(direction);
                ship.setHealth(ship.getHealth() * 0.8f);
            }
        }
    }
}
