// Stand-in for UnityEngine.Quaternion: a rotation kept as its Euler angles in degrees.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        /// <summary>The rotation that looks along forward: yaw about y from +z, pitch about x.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            float flat = (float)Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
            float yaw = (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(forward.y, flat) * 180 / Math.PI);
            return new Quaternion { eulerAngles = new Vector3(pitch, yaw < 0 ? yaw + 360 : yaw, 0) };
        }
    }
}
