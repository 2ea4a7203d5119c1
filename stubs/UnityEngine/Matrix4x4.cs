// Stand-in for the engine: a 4x4 matrix, element m<row><column>.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        /// <summary>
        /// The elements are internal here, while the engine's Matrix4x4 makes m00 to m33 public
        /// fields, so scripts outside this assembly cannot read or set them.
        /// </summary>
        internal float m00, m01, m02, m03;
        internal float m10, m11, m12, m13;
        internal float m20, m21, m22, m23;
        internal float m30, m31, m32, m33;

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            Matrix4x4 result;
            result.m00 = a.m00 * b.m00 + a.m01 * b.m10 + a.m02 * b.m20 + a.m03 * b.m30;
            result.m01 = a.m00 * b.m01 + a.m01 * b.m11 + a.m02 * b.m21 + a.m03 * b.m31;
            result.m02 = a.m00 * b.m02 + a.m01 * b.m12 + a.m02 * b.m22 + a.m03 * b.m32;
            result.m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m02 * b.m23 + a.m03 * b.m33;
            result.m10 = a.m10 * b.m00 + a.m11 * b.m10 + a.m12 * b.m20 + a.m13 * b.m30;
            result.m11 = a.m10 * b.m01 + a.m11 * b.m11 + a.m12 * b.m21 + a.m13 * b.m31;
            result.m12 = a.m10 * b.m02 + a.m11 * b.m12 + a.m12 * b.m22 + a.m13 * b.m32;
            result.m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m12 * b.m23 + a.m13 * b.m33;
            result.m20 = a.m20 * b.m00 + a.m21 * b.m10 + a.m22 * b.m20 + a.m23 * b.m30;
            result.m21 = a.m20 * b.m01 + a.m21 * b.m11 + a.m22 * b.m21 + a.m23 * b.m31;
            result.m22 = a.m20 * b.m02 + a.m21 * b.m12 + a.m22 * b.m22 + a.m23 * b.m32;
            result.m23 = a.m20 * b.m03 + a.m21 * b.m13 + a.m22 * b.m23 + a.m23 * b.m33;
            result.m30 = a.m30 * b.m00 + a.m31 * b.m10 + a.m32 * b.m20 + a.m33 * b.m30;
            result.m31 = a.m30 * b.m01 + a.m31 * b.m11 + a.m32 * b.m21 + a.m33 * b.m31;
            result.m32 = a.m30 * b.m02 + a.m31 * b.m12 + a.m32 * b.m22 + a.m33 * b.m32;
            result.m33 = a.m30 * b.m03 + a.m31 * b.m13 + a.m32 * b.m23 + a.m33 * b.m33;
            return result;
        }

        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            return new Vector4(
                a.m00 * v.x + a.m01 * v.y + a.m02 * v.z + a.m03 * v.w,
                a.m10 * v.x + a.m11 * v.y + a.m12 * v.z + a.m13 * v.w,
                a.m20 * v.x + a.m21 * v.y + a.m22 * v.z + a.m23 * v.w,
                a.m30 * v.x + a.m31 * v.y + a.m32 * v.z + a.m33 * v.w);
        }

        /// <summary>
        /// MultiplyPoint3x4, MultiplyVector and TRS are internal here, whereas the engine exposes
        /// all three as public members, so scripts outside this assembly cannot call them.
        /// </summary>
        internal Vector3 MultiplyPoint3x4(Vector3 p)
        {
            return new Vector3(
                m00 * p.x + m01 * p.y + m02 * p.z + m03,
                m10 * p.x + m11 * p.y + m12 * p.z + m13,
                m20 * p.x + m21 * p.y + m22 * p.z + m23);
        }

        internal Vector3 MultiplyVector(Vector3 v)
        {
            return new Vector3(
                m00 * v.x + m01 * v.y + m02 * v.z,
                m10 * v.x + m11 * v.y + m12 * v.z,
                m20 * v.x + m21 * v.y + m22 * v.z);
        }

        /// <summary>
        /// Translation, then rotation, then scale, as a transform places its children.
        /// </summary>
        internal static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            Matrix4x4 r = Rotation(rotation);
            Matrix4x4 m = default;
            m.m00 = r.m00 * scale.x; m.m01 = r.m01 * scale.y; m.m02 = r.m02 * scale.z; m.m03 = position.x;
            m.m10 = r.m10 * scale.x; m.m11 = r.m11 * scale.y; m.m12 = r.m12 * scale.z; m.m13 = position.y;
            m.m20 = r.m20 * scale.x; m.m21 = r.m21 * scale.y; m.m22 = r.m22 * scale.z; m.m23 = position.z;
            m.m33 = 1f;
            return m;
        }

        /// <summary>
        /// The inverse of TRS: undo the translation, then the rotation, then the scale.
        /// </summary>
        internal static Matrix4x4 InverseTRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            Matrix4x4 r = Rotation(rotation);
            Matrix4x4 m = default;
            m.m00 = r.m00 / scale.x; m.m01 = r.m10 / scale.x; m.m02 = r.m20 / scale.x;
            m.m10 = r.m01 / scale.y; m.m11 = r.m11 / scale.y; m.m12 = r.m21 / scale.y;
            m.m20 = r.m02 / scale.z; m.m21 = r.m12 / scale.z; m.m22 = r.m22 / scale.z;
            m.m03 = -(m.m00 * position.x + m.m01 * position.y + m.m02 * position.z);
            m.m13 = -(m.m10 * position.x + m.m11 * position.y + m.m12 * position.z);
            m.m23 = -(m.m20 * position.x + m.m21 * position.y + m.m22 * position.z);
            m.m33 = 1f;
            return m;
        }

        private static Matrix4x4 Rotation(Quaternion q)
        {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            Matrix4x4 m = default;
            m.m00 = 1f - 2f * (y * y + z * z); m.m01 = 2f * (x * y - z * w); m.m02 = 2f * (x * z + y * w);
            m.m10 = 2f * (x * y + z * w); m.m11 = 1f - 2f * (x * x + z * z); m.m12 = 2f * (y * z - x * w);
            m.m20 = 2f * (x * z - y * w); m.m21 = 2f * (y * z + x * w); m.m22 = 1f - 2f * (x * x + y * y);
            m.m33 = 1f;
            return m;
        }
    }
}
