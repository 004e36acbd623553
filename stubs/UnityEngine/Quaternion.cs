// Stand-in for UnityEngine's Quaternion: Unity's semantics (Euler in ZXY order, eulerAngles in 0..360), members the game calls.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion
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

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// Unity 4's Inverse is the conjugate (rotations are kept unit length).
		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// Degrees; rotates around Z, then X, then Y (q = qY * qX * qZ).
		public static Quaternion Euler(float x, float y, float z)
		{
			float hx = x * Mathf.Deg2Rad * 0.5f;
			float hy = y * Mathf.Deg2Rad * 0.5f;
			float hz = z * Mathf.Deg2Rad * 0.5f;
			Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// Degrees, each in [0, 360): Unity's MatrixToEuler (YXZ decomposition) followed by MakePositive.
		public Vector3 eulerAngles
		{
			get
			{
				float x2 = x * 2f, y2 = y * 2f, z2 = z * 2f;
				float xx = x * x2, yy = y * y2, zz = z * z2;
				float xy = x * y2, xz = x * z2, yz = y * z2;
				float wx = w * x2, wy = w * y2, wz = w * z2;
				// Rotation matrix entries m[row, col].
				float m00 = 1f - (yy + zz), m01 = xy - wz, m02 = xz + wy;
				float m10 = xy + wz, m11 = 1f - (xx + zz), m12 = yz - wx;
				float m22 = 1f - (xx + yy);

				double ex, ey, ez;
				if (m12 < 0.999f)
				{
					if (m12 > -0.999f)
					{
						ex = Math.Asin(-m12);
						ey = Math.Atan2(m02, m22);
						ez = Math.Atan2(m10, m11);
					}
					else
					{
						ex = Math.PI * 0.5;
						ey = Math.Atan2(m01, m00);
						ez = 0.0;
					}
				}
				else
				{
					ex = -Math.PI * 0.5;
					ey = Math.Atan2(-m01, m00);
					ez = 0.0;
				}
				return new Vector3(MakePositive(ex), MakePositive(ey), MakePositive(ez)) * Mathf.Rad2Deg;
			}
		}

		static float MakePositive(double a)
		{
			const double negativeFlip = -0.0001;
			const double positiveFlip = Math.PI * 2.0 - 0.0001;
			if (a < negativeFlip) a += 2.0 * Math.PI;
			else if (a > positiveFlip) a -= 2.0 * Math.PI;
			return (float)a;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float half = angle * Mathf.Deg2Rad * 0.5f, sin = Mathf.Sin(half);
			return new Quaternion(n.x * sin, n.y * sin, n.z * sin, Mathf.Cos(half));
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			float dot = Mathf.Clamp(Vector3.Dot(a, b), -1f, 1f);
			Vector3 axis = Vector3.Cross(a, b);
			if (axis.sqrMagnitude < 1e-12f)
			{
				if (dot > 0f) return identity;
				axis = Vector3.Cross(a, Mathf.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
			}
			return AngleAxis(Mathf.Acos(dot) * Mathf.Rad2Deg, axis);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		// As Unity: zero forward gives identity; up parallel to forward falls back to the from-to rotation of +Z onto forward.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			float mag = forward.magnitude;
			// A zero forward returns identity without any message in this stub, unlike Unity,
			// which also logs a warning about the zero viewing vector.
			if (mag < Vector3.kEpsilon)
				return identity;
			Vector3 zAxis = forward / mag;
			Vector3 xAxis = Vector3.Cross(upwards, zAxis);
			float xMag = xAxis.magnitude;
			if (xMag < Vector3.kEpsilon)
				return FromToUnit(Vector3.forward, zAxis);
			xAxis = xAxis / xMag;
			Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
			return FromBasis(xAxis, yAxis, zAxis);
		}

		// Unity's MatrixToQuaternion (Shoemake) on the matrix whose columns are the given orthonormal axes.
		static Quaternion FromBasis(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			float[,] m = new float[3, 3] {
				{ c0.x, c1.x, c2.x },
				{ c0.y, c1.y, c2.y },
				{ c0.z, c1.z, c2.z } };
			float trace = m[0, 0] + m[1, 1] + m[2, 2];
			float[] q = new float[4]; // x, y, z, w
			if (trace > 0f)
			{
				float root = (float)Math.Sqrt(trace + 1f);
				q[3] = 0.5f * root;
				root = 0.5f / root;
				q[0] = (m[2, 1] - m[1, 2]) * root;
				q[1] = (m[0, 2] - m[2, 0]) * root;
				q[2] = (m[1, 0] - m[0, 1]) * root;
			}
			else
			{
				int[] next = { 1, 2, 0 };
				int i = 0;
				if (m[1, 1] > m[0, 0]) i = 1;
				if (m[2, 2] > m[i, i]) i = 2;
				int j = next[i];
				int k = next[j];
				float root = (float)Math.Sqrt(m[i, i] - m[j, j] - m[k, k] + 1f);
				q[i] = 0.5f * root;
				root = 0.5f / root;
				q[3] = (m[k, j] - m[j, k]) * root;
				q[j] = (m[j, i] + m[i, j]) * root;
				q[k] = (m[k, i] + m[i, k]) * root;
			}
			return Normalized(new Quaternion(q[0], q[1], q[2], q[3]));
		}

		// Shortest-arc rotation taking unit vector from onto unit vector to.
		static Quaternion FromToUnit(Vector3 from, Vector3 to)
		{
			float d = Vector3.Dot(from, to);
			if (d < -1f + Vector3.kEpsilon)
			{
				// Opposite: half turn around any axis perpendicular to from.
				Vector3 axis = Vector3.Cross(Vector3.right, from);
				if (axis.sqrMagnitude < Vector3.kEpsilon)
					axis = Vector3.Cross(Vector3.up, from);
				axis.Normalize();
				return new Quaternion(axis.x, axis.y, axis.z, 0f);
			}
			Vector3 c = Vector3.Cross(from, to);
			return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
		}

		static Quaternion Normalized(Quaternion q)
		{
			float mag = (float)Math.Sqrt(Dot(q, q));
			if (mag < Vector3.kEpsilon)
				return identity;
			return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
		}

		// Unity 4's Quaternion.Lerp: t clamped, componentwise along the shorter way, then normalized.
		public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
		{
			t = Mathf.Clamp01(t);
			Quaternion r;
			if (Dot(from, to) < 0f)
				r = new Quaternion(from.x + t * (-to.x - from.x), from.y + t * (-to.y - from.y),
				                   from.z + t * (-to.z - from.z), from.w + t * (-to.w - from.w));
			else
				r = new Quaternion(from.x + t * (to.x - from.x), from.y + t * (to.y - from.y),
				                   from.z + t * (to.z - from.z), from.w + t * (to.w - from.w));
			return Normalized(r);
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
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}

		// Unity 4: equal when the dot product is near 1.
		public static bool operator ==(Quaternion lhs, Quaternion rhs)
		{
			return Dot(lhs, rhs) > 0.999999f;
		}

		public static bool operator !=(Quaternion lhs, Quaternion rhs)
		{
			return !(lhs == rhs);
		}

		public override bool Equals(object other)
		{
			if (!(other is Quaternion)) return false;
			Quaternion q = (Quaternion)other;
			return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}
