/*
 * A planet that is never destroyed and that destroys any ship touching it. Its pull uses the base
 * planet's formula with factor 3.149 instead of 6.28, so it is about half as strong.
 */
using System;
using Microsoft.Xna.Framework;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    class BigPlanet:Planet
    {
        public override void explodePlanet(Vector3 center, float radius)
        {
            // we don't explode
        }

        public override void shipIntersect(StarShip ship, UWB_BoundingSphere nbs)
        {
            if (ship.getXformedBounds().intersects(nbs))
            {
                ship.setVelocity(Vector3.Zero);
                // The ship is stopped and hidden in the same frame it starts exploding, so it
                // leaves the scene where it hit.
                ship.setExplode(true, 5, true);
                ship.setVisible(false);
            }
        }
        public override void gravityOnShip(StarShip ship, Vector3 center, UWB_PrimitiveCircle circle, float elapsedSeconds)
        {
            Vector3 shipCenter = ship.getXFormInfo().getTranslation();
            Vector3 direction = center - shipCenter;
            float distance = direction.Length();
            direction.Normalize();
            // For a radius of 100 at a distance of 200, the strength is G*10000*3.149/40000, about
            // 0.79G.
            Vector3 gForce = direction * (Program.getModel().getGravitationalConstant() * circle.getRadius() * circle.getRadius() * 3.149f / (distance * distance));
            ship.setVelocity(ship.getVelocity() + gForce * elapsedSeconds);
        }
    }
}
