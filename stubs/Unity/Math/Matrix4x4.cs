// Stand-in for UnityEngine.Matrix4x4 (Unity engine maths).
namespace UnityEngine
{
    /// <summary>A 4x4 transform matrix (column vectors: mRowColumn). Only rotation and point transforms.</summary>
    public struct Matrix4x4
    {
        public float m00, m10, m20;
        public float m01, m11, m21;
        public float m02, m12, m22;
        public float m03, m13, m23;

        public static Matrix4x4 identity
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                m.m00 = 1f;
                m.m11 = 1f;
                m.m22 = 1f;
                return m;
            }
        }

        /// <summary>A rotation matrix for the quaternion q.</summary>
        public static Matrix4x4 Rotate(Quaternion q)
        {
            float x2 = q.x * 2f;
            float y2 = q.y * 2f;
            float z2 = q.z * 2f;
            float xx = q.x * x2;
            float yy = q.y * y2;
            float zz = q.z * z2;
            float xy = q.x * y2;
            float xz = q.x * z2;
            float yz = q.y * z2;
            float wx = q.w * x2;
            float wy = q.w * y2;
            float wz = q.w * z2;

            Matrix4x4 m = identity;
            m.m00 = 1f - (yy + zz);
            m.m01 = xy - wz;
            m.m02 = xz + wy;
            m.m10 = xy + wz;
            m.m11 = 1f - (xx + zz);
            m.m12 = yz - wx;
            m.m20 = xz - wy;
            m.m21 = yz + wx;
            m.m22 = 1f - (xx + yy);
            return m;
        }

        /// <summary>Transforms a point by the rotation/scale and translation part (no projection).</summary>
        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            return new Vector3(
                m00 * point.x + m01 * point.y + m02 * point.z + m03,
                m10 * point.x + m11 * point.y + m12 * point.z + m13,
                m20 * point.x + m21 * point.y + m22 * point.z + m23);
        }
    }
}
