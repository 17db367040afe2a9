/*
 * A pulsing circle shot that lives for a fixed time and whitens less as it ages. Its owner drops
 * it once stillAlive is false, and destroy ends it early with a spark burst.
 */
using System;
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LastStarFighter
{
    public class Blaster : UWB_PrimitiveCircle
    {
        protected float mLifeSpan;
        protected float mTimeAlive;
        protected float mOriginalRadius; // all the blasters pulsate!

        public Blaster()
        {
        }
        public Blaster(Vector3 theCenter, float lifeSpan, float radius)
        {
            mCenter = theCenter;
            mLifeSpan = lifeSpan;
            mTimeAlive = 0;
            mOriginalRadius = mRadius = radius;
        }

        public bool stillAlive()
        {
            return mLifeSpan > mTimeAlive;
        }

        public void destroy()
        {
            Burn.addFireWorksToModel(mCenter, 10, .3f, 1, 5, mFlatColor);

            // Putting the age at the lifespan makes stillAlive false at once.
            mTimeAlive = mLifeSpan; // to trigger removal
        }

        public override void  update(float elapsedSeconds)
        {
            mTimeAlive += elapsedSeconds;
            // The radius swings between 0.5 and 1.5 times the original, one full cycle per second
            // of age.
            base.setRadius(mOriginalRadius * (1 + (float)System.Math.Sin(mTimeAlive * (double)6.28f) / 2));
            if (this.stillAlive())
            {
                // Green and blue fall from 255 to 0 over the lifespan, so the colour goes from
                // white to red. Halfway through it is (255,127,127).
                mFlatColor = new Color(255, (byte)(255 * (1 - mTimeAlive / mLifeSpan)), (byte)(255*(1-mTimeAlive/mLifeSpan)));
            }
            base.update(elapsedSeconds);
        }
    }
}
