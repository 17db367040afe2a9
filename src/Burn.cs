/*
 * Short-lived glowing point particles that drift, shrink on every update and report when their
 * lifespan has run out. The static helpers spawn batches of them at one point. Each particle gets
 * a random direction and speed and has shading turned off. Each is handed to the shared model
 * through Program.getModel().appendExaust, which keeps it from then on. Missile uses these helpers
 * for its explosions and its engine exhaust.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    public class Burn : UWB_PrimitivePoint
    {
        protected float mLifeSpan;
        protected float mTimeAlive;

        public Burn(Vector3 theCenter, Color color, float size, float lifeSpan)
        {
            mPoint = theCenter;
            mPointSize = size;
            mLifeSpan = lifeSpan;
            mTimeAlive = 0.0f;
            mFlatColor = color;
        }

        public bool isExpired()
        {
            // True once the lifespan has passed.
            return mLifeSpan < mTimeAlive;
        }

        public override void update(float elapsedSeconds)
        {
            mTimeAlive += elapsedSeconds;
            // Size is scaled by the fraction of life left, and the scaling compounds from frame to
            // frame: with lifeSpan 1, two 0.25 s steps turn a size of 4 into 3, then 1.5.
            mPointSize = mPointSize * (1.0f - mTimeAlive / mLifeSpan);
            base.update(elapsedSeconds);
        }

        /// <summary>
        /// Red is fixed at 255 and green is drawn from 100 to 255, so each spark gets its own
        /// orange-to-yellow shade; direction is a normalized random XY vector and speed runs from 1
        /// to speed.
        /// </summary>
        public static void addFireWorksToModel(Vector3 center, int number, float size, float lifeSpan, float speed)
        {
            for (int i = 0; i < number; i++)
            {
                Burn fire = new Burn(center, new Color(255, (byte)UWB_Utility.UWB_RandomNumber(100, 255), 0), size, lifeSpan);
                Vector3 dif = new Vector3(UWB_Utility.UWB_RandomNumber(-1, 1), UWB_Utility.UWB_RandomNumber(-1, 1), 0);
                dif.Normalize();
                fire.setVelocity(dif * UWB_Utility.UWB_RandomNumber(1, speed));
                fire.setShadeMode(eShadeMode.eNone);
                Program.getModel().appendExaust(fire);
            }
        }
        /// <summary>
        /// Same burst as above, but every particle takes the given color.
        /// </summary>
        public static void addFireWorksToModel(Vector3 center, int number, float size, float lifeSpan, float speed, Color color)
        {
            for (int i = 0; i < number; i++)
            {
                Burn fire = new Burn(center, color, size, lifeSpan);
                Vector3 dif = new Vector3(UWB_Utility.UWB_RandomNumber(-1, 1), UWB_Utility.UWB_RandomNumber(-1, 1), 0);
                dif.Normalize();
                fire.setVelocity(dif * UWB_Utility.UWB_RandomNumber(1, speed));
                fire.setShadeMode(eShadeMode.eNone);
                Program.getModel().appendExaust(fire);
            }
        }
        /// <summary>
        /// iVelocity is added to every spark, so the burst travels with a moving source.
        /// </summary>
        public static void addFireWorksToModel(Vector3 center, Vector3 iVelocity, int number, float size, float lifeSpan, float speed)
        {
            for (int i = 0; i < number; i++)
            {
                Burn fire = new Burn(center, new Color(255, (byte)UWB_Utility.UWB_RandomNumber(100, 255), 0), size, lifeSpan);
                Vector3 dif = new Vector3(UWB_Utility.UWB_RandomNumber(-1, 1), UWB_Utility.UWB_RandomNumber(-1, 1), 0);
                dif.Normalize();
                fire.setVelocity((dif * UWB_Utility.UWB_RandomNumber(1, speed)) + iVelocity);
                fire.setShadeMode(eShadeMode.eNone);
                Program.getModel().appendExaust(fire);
            }
        }

        public static void addParticleExplosionToModel(Vector3 center, int number, float lifeSpan, float speed, Color color)
        {
            for (int i = 0; i < number; i++)
            {
                // Each particle draws its own size from 1 to 15 rather than sharing one.
                Burn fire = new Burn(center, color, UWB_Utility.UWB_RandomNumber(1, 15), lifeSpan);
                fire.setVelocity(getVelocity(speed));
                fire.setShadeMode(eShadeMode.eNone);
                Program.getModel().appendExaust(fire);
                
            }
        }
        /// <summary>
        /// Multiplies, component by component, a random vector in [-speed, speed] with a normalized
        /// random direction; no direction component exceeds 1 in size, so each result component
        /// stays within [-speed, speed].
        /// </summary>
        public static Vector3 getVelocity(float speed)
        {
            Vector3 mag = new Vector3(UWB_Utility.UWB_RandomNumber(-speed,speed), UWB_Utility.UWB_RandomNumber(-speed,speed), 0);
            Vector3 dif = new Vector3(UWB_Utility.UWB_RandomNumber(-180, 180), UWB_Utility.UWB_RandomNumber(-180, 180), 0.0f);
            dif.Normalize();
            return mag*dif;
        }
    }
}
