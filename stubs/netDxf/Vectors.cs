// Stand-in for netDxf's maths types (the fork's Vec2/Vec3, Matrix3, MathHelper).
using System;

namespace netDxf
{
    /// <summary>
    /// 2-D vector with double components (a value type).
    /// </summary>
    public struct Vec2
    {
        public Vec2(double value)
        {
            X = value;
            Y = value;
        }

        public Vec2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public static Vec2 Zero => new Vec2(0, 0);
        public static Vec2 UnitX => new Vec2(1, 0);
        public static Vec2 UnitY => new Vec2(0, 1);

        public double Modulus()
        {
            return Math.Sqrt(X * X + Y * Y);
        }

        /// <summary>
        /// Counter-clockwise rotation by radians.
        /// </summary>
        public static Vec2 Rotate(Vec2 u, double radians)
        {
            double c = Math.Cos(radians);
            double s = Math.Sin(radians);
            return new Vec2(u.X * c - u.Y * s, u.X * s + u.Y * c);
        }

        public static Vec2 Normalize(Vec2 u)
        {
            double m = u.Modulus();
            return m == 0 ? new Vec2(double.NaN, double.NaN) : new Vec2(u.X / m, u.Y / m);
        }

        public static double Distance(Vec2 u, Vec2 v)
        {
            return (u - v).Modulus();
        }

        public static double DotProduct(Vec2 u, Vec2 v)
        {
            return u.X * v.X + u.Y * v.Y;
        }

        public static double CrossProduct(Vec2 u, Vec2 v)
        {
            return u.X * v.Y - u.Y * v.X;
        }

        /// <summary>
        /// Angle between two vectors in radians, in [0, π].
        /// </summary>
        public static double AngleBetween(Vec2 u, Vec2 v)
        {
            double cos = DotProduct(u, v) / (u.Modulus() * v.Modulus());
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
        }

        /// <summary>
        /// Direction of u in radians, in [0, 2π).
        /// </summary>
        public static double Angle(Vec2 u)
        {
            double a = Math.Atan2(u.Y, u.X);
            return a < 0 ? a + 2 * Math.PI : a;
        }

        public static Vec2 operator +(Vec2 u, Vec2 v) => new Vec2(u.X + v.X, u.Y + v.Y);
        public static Vec2 operator -(Vec2 u, Vec2 v) => new Vec2(u.X - v.X, u.Y - v.Y);
        public static Vec2 operator -(Vec2 u) => new Vec2(-u.X, -u.Y);
        public static Vec2 operator *(Vec2 u, double a) => new Vec2(u.X * a, u.Y * a);
        public static Vec2 operator *(double a, Vec2 u) => new Vec2(u.X * a, u.Y * a);
        public static Vec2 operator /(Vec2 u, double a) => new Vec2(u.X / a, u.Y / a);
    }

    /// <summary>
    /// 3-D vector with double components (a value type).
    /// </summary>
    public struct Vec3
    {
        public Vec3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Vec3 operator *(Vec3 u, double a) => new Vec3(u.X * a, u.Y * a, u.Z * a);
        public static Vec3 operator /(Vec3 u, double a) => new Vec3(u.X / a, u.Y / a, u.Z / a);
    }

    /// <summary>
    /// 3x3 matrix acting on column vectors (v' = M·v).
    /// </summary>
    public struct Matrix3
    {
        public double M11, M12, M13, M21, M22, M23, M31, M32, M33;

        public Matrix3(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33)
        {
            M11 = m11; M12 = m12; M13 = m13;
            M21 = m21; M22 = m22; M23 = m23;
            M31 = m31; M32 = m32; M33 = m33;
        }

        /// <summary>
        /// Counter-clockwise rotation about Z by radians.
        /// </summary>
        public static Matrix3 RotationZ(double angle)
        {
            double c = Math.Cos(angle);
            double s = Math.Sin(angle);
            return new Matrix3(c, -s, 0, s, c, 0, 0, 0, 1);
        }

        public static Matrix3 Scale(double x, double y, double z)
        {
            return new Matrix3(x, 0, 0, 0, y, 0, 0, 0, z);
        }

        public static Matrix3 operator *(Matrix3 a, Matrix3 b)
        {
            return new Matrix3(
                a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31, a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32, a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33,
                a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31, a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32, a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33,
                a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31, a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32, a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33);
        }

        /// <summary>
        /// The plane part of M·(p, 0) + t: the point p transformed, then moved by t.
        /// </summary>
        internal Vec2 Apply(Vec2 p, Vec3 t)
        {
            return new Vec2(M11 * p.X + M12 * p.Y + t.X, M21 * p.X + M22 * p.Y + t.Y);
        }

        /// <summary>
        /// A direction transformed (no translation).
        /// </summary>
        internal Vec2 Apply(Vec2 d)
        {
            return new Vec2(M11 * d.X + M12 * d.Y, M21 * d.X + M22 * d.Y);
        }

        /// <summary>
        /// Determinant of the plane part: negative when the transform mirrors.
        /// </summary>
        internal double Det2 => M11 * M22 - M12 * M21;

        /// <summary>
        /// Length factor of the plane part (exact for uniform scales).
        /// </summary>
        internal double LengthScale => Math.Sqrt(Math.Abs(Det2));
    }

    public static class MathHelper
    {
        public const double DegToRad = Math.PI / 180.0;
        public const double RadToDeg = 180.0 / Math.PI;
    }
}
