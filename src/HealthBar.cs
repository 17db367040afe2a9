/*
 * Draws a red full-length bar with a green bar over it whose width follows a health value given
 * out of 100. It also turns low health into a vibration strength. Both rectangles share their left
 * corner, so the green bar shrinks from the right.
 */
using Microsoft.Xna.Framework;
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework.Graphics;

namespace LastStarFighter
{
    public class HealthBar
    {
        private UWB_PrimitiveRectangle mMaxBar;
        private UWB_PrimitiveRectangle mHealthbar;
        private Vector3 mMax;
        private Vector3 mMin;
        private bool mHasHealth;
        private float mHealth;
       
        public HealthBar(Vector3 min, Vector3 max)
        {
            mMax = max;
            mMin = min;
            resetBar();
        }
        /// <summary>
        /// Rebuilds both rectangles at full width and sets full health; the constructor relies on
        /// it to create them.
        /// </summary>
        public void resetBar()
        {
            mMaxBar = new UWB_PrimitiveRectangle();
            mMaxBar.setFlatColor(new Color(255, 0, 0));
            mMaxBar.setShadeMode(eShadeMode.eFlatShader);
            mHealthbar = new UWB_PrimitiveRectangle();
            mHealthbar.setFlatColor(new Color(0, 255, 0));
            mHealthbar.setShadeMode(eShadeMode.eFlatShader);
            mMaxBar.setCorners(mMin, mMax);
            mHealthbar.setCorners(mMin, mMax);
            mHealth = 1.0f;
            mHasHealth = true;
        }
        /// <summary>
        /// Zero above 20% health, then rising linearly: a health of 0.1 gives 1 - 0.5 = 0.5, and 0
        /// gives 1.
        /// </summary>
        public float getVibration()
        {
            if (mHealth > .2f)
            {
                return 0.0f;
            }
            else
            {
                return 1.0f-mHealth*5.0f;
            }
        }
        public void setHealth(float amount)
        {
            mHealth = amount / 100.0f;
            // Only the right edge scales: with min.X 0, max.X 100 and amount 50, the green bar
            // ends at X 50.
            Vector3 hMax = new Vector3(mMin.X + ((mMax.X - mMin.X) * mHealth), mMax.Y, 0.0f);
            mHealthbar.setCorners(mMin, hMax);
            // A negative amount hides the green bar in draw, while zero still draws it at zero
            // width.
            if (amount < 0.0)
            {
                mHasHealth = false;
            }
            else
            {
                mHasHealth = true;
            }
        }
        public void moveTo(Vector3 center)
        {
            // The corners move along, so setHealth and resetBar keep the bars where they are moved.
            Vector3 shift = new Vector3(center.X, center.Y, 0.0f) - mMaxBar.getLocation();
            mMin += shift;
            mMax += shift;
            mMaxBar.moveTo(center.X, center.Y);
            mHealthbar.moveTo(center.X, center.Y);
        }
        public void draw(UWB_XNADrawHelper helper)
        {
            mMaxBar.draw(eLevelofDetail.eLevel0, helper);
            if (mHasHealth)
            {
                mHealthbar.draw(eLevelofDetail.eLevel0, helper);
            }
        }
    }
}
