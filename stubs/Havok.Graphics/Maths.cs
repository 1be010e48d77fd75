/*
 * Stand-in for the renderer wrapper's value types (Havok.Graphics, hkg*CLR): a vector of three
 * and of four floats, a 4x4 matrix and a box. Plain C# maths; no renderer behind them.
 */
using System;
using System.Drawing;

namespace Havok.Graphics
{
	/// A value type, so that assignments copy as the viewer's code expects.
	public struct hkgVector3CLR
	{
		public float X;
		public float Y;
		public float Z;

		public float this[int i]
		{
			get { return i == 0 ? X : (i == 1 ? Y : Z); }
			set { if (i == 0) X = value; else if (i == 1) Y = value; else Z = value; }
		}

		public static hkgVector3CLR make(float x, float y, float z) { hkgVector3CLR v = new hkgVector3CLR(); v.set(x, y, z); return v; }

		public void set(float x, float y, float z) { X = x; Y = y; Z = z; }
		public void setZero() { set(0, 0, 0); }
		public void add(hkgVector3CLR v) { X += v.X; Y += v.Y; Z += v.Z; }
		public void sub(hkgVector3CLR v) { X -= v.X; Y -= v.Y; Z -= v.Z; }
		public void mult(float s) { X *= s; Y *= s; Z *= s; }
		public void setAdd(hkgVector3CLR a, hkgVector3CLR b) { set(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public void setSub(hkgVector3CLR a, hkgVector3CLR b) { set(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public void setMult(hkgVector3CLR a, float s) { set(a.X * s, a.Y * s, a.Z * s); }
		public void setCross(hkgVector3CLR a, hkgVector3CLR b)
		{
			set(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}
		public float dot(hkgVector3CLR v) { return X * v.X + Y * v.Y + Z * v.Z; }
		public float lenSqrd() { return dot(this); }
		public float len() { return (float)Math.Sqrt(lenSqrd()); }
		public void normalize()
		{
			float l = len();
			if (l > 0) mult(1.0f / l);
		}

		public Color toColor()
		{
			return Color.FromArgb(channel(X), channel(Y), channel(Z));
		}
		public void fromColor(Color c) { set(c.R / 255.0f, c.G / 255.0f, c.B / 255.0f); }
		private static int channel(float f) { return (int)Math.Round(Math.Max(0.0f, Math.Min(1.0f, f)) * 255); }
	}

	public class hkgVector4CLR
	{
		public float X, Y, Z, W;
		public void set(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
	}

	public class hkgMatrix4CLR
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		public void setIdentity()
		{
			m01 = m02 = m03 = m10 = m12 = m13 = m20 = m21 = m23 = m30 = m31 = m32 = 0;
			m00 = m11 = m22 = m33 = 1;
		}
	}

	public class hkgAabbCLR : IDisposable
	{
		public hkgVector3CLR m_min;
		public hkgVector3CLR m_max;
		public void Dispose() { }
	}
}
