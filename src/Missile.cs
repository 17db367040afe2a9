/*
 * A homing missile that flies in three phases timed by its own clock. For the first second it is
 * unarmed and coasts on its velocity, turning toward a target if one is set. For the next
 * mBoostTime seconds it steers its velocity toward a live target, accelerates and sheds exhaust
 * sparks. After that it flies straight. collidePrimatives tests it against blasters, and setIsDead
 * marks it for removal and leaves a burst of sparks.
 */
using System;
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LastStarFighter
{
    public class Missile : PrimitiveMissile
    {
        private float mAccel; //acceleration rate in m/s/s
        private float mTimeAlive; //how long has this bullet been on the screen

        private bool mIsDead; //has it collided... set to true so it can be removed...
        private float mBoostTime;
        /// <summary>
        /// May be null, and then the missile never turns or steers.
        /// </summary>
        private StarShip mTargetShip;

        public Missile(Vector3 theCenter, float scale, float accel, float boost)
        {
            mTargetShip = null;
            setCenter(theCenter);
            setScale(scale);
            mAccel = accel;
            mTimeAlive = 0.0f;
            mIsDead = false;
            mBoostTime = boost;
        }

        /// <summary>
        /// Also marks the end of the coasting first second in update.
        /// </summary>
        public bool armed()
        {
            return mTimeAlive > 1.0f;
        }
        public bool isDead()
        {
            return mIsDead;
        }
        public void setIsDead(bool dead)
        {
            mIsDead = dead;
            // Each call with true adds 20 more sparks, even on a missile already dead.
            if (dead == true)
            {
                Burn.addFireWorksToModel(getLocation(), 20, .5f, .7f, 20.0f);
            }

        }
        public UWB_XFormInfo getXFormInfo()
        {
            return mXForm;
        }

        /// <summary>
        /// Returns the dot product of the unit facing from normalVector and the unit direction to
        /// the target, that is the cosine of the angle between them, from -1 to 1; mTargetShip must
        /// not be null.
        /// </summary>
        private float findRadians()
        {
            Vector3 nVect = normalVector();
            Vector3 tVect = mTargetShip.getXFormInfo().getTranslation() - mXForm.getTranslation();
            tVect.Normalize();
            nVect.Normalize();
            float result =0.0f;
            Vector3.Dot(ref tVect, ref nVect, out result);
            return result;
        }

        public override void update(float elapsedSeconds)
        {
            mTimeAlive += elapsedSeconds;
            if (!armed())
            {
                mCenter += mVelocity * elapsedSeconds;
                if (mTargetShip != null)
                {
                    // Rotation changes by that cosine per second: it rises when the target lies
                    // ahead of normalVector and falls when it lies behind.
                    mXForm.setRotationRadians(mXForm.getRotationInRadians() + (findRadians() * elapsedSeconds));
                }
            }
            else
            {
                if (mTimeAlive < mBoostTime + 1.0f)
                {

                    //find target...
                    if (mTargetShip != null && mTargetShip.isExploded() == false)
                    {
                        //Compute the trajectory vector..
                        //Turn towards the trajectory vector
                        //Accelerate (add to the velocity vector)
                        Vector3 tVect = mTargetShip.getXFormInfo().getTranslation() - mXForm.getTranslation();
                        tVect.Normalize();

                        mXForm.setRotationRadians(mXForm.getRotationInRadians() + (findRadians() * elapsedSeconds));

                        //now... the next point in the flight path...
                        mVelocity = mVelocity * (1 - elapsedSeconds) + (tVect * mVelocity.Length() * elapsedSeconds);

                        float jetScale = mXForm.getScale().X;

                        // Thrust is then added along the target direction at mAccel per second
                        // squared.
                        mVelocity += tVect * mAccel * elapsedSeconds;

                        // A unit vector at the rotation plus about a quarter turn; the jet starts
                        // four scale units back along it, and sparks fly along its negative,
                        // jittered by up to 0.2 per axis and carried along by mVelocity.
                        Vector3 exVector = new Vector3((float)Math.Cos(mXForm.getRotationInRadians() + 1.5745f), (float)Math.Sin(mXForm.getRotationInRadians() + 1.5745f), 0.0f);
                        Vector3 jetStart = mXForm.getTranslation() - (exVector * 4 * jetScale);

                        // Sparks per frame follow size: scale 1 gives 5, and any scale below 0.2
                        // gives none.
                        int dotNo = (int)(jetScale * 5);
                        for (int i = 0; i < dotNo; i++)
                        {
                            Vector3 vect = -exVector;
                            vect.X += UWB_Utility.UWB_RandomNumber(-0.2f, 0.2f);
                            vect.Y += UWB_Utility.UWB_RandomNumber(-0.2f, 0.2f);
                            Burn burn = new Burn(jetStart, new Color(255, 200, 0), 4 * jetScale, .25f);
                            burn.setVelocity(vect * UWB_Utility.UWB_RandomNumber(1, 20.0f) + mVelocity);
                            burn.setShadeMode(eShadeMode.eNone);
                            Program.getModel().appendExaust(burn);
                            
                        }
                    }

                    // Runs during boost even with no live target, so the missile keeps its last
                    // velocity.
                    mCenter += mVelocity * elapsedSeconds;

                }
                else
                {
                    //Fly forward in straight line...
                    mCenter += mVelocity * elapsedSeconds;
                }
            }
            base.update(elapsedSeconds);
        }

        public Vector3 normalVector()
        {
            return new Vector3((float)Math.Cos(mXForm.getRotationInRadians() + 3.149f), (float)Math.Sin(mXForm.getRotationInRadians() + 3.14f), 0.0f);
        }

        public void setTargetShip(StarShip target)
        {
            mTargetShip = target;
        }

        public void collidePrimatives(UWB_PrimitiveList bList)
        {
            UWB_BoundingVolume bulletBV = getBoundingVolume(eLevelofDetail.eLevel0);
            // Every element is cast to Blaster, so the list must hold only Blasters.
            int count = bList.count();
            // A dead missile hits nothing more, so it destroys one blaster at most.
            for (int i = 0; i < count && !mIsDead; i++)
            {
                Blaster blaster = (Blaster)bList.primitiveAt(i);
                UWB_BoundingVolume blasterBV = blaster.getBoundingVolume(eLevelofDetail.eLevel0);
                // A 20-unit distance check screens out far blasters before the bounding-volume
                // test.
                if ((blasterBV.getCenter() - mXForm.getTranslation()).Length() < 20.0f)
                {
                    if (bulletBV.intersects(blasterBV))
                    {
                        blaster.destroy();
                        setIsDead(true);
                        Burn.addParticleExplosionToModel(blaster.getLocation(), 5, 0.2f, 20, new Color(255, 0, 0));
                    }
                }
            }
        }
    }
}
