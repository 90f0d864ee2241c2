// Stand-in for UnityEngine.Quaternion: Unity's rotation (x, y, z, w), Euler angles in degrees applied Z, then X, then Y.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0F, 0F, 0F, 1F); } }

        public Vector3 eulerAngles
        {
            get { Vector3 e = ToEulerRad(this) * Mathf.Rad2Deg; return new Vector3(Wrap360(e.x), Wrap360(e.y), Wrap360(e.z)); }
            set { this = Euler(value); }
        }

        public static Quaternion Normalize(Quaternion q)
        {
            float mag = (float)Math.Sqrt(Dot(q, q));
            if (mag < Mathf.Epsilon)
                return identity;
            return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
        }

        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

        // Unity's Inverse is the conjugate (rotations are unit quaternions).
        public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w); }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float mag = axis.magnitude;
            if (mag < Vector3.kEpsilon)
                return identity;
            Vector3 n = axis / mag;
            double half = angle * Mathf.Deg2Rad * 0.5;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        // Rotation by z degrees about z, then x about x, then y about y.
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * Mathf.Deg2Rad * 0.5;
            double hy = y * Mathf.Deg2Rad * 0.5;
            double hz = z * Mathf.Deg2Rad * 0.5;
            double sx = Math.Sin(hx), cx = Math.Cos(hx);
            double sy = Math.Sin(hy), cy = Math.Cos(hy);
            double sz = Math.Sin(hz), cz = Math.Cos(hz);
            // qy * qx * qz
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            float mf = fromDirection.magnitude;
            float mt = toDirection.magnitude;
            if (mf < Vector3.kEpsilon || mt < Vector3.kEpsilon)
                return identity;
            Vector3 f = fromDirection / mf;
            Vector3 t = toDirection / mt;
            float dot = Mathf.Clamp(Vector3.Dot(f, t), -1F, 1F);
            if (dot > 1F - 1e-6F)
                return identity;
            Vector3 axis;
            if (dot < -1F + 1e-6F)
            {
                // Opposite directions: half a turn about any axis perpendicular to from.
                axis = Vector3.Cross(f, Vector3.right);
                if (axis.sqrMagnitude < 1e-6F)
                    axis = Vector3.Cross(f, Vector3.up);
                return AngleAxis(180F, axis);
            }
            axis = Vector3.Cross(f, t);
            return AngleAxis((float)Math.Acos(dot) * Mathf.Rad2Deg, axis);
        }

        // The rotation whose forward (z) is forward and whose up (y) is as near upwards as it can be.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            float mf = forward.magnitude;
            if (mf < Vector3.kEpsilon)
                return identity;
            Vector3 z = forward / mf;
            Vector3 xAxis = Vector3.Cross(upwards, z);
            float mx = xAxis.magnitude;
            if (mx < Vector3.kEpsilon)
                return FromToRotation(Vector3.forward, z);
            xAxis = xAxis / mx;
            Vector3 yAxis = Vector3.Cross(z, xAxis);
            return FromBasis(xAxis, yAxis, z);
        }

        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return SlerpUnclamped(a, b, Mathf.Clamp01(t)); }

        public static Quaternion SlerpUnclamped(Quaternion a, Quaternion b, float t)
        {
            double dot = Dot(a, b);
            double bx = b.x, by = b.y, bz = b.z, bw = b.w;
            if (dot < 0.0)
            {
                // Take the shorter way round.
                dot = -dot;
                bx = -bx; by = -by; bz = -bz; bw = -bw;
            }
            double wa, wb;
            if (dot > 0.9995)
            {
                wa = 1.0 - t;
                wb = t;
            }
            else
            {
                double theta = Math.Acos(Math.Min(dot, 1.0));
                double sinTheta = Math.Sin(theta);
                wa = Math.Sin((1.0 - t) * theta) / sinTheta;
                wb = Math.Sin(t * theta) / sinTheta;
            }
            Quaternion r = new Quaternion(
                (float)(wa * a.x + wb * bx),
                (float)(wa * a.y + wb * by),
                (float)(wa * a.z + wb * bz),
                (float)(wa * a.w + wb * bw));
            return Normalize(r);
        }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float x2 = rotation.x * 2F;
            float y2 = rotation.y * 2F;
            float z2 = rotation.z * 2F;
            float xx = rotation.x * x2;
            float yy = rotation.y * y2;
            float zz = rotation.z * z2;
            float xy = rotation.x * y2;
            float xz = rotation.x * z2;
            float yz = rotation.y * z2;
            float wx = rotation.w * x2;
            float wy = rotation.w * y2;
            float wz = rotation.w * z2;
            return new Vector3(
                (1F - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
                (xy + wz) * point.x + (1F - (xx + zz)) * point.y + (yz - wx) * point.z,
                (xz - wy) * point.x + (yz + wx) * point.y + (1F - (xx + yy)) * point.z);
        }

        // Quaternion of the rotation whose matrix has the columns xAxis, yAxis, zAxis (orthonormal).
        internal static Quaternion FromBasis(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
        {
            double m00 = xAxis.x, m01 = yAxis.x, m02 = zAxis.x;
            double m10 = xAxis.y, m11 = yAxis.y, m12 = zAxis.y;
            double m20 = xAxis.z, m21 = yAxis.z, m22 = zAxis.z;
            double trace = m00 + m11 + m22;
            double qx, qy, qz, qw;
            if (trace > 0.0)
            {
                double s = Math.Sqrt(trace + 1.0) * 2.0;
                qw = 0.25 * s;
                qx = (m21 - m12) / s;
                qy = (m02 - m20) / s;
                qz = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
                qw = (m21 - m12) / s;
                qx = 0.25 * s;
                qy = (m01 + m10) / s;
                qz = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
                qw = (m02 - m20) / s;
                qx = (m01 + m10) / s;
                qy = 0.25 * s;
                qz = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
                qw = (m10 - m01) / s;
                qx = (m02 + m20) / s;
                qy = (m12 + m21) / s;
                qz = 0.25 * s;
            }
            return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
        }

        // Euler angles in radians for R = Ry * Rx * Rz.
        private static Vector3 ToEulerRad(Quaternion q)
        {
            double x = q.x, y = q.y, z = q.z, w = q.w;
            double m12 = 2.0 * (y * z - w * x);
            double ex, ey, ez;
            if (m12 < 0.999999 && m12 > -0.999999)
            {
                ex = Math.Asin(-m12);
                ey = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                ez = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
            }
            else
            {
                // Looking straight up or down: z folds into y.
                ex = m12 < 0.0 ? Math.PI * 0.5 : -Math.PI * 0.5;
                ey = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
                ez = 0.0;
            }
            return new Vector3((float)ex, (float)ey, (float)ez);
        }

        // An angle into 0..360 as Unity's eulerAngles gives it; rounding noise just under 0 stays a
        // tiny negative rather than coming out as 360.
        private static float Wrap360(float degrees)
        {
            float r = Mathf.Repeat(degrees, 360F);
            return r > 360F - 1e-3F ? r - 360F : r;
        }

        public override bool Equals(object other)
        {
            if (!(other is Quaternion))
                return false;
            return Equals((Quaternion)other);
        }

        public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }

        public override int GetHashCode()
        {
            // Unity's hash XORs shifted hashes of the four components, so its values differ from
            // HashCode.Combine, which is also seeded per process; anything that depends on hash
            // order will not match Unity.
            return HashCode.Combine(x, y, z, w);
        }

        public override string ToString() { return ToString("F1"); }

        public string ToString(string format)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(" + x.ToString(format, c) + ", " + y.ToString(format, c) + ", " + z.ToString(format, c) + ", " + w.ToString(format, c) + ")";
        }
    }
}
