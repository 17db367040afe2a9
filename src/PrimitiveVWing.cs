using Microsoft.Xna.Framework.Graphics;

namespace LastStarFighter
{
    /// <summary>
    /// The V-wing's hull: a body with the gun at its nose (0, 4.8) between two pods that carry
    /// the missile rails at (±3.5, 3.5); the exhausts are at (±3.25, -3.2) and (±1.9, -5.2).
    /// </summary>
    public class PrimitiveVWing : PrimitiveStarShip
    {
        public PrimitiveVWing(Color color)
            : base(color,
                new float[] { -1f, -5.2f, 1f, 4.8f, -4f, -3.2f, -2.5f, 3.5f, 2.5f, -3.2f, 4f, 3.5f, -4f, -1f, 4f, 0.5f },
                new float[] { 0f, 0f, 2.5f, 0f, 3.5f, 1.8f, 0f, -4f, 1.8f, -3.25f, 0f, 2.2f, 3.25f, 0f, 2.2f })
        {
        }
    }
}
