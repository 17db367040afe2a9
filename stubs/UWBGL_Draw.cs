// Replacement for the drawing side of the UWB graphics library (UWBGL_XNA_Lib13): the model
// transform stack, primitives that move by their velocity, and scene nodes, all doing real work.
// The renderer itself is a plain stand-in: while a view paints it hands the helpers its Graphics
// through UWB_DrawHelper.setRenderTarget, and circles, rectangles and points are drawn as
// flat-coloured shapes with System.Drawing. No textures, blending or lighting: a primitive whose
// picture is missing is drawn in its flat colour. With no target, drawing does nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Xna.Framework;
using Color = Microsoft.Xna.Framework.Graphics.Color;

namespace UWBGL_XNA_Lib13
{
    public class UWB_DrawHelper
    {
        private static Graphics sGraphics;
        private static float sLeft, sTop;
        private static float sPixelsPerUnitX, sPixelsPerUnitY;

        // The current transform, x' = m[0]x + m[2]y + m[4], y' = m[1]x + m[3]y + m[5].
        private float[] mTransform = { 1, 0, 0, 1, 0, 0 };
        private Stack<float[]> mStack = new Stack<float[]>();

        // Stand-in only: every helper draws onto graphics, whose size in pixels shows the world
        // window from worldMin to worldMax (Y up), until it is called again; null stops drawing.
        public static void setRenderTarget(Graphics graphics, Size size, Vector3 worldMin, Vector3 worldMax)
        {
            sGraphics = graphics;
            sLeft = worldMin.X;
            sTop = worldMax.Y;
            sPixelsPerUnitX = size.Width / (worldMax.X - worldMin.X);
            sPixelsPerUnitY = size.Height / (worldMax.Y - worldMin.Y);
        }

        public void initializeModelTransform()
        {
            mTransform = new float[] { 1, 0, 0, 1, 0, 0 };
            mStack.Clear();
        }

        public void pushModelTransform()
        {
            mStack.Push((float[])mTransform.Clone());
        }

        public void popModelTransform()
        {
            mTransform = mStack.Pop();
        }

        public eLevelofDetail getLod()
        {
            return eLevelofDetail.Low;
        }

        // Multiplies translation, then rotation (radians, counter-clockwise), then scale onto
        // the current transform.
        public void accumulateModelTransform(Vector3 translation, float rotation, Vector3 scale)
        {
            float[] m = mTransform;
            float cos = (float)Math.Cos(rotation), sin = (float)Math.Sin(rotation);
            mTransform = new float[] {
                (m[0] * cos + m[2] * sin) * scale.X, (m[1] * cos + m[3] * sin) * scale.X,
                (m[2] * cos - m[0] * sin) * scale.Y, (m[3] * cos - m[1] * sin) * scale.Y,
                m[0] * translation.X + m[2] * translation.Y + m[4], m[1] * translation.X + m[3] * translation.Y + m[5] };
        }

        // Model to world through the current transform.
        public void transformPoint(ref Vector3 point)
        {
            point = new Vector3(mTransform[0] * point.X + mTransform[2] * point.Y + mTransform[4],
                mTransform[1] * point.X + mTransform[3] * point.Y + mTransform[5], point.Z);
        }

        private PointF toScreen(Vector3 point)
        {
            transformPoint(ref point);
            return new PointF((point.X - sLeft) * sPixelsPerUnitX, (sTop - point.Y) * sPixelsPerUnitY);
        }

        private static Brush brush(Color color)
        {
            return new SolidBrush(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        public void drawCircle(Vector3 center, float radius, Color color)
        {
            if (sGraphics == null)
                return;
            PointF c = toScreen(center);
            float scale = (float)Math.Sqrt(mTransform[0] * mTransform[0] + mTransform[1] * mTransform[1]);
            float rx = radius * scale * sPixelsPerUnitX, ry = radius * scale * sPixelsPerUnitY;
            using (Brush b = brush(color))
                sGraphics.FillEllipse(b, c.X - rx, c.Y - ry, 2 * rx, 2 * ry);
        }

        public void drawPolygon(Vector3[] corners, Color color)
        {
            if (sGraphics == null)
                return;
            PointF[] points = new PointF[corners.Length];
            for (int i = 0; i < corners.Length; i++)
                points[i] = toScreen(corners[i]);
            using (Brush b = brush(color))
                sGraphics.FillPolygon(b, points);
        }

        // A point's size is in pixels.
        public void drawPoint(Vector3 point, float size, Color color)
        {
            if (sGraphics == null)
                return;
            PointF p = toScreen(point);
            using (Brush b = brush(color))
                sGraphics.FillEllipse(b, p.X - size / 2, p.Y - size / 2, size, size);
        }
    }

    public class UWB_XNADrawHelper : UWB_DrawHelper
    {
    }

    public class UWB_Primitive
    {
        // Primitives whose colour is never set, all of them textured, show as a faint white.
        protected Color mFlatColor = new Color(255, 255, 255, 48);
        protected Color mShadingColor;
        protected Vector3 mVelocity;
        protected bool mVisible = true;
        private float mDamage;
        private eShadeMode mShadeMode;
        private bool mTexturing;
        private string mTextureFileName;

        public void setFlatColor(Color color)
        {
            mFlatColor = color;
        }

        public Color getFlatColor()
        {
            return mFlatColor;
        }

        public void setShadingColor(Color color)
        {
            mShadingColor = color;
        }

        public void setShadeMode(eShadeMode mode)
        {
            mShadeMode = mode;
        }

        public void enableTexturing(bool texturing)
        {
            mTexturing = texturing;
        }

        // Kept; no picture is loaded.
        public void setTextureFileName(string name)
        {
            mTextureFileName = name;
        }

        public void setVisible(bool visible)
        {
            mVisible = visible;
        }

        public bool isVisible()
        {
            return mVisible;
        }

        public bool isBlendingEnabled()
        {
            return false;
        }

        public void setDamage(float damage)
        {
            mDamage = damage;
        }

        public float getDamage()
        {
            return mDamage;
        }

        public void setVelocity(Vector3 velocity)
        {
            mVelocity = velocity;
        }

        public Vector3 getVelocity()
        {
            return mVelocity;
        }

        // Moves the primitive by its velocity.
        public virtual void update(float elapsedSeconds)
        {
            Vector3 location = getLocation() + mVelocity * elapsedSeconds;
            moveTo(location.X, location.Y);
        }

        public virtual void draw(eLevelofDetail lod, UWB_DrawHelper helper)
        {
            if (mVisible)
                drawPrimitive(lod, helper);
        }

        protected virtual void drawPrimitive(eLevelofDetail lod, UWB_DrawHelper helper)
        {
        }

        public virtual UWB_BoundingVolume getBoundingVolume(eLevelofDetail lod)
        {
            return null;
        }

        public virtual Vector3 getLocation()
        {
            return Vector3.Zero;
        }

        public virtual void moveTo(float x, float y)
        {
        }

        public virtual void explodePrimitive()
        {
        }
    }

    public class UWB_PrimitiveCircle : UWB_Primitive
    {
        protected Vector3 mCenter;
        protected float mRadius = 1;
        protected UWB_BoundingSphere mBounds = new UWB_BoundingSphere(Vector3.Zero, 1);

        public void setCenter(Vector3 center)
        {
            mCenter = center;
        }

        public void setRadius(float radius)
        {
            mRadius = radius;
        }

        public float getRadius()
        {
            return mRadius;
        }

        public override Vector3 getLocation()
        {
            return mCenter;
        }

        public override void moveTo(float x, float y)
        {
            mCenter = new Vector3(x, y, mCenter.Z);
        }

        public override UWB_BoundingVolume getBoundingVolume(eLevelofDetail lod)
        {
            mBounds.setCenter(mCenter);
            mBounds.setRadius(mRadius);
            return mBounds;
        }

        protected override void drawPrimitive(eLevelofDetail lod, UWB_DrawHelper helper)
        {
            helper.drawCircle(mCenter, mRadius, mFlatColor);
        }
    }

    public class UWB_PrimitivePoint : UWB_Primitive
    {
        protected Vector3 mPoint;
        protected float mPointSize = 1;

        public void setLocation(Vector3 point)
        {
            mPoint = point;
        }

        public override Vector3 getLocation()
        {
            return mPoint;
        }

        public override void moveTo(float x, float y)
        {
            mPoint = new Vector3(x, y, mPoint.Z);
        }

        protected override void drawPrimitive(eLevelofDetail lod, UWB_DrawHelper helper)
        {
            helper.drawPoint(mPoint, mPointSize, mFlatColor);
        }
    }

    public class UWB_PrimitiveRectangle : UWB_Primitive
    {
        private Vector3 mMin;
        private Vector3 mMax;

        public void setCorners(Vector3 cornerA, Vector3 cornerB)
        {
            mMin = cornerA;
            mMax = cornerB;
        }

        public override Vector3 getLocation()
        {
            return (mMin + mMax) / 2f;
        }

        public override void moveTo(float x, float y)
        {
            Vector3 shift = new Vector3(x, y, 0) - getLocation();
            shift.Z = 0;
            mMin += shift;
            mMax += shift;
        }

        public override UWB_BoundingVolume getBoundingVolume(eLevelofDetail lod)
        {
            return new UWB_BoundingBox(mMin, mMax);
        }

        protected override void drawPrimitive(eLevelofDetail lod, UWB_DrawHelper helper)
        {
            helper.drawPolygon(new Vector3[] { mMin, new Vector3(mMax.X, mMin.Y, 0), mMax, new Vector3(mMin.X, mMax.Y, 0) }, mFlatColor);
        }
    }

    public class UWB_PrimitiveList : UWB_Primitive
    {
        private UWB_Array<UWB_Primitive> mList = new UWB_Array<UWB_Primitive>();

        public void append(UWB_Primitive primitive)
        {
            mList.append(primitive);
        }

        public int count()
        {
            return mList.count();
        }

        public UWB_Primitive primitiveAt(int i)
        {
            return mList.getItem(i);
        }

        public void deletePrimitiveAt(int i)
        {
            mList.deleteItem(i);
        }

        public override void update(float elapsedSeconds)
        {
            for (int i = 0; i < mList.count(); i++)
                mList.getItem(i).update(elapsedSeconds);
        }

        protected override void drawPrimitive(eLevelofDetail lod, UWB_DrawHelper helper)
        {
            for (int i = 0; i < mList.count(); i++)
                mList.getItem(i).draw(lod, helper);
        }
    }

    public class UWB_SceneNode
    {
        protected UWB_XFormInfo mXFormInfo = new UWB_XFormInfo();
        protected UWB_Primitive mPrimitive;
        protected UWB_Array<UWB_SceneNode> mChildNodes = new UWB_Array<UWB_SceneNode>();
        protected bool mPivotVisible;
        protected Vector3 mVelocity;

        public UWB_XFormInfo getXFormInfo()
        {
            return mXFormInfo;
        }

        public void setXFormInfo(UWB_XFormInfo xform)
        {
            mXFormInfo = xform;
        }

        public UWB_Primitive getPrimitive()
        {
            return mPrimitive;
        }

        public void setPrimitive(UWB_Primitive primitive)
        {
            mPrimitive = primitive;
        }

        public void insertChildNode(UWB_SceneNode child)
        {
            mChildNodes.append(child);
        }

        public void setVelocity(Vector3 velocity)
        {
            mVelocity = velocity;
        }

        public Vector3 getVelocity()
        {
            return mVelocity;
        }

        // Shows or hides the node's primitive.
        public void setVisible(bool visible)
        {
            if (mPrimitive != null)
                mPrimitive.setVisible(visible);
        }

        public virtual void draw(eLevelofDetail lod, UWB_DrawHelper helper)
        {
            helper.pushModelTransform();
            mXFormInfo.setupModelStack(helper);
            if (mPrimitive != null)
                mPrimitive.draw(lod, helper);
            for (int i = 0; i < mChildNodes.count(); i++)
                mChildNodes.getItem(i).draw(lod, helper);
            if (mPivotVisible)
                mXFormInfo.drawPivot(helper, 0.2f);
            helper.popModelTransform();
        }
    }
}
