// Stand-in for UnityEngine.Transform: a TRS hierarchy (Euler angles applied Z, X, then Y, as Unity does);
// setting parent keeps the world pose; enumerating a transform yields its direct children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        internal Vector3 localEuler;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            float[] rot = WorldRotation();
            if (mParent != null) mParent.children.Remove(this);
            else FrameLoop.roots.Remove(gameObject);
            mParent = p;
            if (p != null) p.children.Add(this);
            else FrameLoop.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                float[] pr = p == null ? Identity() : p.WorldRotation();
                localEuler = ToEuler(Multiply(Transpose(pr), rot));
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        static float Div(float a, float b) { return Math.Abs(b) < 1e-6f ? a : a / b; }

        public Transform root { get { return mParent == null ? this : mParent.root; } }

        /// <summary>
        /// Only direct children whose name matches exactly are checked here, whereas Unity's
        /// Transform.Find also takes a slash-separated path such as "a/b" and searches down it.
        /// </summary>
        public Transform Find(string childName)
        {
            foreach (Transform c in children)
                if (c.name == childName) return c;
            return null;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(Wrap(localEuler.x), Wrap(localEuler.y), Wrap(localEuler.z)); }
            set { localEuler = value; }
        }

        public Vector3 eulerAngles
        {
            get { return ToEuler(WorldRotation()); }
            set { localEuler = ToEuler(Multiply(Transpose(mParent == null ? Identity() : mParent.WorldRotation()), FromEuler(value))); }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = Rotate(FromEuler(localEuler), Vector3.Scale(p, localScale)) + localPosition;
            return mParent == null ? local : mParent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = mParent == null ? p : mParent.InverseTransformPoint(p);
            Vector3 v = Rotate(Transpose(FromEuler(localEuler)), inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 InverseTransformDirection(Vector3 d) { return Rotate(Transpose(WorldRotation()), d); }

        static float Wrap(float a)
        {
            a %= 360f;
            if (a < 0) a += 360f;
            return Math.Abs(a - 360f) < 1e-4f || a == 0f ? 0f : a;
        }

        float[] WorldRotation()
        {
            float[] local = FromEuler(localEuler);
            return mParent == null ? local : Multiply(mParent.WorldRotation(), local);
        }

        static float[] Identity() { return new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }; }

        /// <summary>Row-major 3x3 matrix of Ry * Rx * Rz.</summary>
        static float[] FromEuler(Vector3 e)
        {
            double x = e.x * Math.PI / 180, y = e.y * Math.PI / 180, z = e.z * Math.PI / 180;
            float cx = (float)Math.Cos(x), sx = (float)Math.Sin(x), cy = (float)Math.Cos(y), sy = (float)Math.Sin(y);
            float cz = (float)Math.Cos(z), sz = (float)Math.Sin(z);
            return new float[] {
                cy * cz + sy * sx * sz, -cy * sz + sy * sx * cz, sy * cx,
                cx * sz, cx * cz, -sx,
                -sy * cz + cy * sx * sz, sy * sz + cy * sx * cz, cy * cx };
        }

        static Vector3 ToEuler(float[] m)
        {
            double x = Math.Asin(Math.Max(-1, Math.Min(1, -m[5]))), y, z;
            if (Math.Abs(Math.Cos(x)) > 1e-5)
            {
                y = Math.Atan2(m[2], m[8]);
                z = Math.Atan2(m[3], m[4]);
            }
            else
            {
                y = Math.Atan2(-m[6], m[0]);
                z = 0;
            }
            const double k = 180 / Math.PI;
            return new Vector3(Wrap((float)(x * k)), Wrap((float)(y * k)), Wrap((float)(z * k)));
        }

        static float[] Multiply(float[] a, float[] b)
        {
            var r = new float[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i * 3 + j] = a[i * 3] * b[j] + a[i * 3 + 1] * b[3 + j] + a[i * 3 + 2] * b[6 + j];
            return r;
        }

        static float[] Transpose(float[] m) { return new float[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] }; }

        static Vector3 Rotate(float[] m, Vector3 v)
        {
            return new Vector3(m[0] * v.x + m[1] * v.y + m[2] * v.z, m[3] * v.x + m[4] * v.y + m[5] * v.z, m[6] * v.x + m[7] * v.y + m[8] * v.z);
        }
    }
}
