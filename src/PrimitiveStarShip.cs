using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    /// <summary>
    /// The classic star ship's hull, in model space around the origin with the nose along +Y. The
    /// hull is a list of rectangles in the shading colour with a pale cockpit; a set of spheres
    /// covers it for collisions. PrimitiveBirdWing and PrimitiveVWing are built the same way.
    /// </summary>
    public class PrimitiveStarShip : UWB_PrimitiveList
    {
        private UWB_Array<UWB_BoundingSphere> mSpheres;
        private UWB_PrimitiveCircle mCockpit;

        // Hull rectangles as (min x, min y, max x, max y), spheres as (x, y, radius). The guns
        // sit at (±2.5, 0.85), the missile rail at (0, 6), the exhausts at (±1.2, -4.5).
        public PrimitiveStarShip(Color color)
            : this(color,
                new float[] { -1.2f, -4.5f, 1.2f, 5f, -3f, -1.5f, 3f, 1f, -2f, -4.5f, 2f, -3.5f },
                new float[] { 0f, 0f, 2.5f, 0f, 3.5f, 1.8f, 0f, -3.5f, 1.8f, -2.5f, 0f, 1.5f, 2.5f, 0f, 1.5f })
        {
        }

        protected PrimitiveStarShip(Color color, float[] hull, float[] spheres)
        {
            for (int i = 0; i < hull.Length; i += 4)
            {
                UWB_PrimitiveRectangle part = new UWB_PrimitiveRectangle();
                part.setCorners(new Vector3(hull[i], hull[i + 1], 0f), new Vector3(hull[i + 2], hull[i + 3], 0f));
                append(part);
            }
            mCockpit = new UWB_PrimitiveCircle();
            mCockpit.setCenter(new Vector3(0f, 2f, 0f));
            mCockpit.setRadius(0.8f);
            mCockpit.setFlatColor(new Color(170, 220, 255));
            append(mCockpit);

            mSpheres = new UWB_Array<UWB_BoundingSphere>();
            for (int i = 0; i < spheres.Length; i += 3)
                mSpheres.append(new UWB_BoundingSphere(new Vector3(spheres[i], spheres[i + 1], 0f), spheres[i + 2]));

            setShadingColor(color);
            updateObjectColor();
        }

        // Fills the hull with the shading colour; the cockpit keeps its own.
        public void updateObjectColor()
        {
            for (int i = 0; i < count(); i++)
            {
                if (primitiveAt(i) != mCockpit)
                    primitiveAt(i).setFlatColor(mShadingColor);
            }
        }

        // Sends every part flying away from the ship's centre; update then moves them.
        public override void explodePrimitive()
        {
            for (int i = 0; i < count(); i++)
            {
                UWB_Primitive part = primitiveAt(i);
                Vector3 away = part.getLocation() + new Vector3(UWB_Utility.UWB_RandomNumber(-1f, 1f), UWB_Utility.UWB_RandomNumber(-1f, 1f), 0f);
                away.Normalize();
                part.setVelocity(away * UWB_Utility.UWB_RandomNumber(5f, 15f));
            }
        }

        public override UWB_BoundingVolume getBoundingVolume(eLevelofDetail lod)
        {
            return new BoundingSphereList(mSpheres, Vector3.Zero);
        }
    }
}
