/*
 * A spark that drifts at a fixed velocity while shrinking and fading to nothing over its lifespan.
 * createSunBurst spawns a batch of them into the model's free particles, choosing colour, life and
 * damage from sunStage. At a stage of exactly 510 it instead spawns 200 large white sparks with
 * heavy damage. Above 510 it spawns nothing.
 */
using System;
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LastStarFighter
{
    public class SunBurst : Blaster
    {
        private byte mOriginalAlpha; // the alpha it was given, read when it starts to fade

        public SunBurst(Vector3 theCenter, float lifeSpan, float radius)
        {
            mCenter = theCenter;
            mLifeSpan = lifeSpan;
            mTimeAlive = 0;
            mOriginalRadius = mRadius = radius;
        }

        public override void update(float elapsedSeconds)
        {
            // The alpha is read on the first update, because the colour is set after construction.
            if (mTimeAlive == 0)
                mOriginalAlpha = base.getFlatColor().A;
            mTimeAlive += elapsedSeconds;
            // The radius shrinks linearly to zero at the end of life. A radius of 4 with a
            // 2-second life is 2 after one second.
            base.setRadius(mOriginalRadius * (1-mTimeAlive/mLifeSpan));
            Color fade = base.getFlatColor();
            fade = new Color(fade.R, fade.G, fade.B, (byte)(mOriginalAlpha * (1 - mTimeAlive / mLifeSpan)));
            base.setFlatColor(fade);
            // The particle moves itself and its bounds here, without calling the base update, so
            // it has no pulse.
            mCenter += mVelocity * elapsedSeconds;
            mBounds.setCenter(mCenter);
        }

        public static void createSunBurst(Vector3 center, int number, float sunStage)
        {
            for (int i = 0; i < number; i++)
            {
                // The life is 1 + sunStage/255 seconds: 1 at stage 0, 2 at stage 255.
                SunBurst fire = new SunBurst(center, 1* (1+ sunStage/255), 4);
                if (sunStage <= 255)
                {
                    // Up to stage 255, green falls from 255 to 0, taking the colour from yellow to
                    // red.
                    fire.setFlatColor(new Color(255, (byte)(255 - sunStage), 0, 100));
                }
                else if (sunStage < 510)
                {
                    fire.setFlatColor(new Color(255, 0, 0, 100));
                    // From stages 256 to 509, the shading grey darkens from 254 down to 1.
                    fire.setShadingColor(new Color((byte)(510 - sunStage), (byte)(510 - sunStage), (byte)(510 - sunStage), 100));
                }
                else 
                { // we make the final blast extra escpecially nice
                    // For stages of 510 or more, the return ends the whole method on the first
                    // pass, so number is ignored. At exactly 510 the 200 sparks are added once.
                    if (sunStage == 510)
                    {
                        for (int j = 0; j < 200; j++)
                        {
                            SunBurst f = new SunBurst(center, 10, 15);
                            f.setFlatColor(new Color(255, 255, 255, 100));
                            f.setShadingColor(new Color(0,0,0, 100));
                            Vector3 fLoc = new Vector3(UWB_Utility.UWB_RandomNumber(-1, 1), UWB_Utility.UWB_RandomNumber(-1, 1), 0);
                            fLoc.Normalize();
                            f.setVelocity(fLoc * 100);
                            f.setDamage(1000);
                            Program.getModel().appendFreeParticles(f);
                        
                        }
                    }
                    return;
                }
                Vector3 location = new Vector3(UWB_Utility.UWB_RandomNumber(-1, 1), UWB_Utility.UWB_RandomNumber(-1, 1), 0);
                location.Normalize();
                // Ordinary sparks leave in a random direction at a random speed of 30 to 50.
                fire.setVelocity(location * UWB_Utility.UWB_RandomNumber(30, 50));
                fire.isBlendingEnabled();
                fire.setShadeMode(eShadeMode.eSmooth);
                fire.setDamage(10);
                Program.getModel().appendFreeParticles(fire);


            }
        }
    }
}
