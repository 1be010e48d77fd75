/*
 * Stand-in for the renderer wrapper's camera (Havok.Graphics.hkgCameraCLR). It keeps the real
 * camera state (eye, target, up, field of view, clip planes, aspect, projection and handedness)
 * and projects between world and viewport coordinates with it. Window y counts from the bottom;
 * depth runs linearly from 0 at the near plane to 1 at the far plane.
 */
using System;

namespace Havok.Graphics
{
	public class hkgCameraCLR : IDisposable
	{
		public enum HandednessMode { RIGHT_HANDED_MODE, LEFT_HANDED_MODE }
		public enum ProjectionMode { PERSPECTIVE_PROJECTION, ORTHOGRAPHIC_PROJECTION }

		hkgVector3CLR m_from = hkgVector3CLR.make(0, 0, 10);
		hkgVector3CLR m_to;
		hkgVector3CLR m_up = hkgVector3CLR.make(0, 1, 0);
		float m_fov = 45.0f;
		float m_near = 0.1f;
		float m_far = 1000.0f;
		float m_aspect = 1.0f;
		ProjectionMode m_projection = ProjectionMode.PERSPECTIVE_PROJECTION;
		HandednessMode m_handedness = HandednessMode.RIGHT_HANDED_MODE;

		public hkgCameraCLR copy()
		{
			return (hkgCameraCLR)MemberwiseClone();
		}

		public void Dispose() { }

		public hkgVector3CLR getFrom() { return m_from; }
		public hkgVector3CLR getTo() { return m_to; }
		public hkgVector3CLR getUp() { return m_up; }
		public void getFrom(ref hkgVector3CLR v) { v = m_from; }
		public void getTo(ref hkgVector3CLR v) { v = m_to; }
		public void getUp(ref hkgVector3CLR v) { v = m_up; }
		public void setFrom(hkgVector3CLR v) { m_from = v; }
		public void setTo(hkgVector3CLR v) { m_to = v; }
		public void setUp(hkgVector3CLR v) { m_up = v; m_up.normalize(); }

		/// Unit vector from the eye to the target.
		public hkgVector3CLR getDir()
		{
			hkgVector3CLR d = new hkgVector3CLR();
			d.setSub(m_to, m_from);
			d.normalize();
			return d;
		}
		public void getDir(ref hkgVector3CLR v) { v = getDir(); }

		/// Unit vector to the right of the view; left-handed mode mirrors it.
		public void getRight(ref hkgVector3CLR v)
		{
			v.setCross(getDir(), m_up);
			if (m_handedness == HandednessMode.LEFT_HANDED_MODE) v.mult(-1);
			v.normalize();
		}

		/// Up made perpendicular to the view direction.
		hkgVector3CLR trueUp()
		{
			hkgVector3CLR right = new hkgVector3CLR();
			right.setCross(getDir(), m_up);
			right.normalize();
			hkgVector3CLR up = new hkgVector3CLR();
			up.setCross(right, getDir());
			return up;
		}

		public float getFOV() { return m_fov; }
		public void setFOV(float degrees) { m_fov = degrees; }
		public float getNear() { return m_near; }
		public void setNear(float n) { m_near = n; }
		public float getFar() { return m_far; }
		public void setFar(float f) { m_far = f; }
		public float getAspect() { return m_aspect; }
		public void setAspect(float a) { m_aspect = a; }
		public ProjectionMode getProjectionMode() { return m_projection; }
		public void setProjectionMode(ProjectionMode m) { m_projection = m; }
		public HandednessMode getHandednessMode() { return m_handedness; }
		public void setHandednessMode(HandednessMode m) { m_handedness = m; }

		/// The world axis, either sign, closest to the camera's up.
		public void getBestAlignedUpVector(ref hkgVector3CLR v)
		{
			int best = 0;
			for (int i = 1; i < 3; i++)
			{
				if (Math.Abs(m_up[i]) > Math.Abs(m_up[best])) best = i;
			}
			v.setZero();
			v[best] = m_up[best] < 0 ? -1 : 1;
		}

		// The matrices are derived from the state on every call, so these have nothing to cache.
		public void computeModelView(bool b) { }
		public void computeProjection() { }
		public void setAsCurrent(hkgDisplayContextCLR context) { }
		public void advanceToFrame(int frame) { }

		/// Half the view's height at distance d from the eye (constant when orthographic).
		float halfHeightAt(float d)
		{
			if (m_projection == ProjectionMode.ORTHOGRAPHIC_PROJECTION)
			{
				hkgVector3CLR eyeToTarget = new hkgVector3CLR();
				eyeToTarget.setSub(m_to, m_from);
				d = eyeToTarget.len();
			}
			return d * (float)Math.Tan(m_fov * Math.PI / 360.0);
		}

		public void project(float x, float y, float z, int width, int height, ref hkgVector3CLR result)
		{
			hkgVector3CLR rel = new hkgVector3CLR();
			rel.setSub(hkgVector3CLR.make(x, y, z), m_from);
			hkgVector3CLR right = new hkgVector3CLR();
			getRight(ref right);
			float d = rel.dot(getDir());
			float halfH = halfHeightAt(d);
			float ndcX = rel.dot(right) / (halfH * m_aspect);
			float ndcY = rel.dot(trueUp()) / halfH;
			result.set((ndcX + 1) * 0.5f * width, (ndcY + 1) * 0.5f * height, (d - m_near) / (m_far - m_near));
		}

		public void unProject(int x, int y, float depth, int width, int height, ref hkgVector3CLR result)
		{
			float d = m_near + depth * (m_far - m_near);
			float halfH = halfHeightAt(d);
			float ndcX = 2.0f * x / Math.Max(width, 1) - 1;
			float ndcY = 2.0f * y / Math.Max(height, 1) - 1;
			hkgVector3CLR right = new hkgVector3CLR();
			getRight(ref right);
			hkgVector3CLR up = trueUp();
			result = m_from;
			result.add(scaled(getDir(), d));
			result.add(scaled(right, ndcX * halfH * m_aspect));
			result.add(scaled(up, ndcY * halfH));
		}

		static hkgVector3CLR scaled(hkgVector3CLR v, float s) { v.mult(s); return v; }

		/// World height that covers the given number of pixels at that depth.
		public float computeIconVerticalDrawSize(float depth, int pixels, int viewportHeight)
		{
			return 2.0f * halfHeightAt(depth) * pixels / Math.Max(viewportHeight, 1);
		}

		/// A camera at the light looking along its direction over the box.
		public static hkgCameraCLR createFixedShadowFrustumCamera(hkgLightCLR light, hkgAabbCLR bounds, bool b, int i, int j)
		{
			hkgCameraCLR cam = new hkgCameraCLR();
			cam.setProjectionMode(ProjectionMode.ORTHOGRAPHIC_PROJECTION);
			cam.setFrom(light.getPosition());
			hkgVector3CLR to = light.getPosition();
			to.add(light.getDirection());
			cam.setTo(to);
			return cam;
		}
	}
}
