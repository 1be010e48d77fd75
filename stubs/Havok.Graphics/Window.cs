/*
 * Stand-in for the renderer wrapper's window side (Havok.Graphics): the system and base system,
 * the window bound to a WinForms control, its viewports, mouse and keyboard, and the display
 * context's render state. A renderer is not rebuilt: drawing calls draw nothing, clearing paints
 * the control in the clear colour, and every state the viewer sets can be read back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Havok.Graphics
{
	public static class hkgBaseSystemCLR
	{
		internal static bool s_initialized;
		public static bool isInitialized() { return s_initialized; }
		public static bool inErrorState() { return false; }
		public static IntPtr getBaseSyncInfoAsStaticPtr() { return IntPtr.Zero; }
	}

	public static class hkgSystemCLR
	{
		public enum Renderer { D3D9, D3D11, OPENGL, OPENGLLS, OPENGLES2 }
		static Renderer s_current = Renderer.OPENGL;
		static readonly List<object> s_references = new List<object>();

		public static Renderer init(Renderer wanted, IntPtr baseSystem)
		{
			s_current = wanted;
			hkgBaseSystemCLR.s_initialized = true;
			return s_current;
		}
		public static void quit() { hkgBaseSystemCLR.s_initialized = false; }
		public static Renderer getCurrentRenderer() { return s_current; }
		public static string getRendererAsString(Renderer r) { return r.ToString().ToLower(); }
		public static IntPtr getGraphicsInfoAsStaticPtr() { return IntPtr.Zero; }
		public static void addSystemReference(object o) { s_references.Add(o); }
		public static void removeSystemReference(object o) { s_references.Remove(o); }
	}

	public class hkgDisplayContextCLR : IDisposable
	{
		[Flags]
		public enum EnabledState
		{
			LIGHTING = 1, RENDER_LIGHTING = LIGHTING,
			TEXTURE_2D = 2,
			DEPTH_READ = 4,
			DEPTH_WRITE = 8,
			BLEND = 16,
			CULL_FACE = 32,
			MATERIAL_OVERRIDE = 64, RENDER_WITH_OVERRIDE_MATERIAL = MATERIAL_OVERRIDE,
			WIREFRAME_ENABLED = 128, RENDER_ENGINE_WIREFRAME = WIREFRAME_ENABLED
		}
		public enum CullFaceMode { FRONT, BACK, CULL_BACK_CCW = BACK }
		public enum BlendMode { STANDARD, ADDITIVE }
		public enum ColorMode { VERTEX_COLOR, MATERIAL_COLOR }
		public enum ImmGroup { LINE_LIST, TRI_LIST }

		EnabledState m_state;
		CullFaceMode m_cull = CullFaceMode.BACK;
		BlendMode m_blend;
		ColorMode m_color;
		readonly hkgMaterialCLR m_defaultOverride = new hkgMaterialCLR();
		int m_frame;

		public void lockContext() { }
		public void unlockContext() { }
		public void Dispose() { }

		public EnabledState getEnabledState() { return m_state; }
		public CullFaceMode getCullfaceMode() { return m_cull; }
		public BlendMode getBlendMode() { return m_blend; }
		public ColorMode getColorMode() { return m_color; }
		public void setColorMode(ColorMode c) { m_color = c; }
		public void matchState(EnabledState state, CullFaceMode cull, BlendMode blend)
		{
			m_state = state;
			m_cull = cull;
			m_blend = blend;
		}
		void setFlag(EnabledState flag, bool on) { m_state = on ? (m_state | flag) : (m_state & ~flag); }
		public void setWireframeState(bool on) { setFlag(EnabledState.WIREFRAME_ENABLED, on); }
		public void setDepthReadState(bool on) { setFlag(EnabledState.DEPTH_READ, on); }
		public void setDepthWriteState(bool on) { setFlag(EnabledState.DEPTH_WRITE, on); }
		public void setLightingState(bool on) { setFlag(EnabledState.LIGHTING, on); }
		public void setTexture2DState(bool on) { setFlag(EnabledState.TEXTURE_2D, on); }
		public void setBlendState(bool on) { setFlag(EnabledState.BLEND, on); }

		public hkgMaterialCLR getDefaultMaterialOverride() { return m_defaultOverride; }
		/// <summary>
		/// These material, colour, position and matrix calls have empty bodies in this stub and
		/// ignore their arguments, so nothing is ever drawn and no state changes. A renderer's
		/// display context applies them to the geometry drawn after them.
		/// </summary>
		public void setMaterialOverride(hkgMaterialCLR m) { }
		public void setCurrentMaterial(hkgMaterialCLR m, object textures) { }
		public void beginGroup(ImmGroup g) { }
		public void endGroup(bool b) { }
		public void setCurrentColorPacked(uint c) { }
		public void setCurrentColor4(hkgVector4CLR c) { }
		public void setCurrentPosition(hkgVector3CLR p) { }
		public void pushMatrix() { }
		public void popMatrix() { }
		public void multMatrix(hkgMatrix4CLR m) { }
		public int advanceFrame() { return ++m_frame; }
	}

	public class hkgMouseCLR
	{
		[Flags]
		public enum Button { LEFT = 1, RIGHT = 2, MIDDLE = 4 }
		internal int m_x, m_y;
		public int getPosX() { return m_x; }
		public int getPosY() { return m_y; }
	}

	public class hkgKeyboardCLR
	{
		internal readonly HashSet<Keys> m_down = new HashSet<Keys>();
		public int numKeysPressed() { return m_down.Count; }
	}

	public static class hkgWindow_IF
	{
		public enum hkgShadowMapSupportType { NO_SM, FIXED_POINT_SM, FLOAT_SM }
	}

	public class hkgViewportCLR : IDisposable
	{
		public enum CameraNavigationMode { CENTER_OF_INTEREST_MODE, TRACKBALL_MODE, FLY_MODE }
		public enum MouseConvention { EDIT_MODE, MAYA_TRACKBALL_MODE, MAX_TRACKBALL_MODE, NO_MOUSE_MODE }

		readonly hkgWindowCLR m_window;
		hkgCameraCLR m_camera = new hkgCameraCLR();
		hkgDisplayContextCLR.EnabledState m_state;
		hkgDisplayContextCLR.CullFaceMode m_cull = hkgDisplayContextCLR.CullFaceMode.BACK;
		CameraNavigationMode m_nav;
		MouseConvention m_mouse;
		hkgVector3CLR m_worldUp = hkgVector3CLR.make(0, 1, 0);
		float m_minX = 0, m_minY = 0, m_maxX = 1, m_maxY = 1;

		public hkgViewportCLR(hkgWindowCLR window) { m_window = window; }

		public hkgViewportCLR copy(hkgWindowCLR window)
		{
			hkgViewportCLR v = (hkgViewportCLR)MemberwiseClone();
			v.m_camera = m_camera.copy();
			return v;
		}
		public void Dispose() { }

		/// The camera, its aspect kept to the viewport's pixel size.
		public hkgCameraCLR getCamera()
		{
			if (getHeight() > 0) m_camera.setAspect((float)getWidth() / getHeight());
			return m_camera;
		}
		public hkgDisplayContextCLR.EnabledState getDesiredState() { return m_state; }
		public void setDesiredState(hkgDisplayContextCLR.EnabledState s) { m_state = s; }
		public hkgDisplayContextCLR.CullFaceMode getDesiredCullFaceMode() { return m_cull; }
		public void setDesiredCullFaceMode(hkgDisplayContextCLR.CullFaceMode c) { m_cull = c; }
		public CameraNavigationMode getNavigationMode() { return m_nav; }
		public void setNavigationMode(CameraNavigationMode m) { m_nav = m; }
		public MouseConvention getMouseConvention() { return m_mouse; }
		public void setMouseConvention(MouseConvention m) { m_mouse = m; }
		public hkgVector3CLR getWorldUp() { return m_worldUp; }
		public void setWorldUp(hkgVector3CLR up) { m_worldUp = up; }

		/// Fractions of the window, y from the bottom.
		public void setExtentsRelative(float minX, float minY, float maxX, float maxY)
		{
			m_minX = minX; m_minY = minY; m_maxX = maxX; m_maxY = maxY;
		}
		public int getWidth() { return (int)((m_maxX - m_minX) * m_window.getWidth()); }
		public int getHeight() { return (int)((m_maxY - m_minY) * m_window.getHeight()); }
		public void getLowerLeftCoord(ref int x, ref int y)
		{
			x = (int)(m_minX * m_window.getWidth());
			y = (int)(m_minY * m_window.getHeight());
		}
		public bool containsWindowCoord(int x, int y)
		{
			int x0 = 0, y0 = 0;
			getLowerLeftCoord(ref x0, ref y0);
			return x >= x0 && x < x0 + getWidth() && y >= y0 && y < y0 + getHeight();
		}

		/// Applies this viewport's desired state and cull mode to the context.
		public void setAsCurrent(hkgDisplayContextCLR context)
		{
			context.matchState(m_state, m_cull, context.getBlendMode());
		}

		/// Casts the ray under viewport coordinate (x, y) against every object's box.
		public bool pick(int x, int y, hkgDisplayWorldCLR world, hkgViewportPickDataCLR data)
		{
			hkgCameraCLR cam = getCamera();
			hkgVector3CLR nearP = new hkgVector3CLR(), farP = new hkgVector3CLR();
			cam.unProject(x, y, 0, getWidth(), getHeight(), ref nearP);
			cam.unProject(x, y, 1, getWidth(), getHeight(), ref farP);
			hkgVector3CLR dir = new hkgVector3CLR();
			dir.setSub(farP, nearP);
			dir.normalize();
			float best = float.MaxValue;
			data.m_objectIndex = -1;
			for (int i = 0; i < world.getNumDisplayObjects(); i++)
			{
				float t = world.getDisplayObject(i).intersectRay(nearP, dir);
				if (t >= 0 && t < best)
				{
					best = t;
					data.m_objectIndex = i;
					data.m_worldPos = nearP;
					data.m_worldPos.add(hkgVector3CLR.make(dir.X * t, dir.Y * t, dir.Z * t));
					data.m_localPos = data.m_worldPos;
				}
			}
			return data.m_objectIndex >= 0;
		}
	}

	public class hkgWindowCLR : IDisposable
	{
		public enum WindowCreateFlags { DEFAULT = 0, MULTI_SAMPLE = 1 }
		public enum ShadowMapMode { NONE, AUTODETECT }

		readonly Control m_control;
		readonly hkgDisplayContextCLR m_context = new hkgDisplayContextCLR();
		readonly List<hkgViewportCLR> m_viewports = new List<hkgViewportCLR>();
		readonly hkgMouseCLR m_mouse = new hkgMouseCLR();
		readonly hkgKeyboardCLR m_keyboard = new hkgKeyboardCLR();
		int m_current;
		hkgVector3CLR m_clearColor = hkgVector3CLR.make(0.3f, 0.3f, 0.4f);

		public hkgWindowCLR(IntPtr handle, WindowCreateFlags flags)
		{
			m_control = Control.FromHandle(handle);
			m_viewports.Add(new hkgViewportCLR(this));
		}
		public void Dispose() { }

		public int getWidth() { return m_control == null ? 0 : m_control.ClientSize.Width; }
		public int getHeight() { return m_control == null ? 0 : m_control.ClientSize.Height; }
		public hkgDisplayContextCLR getContext() { return m_context; }
		public hkgMouseCLR getMouse() { return m_mouse; }
		public hkgKeyboardCLR getKeyboard() { return m_keyboard; }

		public int getNumViewports() { return m_viewports.Count; }
		public hkgViewportCLR getViewport(int i) { return m_viewports[i]; }
		public hkgViewportCLR getCurrentViewport() { return m_viewports[m_current]; }
		public int getCurrentViewportIndex() { return m_current; }
		public void setCurrentViewport(int i) { m_current = i; }
		public void addViewport(hkgViewportCLR v) { m_viewports.Add(v); }
		public hkgViewportCLR removeViewport(int i)
		{
			hkgViewportCLR v = m_viewports[i];
			m_viewports.RemoveAt(i);
			if (m_current >= m_viewports.Count) m_current = 0;
			return v;
		}
		public void setWantViewportBorders(bool on) { }
		public void setWantViewportResizeByMouse(bool on) { }

		public hkgVector3CLR getClearColor() { return m_clearColor; }
		public void setClearColor(hkgVector3CLR c) { m_clearColor = c; }

		/// Paints the control in the clear colour.
		public bool clearBuffers()
		{
			if (m_control == null || m_control.IsDisposed) return false;
			using (System.Drawing.Graphics g = m_control.CreateGraphics())
			{
				g.Clear(m_clearColor.toColor());
			}
			return true;
		}

		/// <summary>
		/// These four return fixed values in this stub, whatever graphics hardware the program runs
		/// on. A renderer window reports the shadow-map and shader support of the device it was
		/// created on.
		/// </summary>
		public hkgWindow_IF.hkgShadowMapSupportType getShadowMapSupport() { return hkgWindow_IF.hkgShadowMapSupportType.FLOAT_SM; }
		public void setShadowMapMode(ShadowMapMode mode, hkgCameraCLR lightCamera) { }
		public int vertexShaderMajorVersion() { return 3; }
		public int pixelShaderMajorVersion() { return 3; }
		public void setWantDrawHavokLogo(bool on) { }
		public void setMouseButtonEventMask(hkgMouseCLR.Button mask) { }
		public bool inViewportResize() { return false; }
		public void doViewportResizeDraw() { }
		public void applyPostEffects() { }
		public void stepInput() { }
		/// <summary>
		/// This does nothing in this stub, so the only thing that reaches the control is the colour
		/// that clearBuffers paints. A renderer window presents the frame rendered since the last
		/// clear at this call.
		/// </summary>
		public void swapBuffers() { }

		/// Tracks the mouse (y from the bottom) and keys; a press makes the viewport under the
		/// pointer current, and a left drag turns the current camera about its target.
		public void hookUpEvents(Control c)
		{
			Point last = Point.Empty;
			c.MouseDown += (s, e) =>
			{
				trackMouse(e);
				last = e.Location;
				for (int i = 0; i < m_viewports.Count; i++)
				{
					if (m_viewports[i].containsWindowCoord(m_mouse.m_x, m_mouse.m_y)) { m_current = i; break; }
				}
			};
			c.MouseMove += (s, e) =>
			{
				trackMouse(e);
				if (e.Button == MouseButtons.Left) orbit(e.X - last.X, e.Y - last.Y);
				last = e.Location;
			};
			c.MouseUp += (s, e) => trackMouse(e);
			c.KeyDown += (s, e) => m_keyboard.m_down.Add(e.KeyCode);
			c.KeyUp += (s, e) => m_keyboard.m_down.Remove(e.KeyCode);
		}

		void trackMouse(MouseEventArgs e)
		{
			m_mouse.m_x = e.X;
			m_mouse.m_y = getHeight() - e.Y;
		}

		void orbit(int dx, int dy)
		{
			hkgViewportCLR vp = getCurrentViewport();
			hkgCameraCLR cam = vp.getCamera();
			hkgVector3CLR offset = new hkgVector3CLR(), right = new hkgVector3CLR();
			offset.setSub(cam.getFrom(), cam.getTo());
			cam.getRight(ref right);
			offset = rotate(rotate(offset, vp.getWorldUp(), -dx * 0.01f), right, -dy * 0.01f);
			offset.add(cam.getTo());
			cam.setFrom(offset);
			if (m_control != null) m_control.Invalidate();
		}

		/// Rodrigues' rotation of v about the unit axis k.
		static hkgVector3CLR rotate(hkgVector3CLR v, hkgVector3CLR k, float angle)
		{
			k.normalize();
			hkgVector3CLR cross = new hkgVector3CLR();
			cross.setCross(k, v);
			float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
			hkgVector3CLR r = new hkgVector3CLR();
			r.setMult(v, cos);
			cross.mult(sin);
			r.add(cross);
			k.mult(k.dot(v) * (1 - cos));
			r.add(k);
			return r;
		}
	}
}
