using System;
using Microsoft.Xna.Framework;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    /// <summary>
    /// Never explodes, pulls ten times harder than a Planet (31.49 against 3.149), and swallows
    /// ships on contact.
    /// </summary>
    class BlackHole: Planet
    {
        public override void explodePlanet(Vector3 center, float radius)
        {
            //never explodes
        }

        public override void gravityOnShip(StarShip ship, Vector3 center, UWB_PrimitiveCircle circle, float elapsedSeconds)
        {
            Vector3 shipCenter = ship.getXFormInfo().getTranslation();
            Vector3 direction = center - shipCenter;
            float distance = direction.Length();
            direction.Normalize();
            Vector3 gForce = direction * (Program.getModel().getGravitationalConstant() * circle.getRadius() * circle.getRadius() * 31.49f / (distance * distance));
            ship.setVelocity(ship.getVelocity() + gForce * elapsedSeconds);
        }

        public override void shipIntersect(StarShip ship, UWB_BoundingSphere nbs)
        {
            // when the ship enters this event horizon, it is pulled into the black hole and destroyed
            if (ship.getXformedBounds().intersects(nbs))
            {
                // Snaps the ship to the center before hiding it so the explosion shows there.
                ship.getXFormInfo().setTranslation(nbs.getCenter()); // all the way to the center
                ship.setVisible(false);
                ship.setExplode(true, 0, true);
            }
        }
    }
}
