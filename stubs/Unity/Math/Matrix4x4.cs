// Stand-in for UnityEngine.Matrix4x4 (Unity engine maths).
namespace UnityEngine
{
    /// <summary>A transform matrix; the scripts only make rotation matrices, so it keeps the rotation.</summary>
    public struct Matrix4x4
    {
        private Quaternion _rotation;

        /// <summary>A rotation matrix for the quaternion q.</summary>
        public static Matrix4x4 Rotate(Quaternion q) => new Matrix4x4 { _rotation = q };

        /// <summary>Transforms a point by the rotation (no translation in a rotation matrix).</summary>
        public Vector3 MultiplyPoint3x4(Vector3 point) => _rotation * point;
    }
}
