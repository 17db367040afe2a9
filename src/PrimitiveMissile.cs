using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using UWBGL_XNA_Lib13;

namespace LastStarFighter
{
    /// <summary>
    /// A missile's body: a small dart along local +Y, turned to the missile's heading and scaled
    /// to its size by mXForm. Missile moves mCenter; update only brings the transform and the
    /// bounding sphere to it.
    /// </summary>
    public class PrimitiveMissile : UWB_Primitive
    {
        protected Vector3 mCenter;
        protected UWB_XFormInfo mXForm;
        private UWB_BoundingSphere mBounds;

        public PrimitiveMissile()
        {
            mXForm = new UWB_XFormInfo();
            mBounds = new UWB_BoundingSphere(Vector3.Zero, 2f);
            mFlatColor = new Color(220, 220, 220);
        }

        public void setCenter(Vector3 center)
        {
            mCenter = center;
            mXForm.setTranslation(center);
            mBounds.setCenter(center);
        }

        public void setScale(float scale)
        {
            mXForm.setScale(new Vector3(scale, scale, 1f));
            mBounds.setRadius(2f * scale);
        }

        public override Vector3 getLocation()
        {
            return mCenter;
        }

        public override UWB_BoundingVolume getBoundingVolume(eLevelofDetail lod)
        {
            return mBounds;
        }

        public override void update(float elapsedSeconds)
        {
            setCenter(mCenter);
        }

        protected override void drawPrimitive(eLevelofDetail lod, UWB_DrawHelper helper)
        {
            helper.pushModelTransform();
            mXForm.setupModelStack(helper);
            helper.drawPolygon(new Vector3[] { new Vector3(0f, 2.5f, 0f), new Vector3(0.6f, 0.5f, 0f),
                new Vector3(0.6f, -2f, 0f), new Vector3(-0.6f, -2f, 0f), new Vector3(-0.6f, 0.5f, 0f) }, mFlatColor);
            helper.popModelTransform();
        }
    }
}
