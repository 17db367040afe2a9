using Microsoft.Xna.Framework;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    /// <summary>
    /// A volume made of several spheres, such as those that cover a ship's hull; it meets another
    /// volume when any of its spheres does.
    /// </summary>
    public class BoundingSphereList : UWB_BoundingVolume
    {
        private UWB_Array<UWB_BoundingSphere> mSpheres;
        private Vector3 mCenter;

        public BoundingSphereList(UWB_Array<UWB_BoundingSphere> spheres, Vector3 center)
        {
            mSpheres = spheres;
            mCenter = center;
        }

        public UWB_Array<UWB_BoundingSphere> getSphereList()
        {
            return mSpheres;
        }

        public override Vector3 getCenter()
        {
            return mCenter;
        }

        public override bool intersects(UWB_BoundingVolume other)
        {
            for (int i = 0; i < mSpheres.count(); i++)
            {
                if (mSpheres.getItem(i).intersects(other))
                    return true;
            }
            return false;
        }
    }
}
