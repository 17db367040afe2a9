// Replacement for the math, list, timing and bounding-volume parts of the UWB graphics library
// (UWBGL_XNA_Lib13), written from what the game calls. These do real work: the game's collisions,
// gun hardpoints, orbits and AI run through them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework;

namespace UWBGL_XNA_Lib13
{
    public enum eLevelofDetail { Low, Med, LL_FULL, eHighest, eLevel0 }

    public enum eShadeMode { FlatColor, SH_CONSTANT, FLAT, eNone, eSmooth, eFlatShader }

    public class UWB_Array<T>
    {
        private List<T> mItems = new List<T>();

        public void append(T item)
        {
            mItems.Add(item);
        }

        public int count()
        {
            return mItems.Count;
        }

        public T getItem(int i)
        {
            return mItems[i];
        }

        // Later items shift down one place.
        public void deleteItem(int i)
        {
            mItems.RemoveAt(i);
        }
    }

    public class UWB_Clock
    {
        private Stopwatch mWatch = Stopwatch.StartNew();

        // Seconds since the previous call (or since the clock was made).
        public float getSecondsElapsed()
        {
            float secs = (float)mWatch.Elapsed.TotalSeconds;
            mWatch.Restart();
            return secs;
        }
    }

    public static class UWB_Utility
    {
        // The status box of the main window.
        public static TextBox mEchoTextBox;

        private static Random mRandom = new Random();

        public static float UWB_RandomNumber(float min, float max)
        {
            return min + (float)mRandom.NextDouble() * (max - min);
        }
    }

    public abstract class UWB_BoundingVolume
    {
        public abstract Vector3 getCenter();

        public abstract bool intersects(UWB_BoundingVolume other);
    }

    public class UWB_BoundingSphere : UWB_BoundingVolume
    {
        private Vector3 mCenter;
        private float mRadius;

        public UWB_BoundingSphere(Vector3 center, float radius)
        {
            mCenter = center;
            mRadius = radius;
        }

        public override Vector3 getCenter()
        {
            return mCenter;
        }

        public float getRadius()
        {
            return mRadius;
        }

        public void setCenter(Vector3 center)
        {
            mCenter = center;
        }

        public void setRadius(float radius)
        {
            mRadius = radius;
        }

        public override bool intersects(UWB_BoundingVolume other)
        {
            UWB_BoundingSphere sphere = other as UWB_BoundingSphere;
            if (sphere != null)
                return (sphere.mCenter - mCenter).Length() <= mRadius + sphere.mRadius;
            UWB_BoundingBox box = other as UWB_BoundingBox;
            if (box == null)
                return other.intersects(this);
            // distance from the centre to the nearest point of the box
            Vector3 min = box.getMin(), max = box.getMax();
            Vector3 nearest = new Vector3(Math.Max(min.X, Math.Min(mCenter.X, max.X)),
                Math.Max(min.Y, Math.Min(mCenter.Y, max.Y)), Math.Max(min.Z, Math.Min(mCenter.Z, max.Z)));
            return (nearest - mCenter).Length() <= mRadius;
        }
    }

    public class UWB_BoundingBox : UWB_BoundingVolume
    {
        private Vector3 mMin;
        private Vector3 mMax;

        public UWB_BoundingBox(Vector3 cornerA, Vector3 cornerB)
        {
            setCorners(cornerA, cornerB);
        }

        public void setCorners(Vector3 cornerA, Vector3 cornerB)
        {
            mMin = new Vector3(Math.Min(cornerA.X, cornerB.X), Math.Min(cornerA.Y, cornerB.Y), Math.Min(cornerA.Z, cornerB.Z));
            mMax = new Vector3(Math.Max(cornerA.X, cornerB.X), Math.Max(cornerA.Y, cornerB.Y), Math.Max(cornerA.Z, cornerB.Z));
        }

        public Vector3 getMin()
        {
            return mMin;
        }

        public Vector3 getMax()
        {
            return mMax;
        }

        public override Vector3 getCenter()
        {
            return (mMin + mMax) / 2f;
        }

        public float width()
        {
            return mMax.X - mMin.X;
        }

        public float height()
        {
            return mMax.Y - mMin.Y;
        }

        public void moveToCenter(Vector3 center)
        {
            Vector3 shift = center - getCenter();
            mMin += shift;
            mMax += shift;
        }

        public override bool intersects(UWB_BoundingVolume other)
        {
            UWB_BoundingBox box = other as UWB_BoundingBox;
            if (box == null)
                return other.intersects(this);
            return mMin.X <= box.mMax.X && box.mMin.X <= mMax.X && mMin.Y <= box.mMax.Y && box.mMin.Y <= mMax.Y;
        }
    }

    /// <summary>
    /// Translation, rotation (counter-clockwise, Y up) and scale of a node, the last two about
    /// its pivot.
    /// </summary>
    public class UWB_XFormInfo
    {
        private Vector3 mTranslation;
        private Vector3 mScale;
        private float mRotation; // radians
        private Vector3 mPivot;

        public UWB_XFormInfo()
        {
            toIdentity();
        }

        public void toIdentity()
        {
            mTranslation = Vector3.Zero;
            mScale = new Vector3(1, 1, 1);
            mRotation = 0;
            mPivot = Vector3.Zero;
        }

        public void setTranslation(Vector3 translation)
        {
            mTranslation = translation;
        }

        public Vector3 getTranslation()
        {
            return mTranslation;
        }

        public void setScale(Vector3 scale)
        {
            mScale = scale;
        }

        public Vector3 getScale()
        {
            return mScale;
        }

        public void setRotationDegrees(float degrees)
        {
            mRotation = degrees * (float)Math.PI / 180f;
        }

        public void setRotationRadians(float radians)
        {
            mRotation = radians;
        }

        public float getRotationInDegrees()
        {
            return mRotation * 180f / (float)Math.PI;
        }

        public float getRotationInRadians()
        {
            return mRotation;
        }

        public void setPivot(Vector3 pivot)
        {
            mPivot = pivot;
        }

        // Onto the helper's current transform: the translation, then rotation and scale about
        // the pivot.
        public void setupModelStack(UWB_DrawHelper helper)
        {
            helper.accumulateModelTransform(mTranslation + mPivot, mRotation, mScale);
            helper.accumulateModelTransform(-mPivot, 0, new Vector3(1, 1, 1));
        }

        public void drawPivot(UWB_DrawHelper helper, float size)
        {
            helper.drawCircle(mPivot, size, new Microsoft.Xna.Framework.Graphics.Color(255, 0, 0));
        }
    }
}
