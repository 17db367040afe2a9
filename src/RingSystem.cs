/*
 * Builds a stage around a radius-100 big planet at (-300,0,0) that cannot be destroyed. Three
 * stations sit in the scene: one rides the big planet directly, and two ride smaller planets that
 * are children of the big planet. The stage gives fixed start points, does not wrap horizontally,
 * and has a bounding sphere around the big planet.
 */
using UWBGL_XNA_Lib13;
using Microsoft.Xna.Framework;

namespace LastStarFighter
{
    public class RingSystem : SolarSystem
    {
        /// <summary>
        /// The factor sets each station's second argument to 200/factor; for example, a factor of 4
        /// gives 50. A factor of zero or below uses 1000 instead, which also avoids dividing by
        /// zero.
        /// </summary>
        public RingSystem(UWB_BoundingBox bounds, float factor)
            :base()
        {

            mSunStageFactor = factor;
            mWorldBounds = bounds;
            mBackground = new UWB_PrimitiveRectangle();
            // The background corners are the bounds' minimum doubled and the maximum with its Y
            // doubled. Bounds of (-400,-300) to (400,300) give (-800,-600) to (400,600).
            mBackground.setCorners(mWorldBounds.getMin()*2, mWorldBounds.getMax() + new Vector3(0, mWorldBounds.getMax().Y, 0));
            mBackground.enableTexturing(true);
            mBackground.setTextureFileName("background3");

            // The big planet never gets setRotation, so it has no spin rate and starts with zero
            // health.
            mSolar = new BigPlanet();
            Vector3 solarLocation = new Vector3(-300, 0, 0);
            mSolar.getXFormInfo().setTranslation(solarLocation);

            UWB_PrimitiveCircle circle = new UWB_PrimitiveCircle();
            circle.setRadius(100);
            circle.enableTexturing(true);
            circle.setTextureFileName("BigPlanet");

            mSolar.setPrimitive(circle);

            // now we create the station that orbits the big planet
            Station child1;
            if (mSunStageFactor > 0)
            {
                child1 = new Station(15, 200 / mSunStageFactor);
            }
            else
            {
                child1 = new Station(15, 1000);
            }
            // The station turns at 17 degrees per second. Its shape sits 130 from a pivot at the
            // origin, so the turn carries it around the big planet's centre.
            child1.setRotation(-17);
            child1.getXFormInfo().setPivot(Vector3.Zero);
            child1.getPrimitive().moveTo(130, 0);
            mSolar.insertChildNode(child1);

            // planet 2 with child node
            Planet p2 = new Planet();
            Station child2;
            if (mSunStageFactor > 0)
            {
                child2 = new Station(4, 200 / mSunStageFactor);
            }
            else
            {
                child2 = new Station(4, 1000);
            }
            // This station turns the opposite way from the first, close in at 14 units from its
            // planet's origin.
            child2.setRotation(17);
            child2.getXFormInfo().setPivot(Vector3.Zero);
            child2.getPrimitive().moveTo(-14, 0);
            p2.insertChildNode(child2);
            UWB_PrimitiveCircle c2 = new UWB_PrimitiveCircle();
            c2.setCenter(Vector3.Zero);
            p2.getXFormInfo().setTranslation(new Vector3(200, 0, 0));
            c2.setRadius(5);
            c2.setFlatColor(new Microsoft.Xna.Framework.Graphics.Color(33, 88, 127));
            c2.enableTexturing(true);
            c2.setTextureFileName("BigPlanetBlue");
            p2.setPrimitive(c2);
            // Planet 2 turns at 10 degrees per second about the pivot set next, and its station
            // rides along as a child.
            p2.setRotation(10);
            p2.getXFormInfo().setPivot(solarLocation);
            mSolar.insertChildNode(p2);

            // planet 3 with child
            Planet p3 = new Planet();
            Station child3;
            if (mSunStageFactor > 0)
            {
                child3 = new Station(10, 200 / mSunStageFactor);
            }
            else
            {
                child3 = new Station(10, 1000);
            }
            // The primitive is moved before the pivot is set, while the first two stations set the
            // pivot first.
            child3.setRotation(-10);
            child3.getPrimitive().moveTo(-40, 0);
            child3.getXFormInfo().setPivot(Vector3.Zero);
            p3.insertChildNode(child3);

            UWB_PrimitiveCircle c3 = new UWB_PrimitiveCircle();
            c3.setCenter(Vector3.Zero);
            p3.getXFormInfo().setTranslation(new Vector3(540, 0, 0));
            c3.setRadius(15);
            c3.setFlatColor(new Microsoft.Xna.Framework.Graphics.Color(118, 120, 68));
            c3.enableTexturing(true);
            c3.setTextureFileName("BigPlanetGrey");
            p3.setPrimitive(c3);
            // Planet 3 is the slowest, at 2 degrees per second, and lies farthest out at X 540.
            p3.setRotation(2);
            p3.getXFormInfo().setPivot(solarLocation);
            mSolar.insertChildNode(p3);

        }
        public override bool isWrapX()
        {
            return false;
        }
        public override Vector3[] getStartingLocations()
        {
            // The four starting places share Y 135 and are spaced 40 apart in X, from 0 to 120.
            Vector3[] all = new Vector3[4];
            all[0] = new Vector3(0, 135, 0);
            all[1] = new Vector3(120, 135, 0);
            all[2] = new Vector3(40, 135, 0);
            all[3] = new Vector3(80, 135, 0);

            return all;
        }

        
        public override Vector3 getPlayer1Start()
        {
            // Player 1 starts on the opposite side in Y from the four starts above.
            return new Vector3(25,-135, 0);
        }
        public override UWB_BoundingSphere getBoundingSphere()
        {
           // The sphere is centred on the big planet, with twice its radius of 100.
           UWB_BoundingSphere s = new UWB_BoundingSphere(new Vector3(-300,0,0), 200f);
           return s;
        }
    }
}
