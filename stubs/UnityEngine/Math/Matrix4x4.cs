// Stand-in for UnityEngine.Matrix4x4: Unity's 4x4 matrix (column vectors, column-major index, TRS = T * R * S).
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        // mRowColumn
        public float m00;
        public float m10;
        public float m20;
        public float m30;

        public float m01;
        public float m11;
        public float m21;
        public float m31;

        public float m02;
        public float m12;
        public float m22;
        public float m32;

        public float m03;
        public float m13;
        public float m23;
        public float m33;

        public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
        {
            m00 = column0.x; m01 = column1.x; m02 = column2.x; m03 = column3.x;
            m10 = column0.y; m11 = column1.y; m12 = column2.y; m13 = column3.y;
            m20 = column0.z; m21 = column1.z; m22 = column2.z; m23 = column3.z;
            m30 = column0.w; m31 = column1.w; m32 = column2.w; m33 = column3.w;
        }

        public float this[int row, int column]
        {
            get { return this[row + column * 4]; }
            set { this[row + column * 4] = value; }
        }

        // Column-major: index = row + column * 4.
        public float this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return m00;
                    case 1: return m10;
                    case 2: return m20;
                    case 3: return m30;
                    case 4: return m01;
                    case 5: return m11;
                    case 6: return m21;
                    case 7: return m31;
                    case 8: return m02;
                    case 9: return m12;
                    case 10: return m22;
                    case 11: return m32;
                    case 12: return m03;
                    case 13: return m13;
                    case 14: return m23;
                    case 15: return m33;
                    // Unity throws the same exception type for an index outside 0..15, but with
                    // its own message, so only the type matches Unity, not this text.
                    default: throw new IndexOutOfRangeException("a Matrix4x4 has elements 0 to 15, not " + index);
                }
            }
            set
            {
                switch (index)
                {
                    case 0: m00 = value; break;
                    case 1: m10 = value; break;
                    case 2: m20 = value; break;
                    case 3: m30 = value; break;
                    case 4: m01 = value; break;
                    case 5: m11 = value; break;
                    case 6: m21 = value; break;
                    case 7: m31 = value; break;
                    case 8: m02 = value; break;
                    case 9: m12 = value; break;
                    case 10: m22 = value; break;
                    case 11: m32 = value; break;
                    case 12: m03 = value; break;
                    case 13: m13 = value; break;
                    case 14: m23 = value; break;
                    case 15: m33 = value; break;
                    default: throw new IndexOutOfRangeException("a Matrix4x4 has elements 0 to 15, not " + index);
                }
            }
        }

        public static Matrix4x4 zero { get { return new Matrix4x4(); } }

        public static Matrix4x4 identity
        {
            get
            {
                return new Matrix4x4(new Vector4(1, 0, 0, 0), new Vector4(0, 1, 0, 0), new Vector4(0, 0, 1, 0), new Vector4(0, 0, 0, 1));
            }
        }

        public Matrix4x4 transpose { get { return Transpose(this); } }

        public Matrix4x4 inverse { get { return Inverse(this); } }

        public void SetColumn(int index, Vector4 column)
        {
            this[0, index] = column.x;
            this[1, index] = column.y;
            this[2, index] = column.z;
            this[3, index] = column.w;
        }

        // Full transform of a point, with the projective divide.
        public Vector3 MultiplyPoint(Vector3 point)
        {
            Vector3 res;
            float w;
            res.x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
            res.y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
            res.z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
            w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
            w = 1F / w;
            res.x *= w;
            res.y *= w;
            res.z *= w;
            return res;
        }

        // Affine transform of a point (the bottom row is taken as 0 0 0 1).
        public Vector3 MultiplyPoint3x4(Vector3 point)
        {
            Vector3 res;
            res.x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
            res.y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
            res.z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
            return res;
        }

        // Direction transform: no translation.
        public Vector3 MultiplyVector(Vector3 vector)
        {
            Vector3 res;
            res.x = m00 * vector.x + m01 * vector.y + m02 * vector.z;
            res.y = m10 * vector.x + m11 * vector.y + m12 * vector.z;
            res.z = m20 * vector.x + m21 * vector.y + m22 * vector.z;
            return res;
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 r = Rotate(q);
            r.m00 *= s.x; r.m10 *= s.x; r.m20 *= s.x;
            r.m01 *= s.y; r.m11 *= s.y; r.m21 *= s.y;
            r.m02 *= s.z; r.m12 *= s.z; r.m22 *= s.z;
            r.m03 = pos.x;
            r.m13 = pos.y;
            r.m23 = pos.z;
            return r;
        }

        public static Matrix4x4 Scale(Vector3 vector)
        {
            Matrix4x4 m = identity;
            m.m00 = vector.x;
            m.m11 = vector.y;
            m.m22 = vector.z;
            return m;
        }

        // The columns are the three axes turned by q.
        public static Matrix4x4 Rotate(Quaternion q)
        {
            Vector3 x = q * Vector3.right, y = q * Vector3.up, z = q * Vector3.forward;
            return new Matrix4x4(new Vector4(x.x, x.y, x.z, 0F), new Vector4(y.x, y.y, y.z, 0F), new Vector4(z.x, z.y, z.z, 0F), new Vector4(0F, 0F, 0F, 1F));
        }

        // Camera-style matrices (OpenGL clip space, as Unity's are).
        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float cotangent = 1.0f / (float)Math.Tan(fov * Mathf.Deg2Rad * 0.5f);
            float deltaZ = zNear - zFar;
            Matrix4x4 m = zero;
            m.m00 = cotangent / aspect;
            m.m11 = cotangent;
            m.m22 = (zFar + zNear) / deltaZ;
            m.m23 = 2.0f * zNear * zFar / deltaZ;
            m.m32 = -1.0f;
            return m;
        }

        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            Matrix4x4 m = identity;
            float deltax = right - left;
            float deltay = top - bottom;
            float deltaz = zFar - zNear;
            m.m00 = 2.0F / deltax;
            m.m03 = -(right + left) / deltax;
            m.m11 = 2.0F / deltay;
            m.m13 = -(top + bottom) / deltay;
            m.m22 = -2.0F / deltaz;
            m.m23 = -(zFar + zNear) / deltaz;
            return m;
        }

        public static Matrix4x4 Transpose(Matrix4x4 m)
        {
            Matrix4x4 r;
            r.m00 = m.m00; r.m01 = m.m10; r.m02 = m.m20; r.m03 = m.m30;
            r.m10 = m.m01; r.m11 = m.m11; r.m12 = m.m21; r.m13 = m.m31;
            r.m20 = m.m02; r.m21 = m.m12; r.m22 = m.m22; r.m23 = m.m32;
            r.m30 = m.m03; r.m31 = m.m13; r.m32 = m.m23; r.m33 = m.m33;
            return r;
        }

        // General inverse; a singular matrix gives the zero matrix.
        public static Matrix4x4 Inverse(Matrix4x4 m)
        {
            // Cofactor expansion on the column-major array a[row + column * 4].
            double[] a = ToArray(m);
            double s0 = a[0] * a[5] - a[4] * a[1];
            double s1 = a[0] * a[9] - a[8] * a[1];
            double s2 = a[0] * a[13] - a[12] * a[1];
            double s3 = a[4] * a[9] - a[8] * a[5];
            double s4 = a[4] * a[13] - a[12] * a[5];
            double s5 = a[8] * a[13] - a[12] * a[9];
            double c5 = a[10] * a[15] - a[14] * a[11];
            double c4 = a[6] * a[15] - a[14] * a[7];
            double c3 = a[6] * a[11] - a[10] * a[7];
            double c2 = a[2] * a[15] - a[14] * a[3];
            double c1 = a[2] * a[11] - a[10] * a[3];
            double c0 = a[2] * a[7] - a[6] * a[3];
            double det = s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
            if (det == 0.0 || double.IsNaN(det) || double.IsInfinity(det))
                return zero;
            double inv = 1.0 / det;
            double[] b = new double[16];
            b[0] = (a[5] * c5 - a[9] * c4 + a[13] * c3) * inv;
            b[4] = (-a[4] * c5 + a[8] * c4 - a[12] * c3) * inv;
            b[8] = (a[7] * s5 - a[11] * s4 + a[15] * s3) * inv;
            b[12] = (-a[6] * s5 + a[10] * s4 - a[14] * s3) * inv;
            b[1] = (-a[1] * c5 + a[9] * c2 - a[13] * c1) * inv;
            b[5] = (a[0] * c5 - a[8] * c2 + a[12] * c1) * inv;
            b[9] = (-a[3] * s5 + a[11] * s2 - a[15] * s1) * inv;
            b[13] = (a[2] * s5 - a[10] * s2 + a[14] * s1) * inv;
            b[2] = (a[1] * c4 - a[5] * c2 + a[13] * c0) * inv;
            b[6] = (-a[0] * c4 + a[4] * c2 - a[12] * c0) * inv;
            b[10] = (a[3] * s4 - a[7] * s2 + a[15] * s0) * inv;
            b[14] = (-a[2] * s4 + a[6] * s2 - a[14] * s0) * inv;
            b[3] = (-a[1] * c3 + a[5] * c1 - a[9] * c0) * inv;
            b[7] = (a[0] * c3 - a[4] * c1 + a[8] * c0) * inv;
            b[11] = (-a[3] * s3 + a[7] * s1 - a[11] * s0) * inv;
            b[15] = (a[2] * s3 - a[6] * s1 + a[10] * s0) * inv;
            Matrix4x4 r = new Matrix4x4();
            for (int i = 0; i < 16; i++)
                r[i] = (float)b[i];
            return r;
        }

        private static double[] ToArray(Matrix4x4 m)
        {
            double[] a = new double[16];
            for (int i = 0; i < 16; i++)
                a[i] = m[i];
            return a;
        }

        public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
        {
            Matrix4x4 res;
            res.m00 = lhs.m00 * rhs.m00 + lhs.m01 * rhs.m10 + lhs.m02 * rhs.m20 + lhs.m03 * rhs.m30;
            res.m01 = lhs.m00 * rhs.m01 + lhs.m01 * rhs.m11 + lhs.m02 * rhs.m21 + lhs.m03 * rhs.m31;
            res.m02 = lhs.m00 * rhs.m02 + lhs.m01 * rhs.m12 + lhs.m02 * rhs.m22 + lhs.m03 * rhs.m32;
            res.m03 = lhs.m00 * rhs.m03 + lhs.m01 * rhs.m13 + lhs.m02 * rhs.m23 + lhs.m03 * rhs.m33;

            res.m10 = lhs.m10 * rhs.m00 + lhs.m11 * rhs.m10 + lhs.m12 * rhs.m20 + lhs.m13 * rhs.m30;
            res.m11 = lhs.m10 * rhs.m01 + lhs.m11 * rhs.m11 + lhs.m12 * rhs.m21 + lhs.m13 * rhs.m31;
            res.m12 = lhs.m10 * rhs.m02 + lhs.m11 * rhs.m12 + lhs.m12 * rhs.m22 + lhs.m13 * rhs.m32;
            res.m13 = lhs.m10 * rhs.m03 + lhs.m11 * rhs.m13 + lhs.m12 * rhs.m23 + lhs.m13 * rhs.m33;

            res.m20 = lhs.m20 * rhs.m00 + lhs.m21 * rhs.m10 + lhs.m22 * rhs.m20 + lhs.m23 * rhs.m30;
            res.m21 = lhs.m20 * rhs.m01 + lhs.m21 * rhs.m11 + lhs.m22 * rhs.m21 + lhs.m23 * rhs.m31;
            res.m22 = lhs.m20 * rhs.m02 + lhs.m21 * rhs.m12 + lhs.m22 * rhs.m22 + lhs.m23 * rhs.m32;
            res.m23 = lhs.m20 * rhs.m03 + lhs.m21 * rhs.m13 + lhs.m22 * rhs.m23 + lhs.m23 * rhs.m33;

            res.m30 = lhs.m30 * rhs.m00 + lhs.m31 * rhs.m10 + lhs.m32 * rhs.m20 + lhs.m33 * rhs.m30;
            res.m31 = lhs.m30 * rhs.m01 + lhs.m31 * rhs.m11 + lhs.m32 * rhs.m21 + lhs.m33 * rhs.m31;
            res.m32 = lhs.m30 * rhs.m02 + lhs.m31 * rhs.m12 + lhs.m32 * rhs.m22 + lhs.m33 * rhs.m32;
            res.m33 = lhs.m30 * rhs.m03 + lhs.m31 * rhs.m13 + lhs.m32 * rhs.m23 + lhs.m33 * rhs.m33;
            return res;
        }

        public static Vector4 operator *(Matrix4x4 lhs, Vector4 vector)
        {
            Vector4 res;
            res.x = lhs.m00 * vector.x + lhs.m01 * vector.y + lhs.m02 * vector.z + lhs.m03 * vector.w;
            res.y = lhs.m10 * vector.x + lhs.m11 * vector.y + lhs.m12 * vector.z + lhs.m13 * vector.w;
            res.z = lhs.m20 * vector.x + lhs.m21 * vector.y + lhs.m22 * vector.z + lhs.m23 * vector.w;
            res.w = lhs.m30 * vector.x + lhs.m31 * vector.y + lhs.m32 * vector.z + lhs.m33 * vector.w;
            return res;
        }

        public override string ToString() { return ToString("F5"); }

        public string ToString(string format)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 4; col++)
                {
                    sb.Append(this[row, col].ToString(format, c));
                    sb.Append(col < 3 ? "\t" : "\n");
                }
            }
            return sb.ToString();
        }
    }
}
