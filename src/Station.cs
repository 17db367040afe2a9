using Microsoft.Xna.Framework.Graphics;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    /// <summary>
    /// A space station orbiting in the ring system: a small grey planet that starts with its
    /// strength as its health.
    /// </summary>
    public class Station : Planet
    {
        private float mStrength;

        public Station(int radius, float strength)
        {
            UWB_PrimitiveCircle circle = new UWB_PrimitiveCircle();
            circle.setRadius(radius);
            circle.setFlatColor(new Color(170, 170, 190));
            mPrimitive = circle;
            mStrength = strength;
            mHealth = strength;
        }

        // Planet.setRotation gives a planet its full health; a station keeps its strength.
        public new void setRotation(float rot)
        {
            base.setRotation(rot);
            mHealth = mStrength;
        }
    }
}
