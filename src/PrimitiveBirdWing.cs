using Microsoft.Xna.Framework.Graphics;

namespace LastStarFighter
{
    /// <summary>
    /// The bird wing's hull: a slim body under wide wings whose tips carry the guns at (±5, 1.5);
    /// the missile rail is at (0, 6) and the exhaust at (0, -4.55).
    /// </summary>
    public class PrimitiveBirdWing : PrimitiveStarShip
    {
        public PrimitiveBirdWing(Color color)
            : base(color,
                new float[] { -1f, -4.5f, 1f, 4.5f, -5.5f, 0f, 5.5f, 1.5f, -5.5f, 0f, -4.5f, 2.5f, 4.5f, 0f, 5.5f, 2.5f, -2.5f, -4.5f, 2.5f, -3.5f },
                new float[] { 0f, 0f, 2.5f, 0f, 3.5f, 1.5f, 0f, -3.5f, 1.8f, -4.5f, 1f, 1.5f, 4.5f, 1f, 1.5f })
        {
        }
    }
}
