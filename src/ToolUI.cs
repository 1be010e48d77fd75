/*
 * Hosts the viewer's user control: it lays out the designer controls, creates the GraphicsControl
 * render surface, loads plugins, and routes menu, toolbar, mouse, keyboard and drag-drop input
 * either to the current hkgViewportCLR and its camera or to the loaded plugins. Each toolbar
 * button forwards to its menu twin, and the menu handler sets the Checked state of both, so the
 * two stay in step. Per-viewport render options live in m_graphicsCtrl.m_viewportOptions, indexed
 * by the window's current viewport index, so handlers act on whichever viewport is current.
 * Preferences are written by Dispose(true) and the finalizer and read back by CloseSplashScreen,
 * which is meant to run after the constructor. A 4 ms Windows Forms timer polls a TCP listener for
 * pushed packfiles, forwards held-pick motion to plugins and repaints.
 */
using System;
using Havok.Graphics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Havok.Tool;

namespace Havok.Tool
{
    public partial class ToolUI : System.Windows.Forms.UserControl, IPluginOwner
	{
		//Notification message codes
		private static int WM_NOTIFY		= 0x4E;
		/// <summary>
		/// Code values written into NMHDR_WITH_POS.code, so the window that receives the WM_NOTIFY
		/// can tell a right-button press from a release.
		/// </summary>
		private static int WM_RBUTTONDOWN	= 0x204;
		private static int WM_RBUTTONUP		= 0x205;

		/// <summary>
		/// Filter pairs are "description|patterns"; the first pair joins all three extensions, so
		/// it is the default view. The open and add dialogs share this filter.
		/// </summary>
		private static string s_havokFileExtenstions = "Havok Files (*.hkx;*.hkt;*.xml)|*.HKX;*.HKT;*.XML;|Binary Packfiles (*.hkx)|*.HKX|Tagfiles (*.hkt)|*.HKT|XML Packfiles (*.xml)|*.XML|All Files|*.*";

		/// <summary>
		/// CloseSplashScreen uses this to raise this control's own handle once the splash is torn
		/// down.
		/// </summary>
		[DllImportAttribute("user32.dll", EntryPoint="SetForegroundWindow")]
		private static extern bool SetForegroundWindow (IntPtr hWnd);

		/// <summary>
		/// The mouse handlers call this twice to reach the grandparent window, which is the one
		/// that receives right-button notifications.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern IntPtr GetParent(IntPtr hwnd);

		/// <summary>
		/// SendMessage blocks until the target window has handled the message, which lets the
		/// callers free the marshalled header right after it returns.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		
		/// <summary>
		/// Sequential layout makes Marshal.StructureToPtr lay out hwndFrom, idFrom and code in the
		/// order of a Win32 NMHDR, with the client-area mouse x and y appended after it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct NMHDR_WITH_POS
		{
			public IntPtr hwndFrom;
			public IntPtr idFrom;
			public int code;
			public int x;
			public int y;
		};

		private System.Windows.Forms.MenuStrip mainMenu;
		private System.Windows.Forms.SplitContainer mainSplitContainer;
		protected System.Windows.Forms.Timer updateTimer;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.ToolStripMenuItem cameraToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewAllToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoomSelectedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem renderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem texturesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem wireframeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem shadowsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lightsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem backfaceCullingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem noneToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cWToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cCWToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem backgroundColorToolStripMenuItem;
		private System.Windows.Forms.ToolStrip navToolStrip;
		private System.Windows.Forms.ToolStripContainer mainToolStripContainer;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem flyModeToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolStripTrackBallButton;
		private System.Windows.Forms.ToolStripButton toolStripFlyModeButton;
		private System.Windows.Forms.ToolStripButton showConsoleButton;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lightsToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem singleLightToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem singleLightTrackCameraToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem useSceneLightsToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton zoomSelectedToolStripButton;
		private System.Windows.Forms.ToolStripButton zoomAllToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem focusSelectedToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton sceneLightsToolStripButton;
		private System.Windows.Forms.ToolStripButton singleDirLightToolStripButton;
		private System.Windows.Forms.ToolStripButton singleDirLightTrackToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openHKXToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addHKXToolStripMenuItem;
		private ToolStripMenuItem mayaTrackballModeToolStripMenuItem;
		private ToolStripMenuItem maxTrackballModeToolStripMenuItem;
        private ToolStripButton followCamToolStripButton;
        private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem followCamToolStripMenuItem;
		private ToolStripMenuItem edgedFacesToolStripMenuItem;
		private ToolStripMenuItem gridToolStripMenuItem;
		private ToolStripButton gridToolStripButton;
		private ToolStripMenuItem restoreDefaultsToolStripMenuItem;
		private ToolStripMenuItem toolStripMenuItem1;
		private ToolStripMenuItem connectToolStripMenuItem;
        private ToolStripMenuItem displayNormalsToolStripMenuItem;
        private ToolStripMenuItem displayTangentsToolStripMenuItem;
        private ToolStripMenuItem displayBiTangentsToolStripMenuItem;
        private ToolStripButton toolStripFirstPersonButton;
		private ToolStripMenuItem firstPersonModeToolStripMenuItem;
		private ToolStripMenuItem editCameraItem;
		private ToolStripMenuItem saveHKXToolStripMenuItem;
		private ToolStripMenuItem leftHandedSystemToolStripMenuItem;
		private ToolStripButton oneViewportToolStripButton;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton twoViewportsToolStripButton;
		private ToolStripButton fourViewportsToolStripButton;
		private ContextMenuStrip viewRenderMenuStrip;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem cm_wireframe;
		private ToolStripMenuItem cm_textured;
		private ToolStripMenuItem cm_lights;
		private ToolStripMenuItem cameraToolStripMenuItem1;
		private ToolStripMenuItem cm_editCamera;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem cm_maxStyleTrackball;
		private ToolStripMenuItem cm_mayaStyleTrackball;
		private ToolStripMenuItem cm_flyMode;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem cm_cullNone;
		private ToolStripMenuItem cm_cullCw;
		private ToolStripMenuItem cm_cullCcw;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem cm_perspectiveCam;
		private ToolStripMenuItem cm_frontCam;
		private ToolStripMenuItem cm_topCam;
		private ToolStripMenuItem cm_leftCam;
		private ToolStripMenuItem cm_rightCam;
		private ToolStripMenuItem cm_backCam;
		private ToolStripMenuItem cm_FocusOnSelected;
		private ToolStripMenuItem cm_zoomSelected;
		private ToolStripMenuItem cm_zoomExtentsAll;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem camPerspectiveToolStripMenuItem;
		private ToolStripMenuItem camFrontToolStripMenuItem;
		private ToolStripMenuItem camBackToolStripMenuItem;
		private ToolStripMenuItem camLeftToolStripMenuItem;
		private ToolStripMenuItem camRightToolStripMenuItem;
		private ToolStripMenuItem camTopToolStripMenuItem;
		private ToolStripMenuItem camBottomToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator11;
		private ToolStripMenuItem flyModeUpVectorToolStripMenuItem;
		private ToolStripMenuItem flyModePosYToolStripMenuItem;
		private ToolStripMenuItem flyModePosZToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem flyModeNegXToolStripMenuItem;
		private ToolStripMenuItem flyModeNegYToolStripMenuItem;
		private ToolStripMenuItem flyModeNegZToolStripMenuItem;
		private ToolStripMenuItem flyModePosXToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem oneViewportToolStripMenuItem;
		private ToolStripMenuItem twoViewportsToolStripMenuItem;
		private ToolStripMenuItem fourViewportsToolStripMenuItem;

		/// <summary>
		/// Render surface built in the constructor; it owns m_windowHKG (the viewports and cameras)
		/// and the per-viewport option array used throughout.
		/// </summary>
		private GraphicsControl m_graphicsCtrl;
		/// <summary>
		/// Set in Populate and nulled by Cleanup; OnIdle checks it for null because idle events can
		/// arrive outside that window.
		/// </summary>
		private Plugins m_plugins;
		/// <summary>
		/// Ticks every 4 ms on the UI thread and finds this control again through its Tag.
		/// </summary>
		private System.Windows.Forms.Timer m_stepTimer;
		/// <summary>
		/// Non-null from the constructor until CloseSplashScreen ends it.
		/// </summary>
		private SplashScreen m_splash;
		/// <summary>
		/// Null when the port could not be opened or after Cleanup; CheckForNewAssets skips polling
		/// while it is null.
		/// </summary>
		private System.Net.Sockets.TcpListener m_tcpUpdateListener;
		private ErrorConsoleForm m_errorConsole;
		/// <summary>
		/// Non-null while a pick is held (space key or double-click) and cleared on key-up or
		/// mouse-up; its m_object wrapper is disposed before the next pick replaces it.
		/// </summary>
		private PickInfo m_currentPickedObject;
		/// <summary>
		/// Fallback for getSelectedObject. After a pick it refers to the same wrapper as
		/// m_currentPickedObject.m_object, which is why the release paths dispose only one of the
		/// two.
		/// </summary>
		private hkgDisplayObjectCLR m_lastPickedObject;
		/// <summary>
		/// Last object a plugin reported as selected; the previous one is disposed when a new one
		/// replaces it.
		/// </summary>
		private hkgDisplayObjectCLR m_currentSelectedObject;
		/// <summary>
		/// Depth returned by pick; getMouseInWorld uses it to move the held object at a constant
		/// depth. It is set to -1 when the pick is released.
		/// </summary>
		private float m_currentPickedObjectDepth;
		private Havok.Tool.UI.GridForm m_gridForm = null;
		private Havok.Tool.UI.ServerForm m_serverForm;
		/// <summary>
		/// Position of the last right-button press; mouse-up compares against it so the context
		/// menu only opens on a click that did not drag.
		/// </summary>
		private System.Drawing.Point m_rightMouseDownLoc;
		/// <summary>
		/// Viewports taken out when the count shrinks, kept with their cameras and settings so that
		/// growing the count again reuses them rather than copying viewport 0.
		/// </summary>
		private System.Collections.ArrayList m_cachedViewports = null;
		/// <summary>
		/// False until setWorldUp first runs. While it is false, fly mode takes its up axis from
		/// the camera's best-aligned axis rather than from the up-vector submenu.
		/// </summary>
		private bool m_flyModeUpVectorExplicit = false;

		/// <summary>
		/// The button has no CheckOnClick, so its Checked state is set here to match the console's
		/// visibility. Setting WindowState to Normal restores the console if it was minimized while
		/// hidden.
		/// </summary>
		private void showConsoleButton_Click(object sender, EventArgs e)
		{
			if (m_errorConsole.Visible)
			{
				showConsoleButton.Checked = false;
				m_errorConsole.Hide();
			}
			else
			{
				showConsoleButton.Checked = true;
				m_errorConsole.Show(this);
				m_errorConsole.WindowState = FormWindowState.Normal;
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Havok.Tool.UI.AboutForm about = new Havok.Tool.UI.AboutForm();

			// Lists each plugin assembly followed by each plugin type it contributed; with no
			// assemblies at all the box shows an install hint instead.
			if (m_plugins.m_pluginAssemblies.Count > 0)
			{
				about.textBoxDescription.Text += "\r\nCurrent loaded plugins:\r\n";
				for (int pa = 0; pa < m_plugins.m_pluginAssemblies.Count; ++pa)
				{
					PluginAssembly pluginAssembly = (PluginAssembly)m_plugins.m_pluginAssemblies[pa];
					about.textBoxDescription.Text += pluginAssembly.assm.ToString() + "\r\n";
					for (int i = 0; i < pluginAssembly.pluginTypes.Count; i++)
					{
						about.textBoxDescription.Text += pluginAssembly.pluginTypes[i].ToString() + "\r\n";
					}
				}
			}
			else
			{
				about.textBoxDescription.Text += "ERROR: No tools plugins found. Check your Install / registry settings.\r\n";
			}
			// OS and CLR versions are appended in both branches so the dialog always reports the
			// runtime.
			about.textBoxDescription.Text += "\r\nOS Version : " + Environment.OSVersion + "\r\n";
			about.textBoxDescription.Text += "CLR Version : " + Environment.Version;

			about.ShowDialog(this);

		}

		/// <summary>
		/// Order matters: the control's own settings folder is deleted and reloaded with defaults
		/// first, then the plugins reset their own properties.
		/// </summary>
		private void restoreDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			restoreDefaultPreferences();
			m_plugins.RestorePluginDefaultProperties();
		}

		/// <summary>
		/// The form is created once in the constructor, so repeated clicks reuse the same instance
		/// and only show it when it is hidden.
		/// </summary>
		private void connectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!m_serverForm.Visible)
			{
				m_serverForm.Show(this);
			}
		}

		/// <summary>
		/// Sets the graphics flag and both UI twins together so they agree whether the call came
		/// from the menu, the toolbar or loadPreferences.
		/// </summary>
		private void toggleFollowCam(bool on)
		{
            m_graphicsCtrl.m_followCamActive = on;
            followCamToolStripButton.Checked = on;
            followCamToolStripMenuItem.Checked = on;
		}

		/// <summary>
		/// Only the current viewport's options are changed; other viewports keep their own
		/// edged-face setting.
		/// </summary>
		private void enableEdgedFacesMode(bool enable)
		{
			int currentViewportIndex = m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex();
			m_graphicsCtrl.m_viewportOptions[currentViewportIndex].m_displayEdgedFaces = enable;
		}

		/// <summary>
		/// Reads the current viewport's camera and disposes both wrappers before returning. The
		/// cull handlers use the result to choose between FRONT and BACK.
		/// </summary>
		private bool isUsingLeftHandedCoords()
		{
			hkgViewportCLR v = this.m_graphicsCtrl.m_windowHKG.getCurrentViewport();
			hkgCameraCLR cam = v.getCamera();

			bool ret = (cam.getHandednessMode() == hkgCameraCLR.HandednessMode.LEFT_HANDED_MODE);

			cam.Dispose();
			v.Dispose();

			return ret;
		}
		
		/// <summary>
		/// Applies the new handedness to every viewport's camera, not just the current one.
		/// </summary>
		private void toggleLeftHandedCoords(bool on)
		{
			for (int v = 0; v < this.m_graphicsCtrl.m_windowHKG.getNumViewports(); v++)
			{
				hkgViewportCLR viewport = this.m_graphicsCtrl.m_windowHKG.getViewport(v);
				hkgCameraCLR cam = viewport.getCamera();

				hkgCameraCLR.HandednessMode oldHandedness = cam.getHandednessMode();
				hkgCameraCLR.HandednessMode newHandedness = on ? hkgCameraCLR.HandednessMode.LEFT_HANDED_MODE : hkgCameraCLR.HandednessMode.RIGHT_HANDED_MODE;

				cam.setHandednessMode(newHandedness);
				// Mirroring handedness reverses the winding seen on screen, so when the mode
				// actually changes the viewport's desired cull face is swapped between BACK and
				// FRONT to keep culling the same faces. Example: CCW chosen under right-handed
				// sets BACK; switching to left-handed turns it to FRONT, which is what the CCW
				// handler picks under left-handed.
				if (newHandedness != oldHandedness)
				{
					// The cull mode change is made between lockContext and unlockContext on the
					// window's display context, and the context wrapper is disposed afterwards.
					hkgDisplayContextCLR context = this.m_graphicsCtrl.m_windowHKG.getContext(); 
					context.lockContext();
					hkgDisplayContextCLR.CullFaceMode oldCullMode = viewport.getDesiredCullFaceMode();
					viewport.setDesiredCullFaceMode(oldCullMode == hkgDisplayContextCLR.CullFaceMode.BACK ? hkgDisplayContextCLR.CullFaceMode.FRONT : hkgDisplayContextCLR.CullFaceMode.BACK);
					context.unlockContext();
					context.Dispose();
				}

				cam.Dispose();
				viewport.Dispose();
			}

			// Cached viewports still carry the old handedness and this loop never reached them, so
			// they are dropped rather than reused later.
			clearCachedViewports();
		}

		/// <summary>
		/// Walks backwards so RemoveAt never shifts the entries still to be visited; each wrapper
		/// is disposed after it leaves the list. The list is left empty, not null.
		/// </summary>
		public void clearCachedViewports()
		{
			if (m_cachedViewports != null)
			{
				for (int i = m_cachedViewports.Count-1; i >= 0; i--)
				{
					// manually handle disposing viewports that we have cached
					hkgViewportCLR viewport = (hkgViewportCLR)m_cachedViewports[i];
					m_cachedViewports.RemoveAt(i);
					viewport.Dispose();
				}
			}

		}

		/// <summary>
		/// Trims from the end into the cache, grows by reusing cached viewports or copying viewport
		/// 0, then lays out relative extents for 1, 2 or 4 panes. An unchanged count returns at
		/// once, so layout and borders are left alone.
		/// </summary>
		public void setNumViewports(int numViewports)
		{
			int curNumViewports = m_graphicsCtrl.m_windowHKG.getNumViewports();

			if (curNumViewports == numViewports)
			{
				return;
			}

			// Removes from the highest index down. Example: 4 to 2 caches index 3 first, then
			// index 2.
			for (int i = curNumViewports-1; i >= numViewports; --i)
			{
				if (m_cachedViewports == null)
				{
					m_cachedViewports = new System.Collections.ArrayList();
				}
				// removeViewport hands back the removed viewport, which is kept here rather than
				// disposed.
				m_cachedViewports.Add(m_graphicsCtrl.m_windowHKG.removeViewport(i));
			}

			// Viewport 0 always stays; it is the copy source and its extents are reset in every
			// layout.
			hkgViewportCLR defaultViewport = m_graphicsCtrl.m_windowHKG.getViewport(0);
			// Reuses the cache from its front. Example: going back from 2 to 4, index 2 receives
			// the viewport that was cached first (the old index 3), and index 3 the next one.
			for (int i = curNumViewports; i < numViewports; ++i)
			{
				hkgViewportCLR newViewport;
				if (m_cachedViewports != null && m_cachedViewports.Count > 0)
				{
					newViewport = (hkgViewportCLR)m_cachedViewports[0];
					m_cachedViewports.RemoveAt(0);
				}
				else
				{
					// With nothing cached, a new viewport starts as a copy of viewport 0's camera
					// and settings.
					newViewport = defaultViewport.copy(m_graphicsCtrl.m_windowHKG);
				}
				m_graphicsCtrl.m_windowHKG.addViewport(newViewport);
				// Only the local wrapper is released here once addViewport has been given the
				// viewport.
				newViewport.Dispose();
			}

			// Extents are (minX, minY, maxX, maxY) as fractions of the window; a single view fills
			// it, and the borders and mouse resizing are turned off.
			if (numViewports == 1)
			{
				defaultViewport.setExtentsRelative(0f,0f, 1f,1f);
				m_graphicsCtrl.m_windowHKG.setWantViewportBorders(false);
				m_graphicsCtrl.m_windowHKG.setWantViewportResizeByMouse(false);
			}
			else
			{
				m_graphicsCtrl.m_windowHKG.setWantViewportBorders(true);
				m_graphicsCtrl.m_windowHKG.setWantViewportResizeByMouse(true);

				hkgViewportCLR viewport1 = m_graphicsCtrl.m_windowHKG.getViewport(1);
				// Two viewports form a vertical split: viewport 0 on the left half, viewport 1 on
				// the right half.
				if (numViewports == 2)
				{
					defaultViewport.setExtentsRelative(0f,0f, 0.5f,1f);
					viewport1.setExtentsRelative(0.5f,0f, 1f,1f);
				}
				else
				{
					// Quad layout. Going by the flipped Y in showViewMenu, y=0 is the bottom edge,
					// so viewport 0 is bottom-left, 1 top-left, 2 top-right and 3 bottom-right.
					hkgViewportCLR viewport2 = m_graphicsCtrl.m_windowHKG.getViewport(2);
					hkgViewportCLR viewport3 = m_graphicsCtrl.m_windowHKG.getViewport(3);
					defaultViewport.setExtentsRelative(0f,0f,     0.5f,0.5f);
					viewport1.setExtentsRelative(      0f,0.5f,   0.5f,1f);
					viewport2.setExtentsRelative(      0.5f,0.5f, 1f,1f);
					viewport3.setExtentsRelative(      0.5f,0f,   1f,0.5f);
					viewport2.Dispose();
					viewport3.Dispose();
				}
				viewport1.Dispose();
			}

			defaultViewport.Dispose();


		}

		/// <summary>
		/// Copies the current viewport's navigation, handedness, render flags and per-viewport
		/// options into the menu check marks. showViewMenu calls it after making the viewport under
		/// the cursor current, so the context menu shows that pane's settings.
		/// </summary>
		public void reflectViewportSettings()
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				int currentViewportIndex = m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex();
				GraphicsControl.ViewportOptions vo = m_graphicsCtrl.m_viewportOptions[currentViewportIndex];

				bool navModeFly = (currentViewport.getNavigationMode() == hkgViewportCLR.CameraNavigationMode.FLY_MODE);
				hkgViewportCLR.MouseConvention mouseMode = currentViewport.getMouseConvention();
				toolStripFlyModeButton.Checked = navModeFly;
				toolStripFirstPersonButton.Checked = false;
				toolStripTrackBallButton.Checked = !navModeFly;
				flyModeToolStripMenuItem.Checked = navModeFly;
				mayaTrackballModeToolStripMenuItem.Checked = !navModeFly && (mouseMode == hkgViewportCLR.MouseConvention.MAYA_TRACKBALL_MODE);
				maxTrackballModeToolStripMenuItem.Checked = !navModeFly && (mouseMode == hkgViewportCLR.MouseConvention.MAX_TRACKBALL_MODE);

				using (hkgCameraCLR currentcamera = currentViewport.getCamera())
				{
					leftHandedSystemToolStripMenuItem.Checked = ( currentcamera.getHandednessMode() == hkgCameraCLR.HandednessMode.LEFT_HANDED_MODE );
				}

				// Textures count as on when the override-material bit is clear; wireframe and
				// lighting count as on when their bits are set.
				hkgDisplayContextCLR.EnabledState glEnabledState = currentViewport.getDesiredState();
				hkgDisplayContextCLR.CullFaceMode cullMode = currentViewport.getDesiredCullFaceMode();
				texturesToolStripMenuItem.Checked = ((glEnabledState & hkgDisplayContextCLR.EnabledState.RENDER_WITH_OVERRIDE_MATERIAL) == 0);
				wireframeToolStripMenuItem.Checked = ((glEnabledState & hkgDisplayContextCLR.EnabledState.RENDER_ENGINE_WIREFRAME) != 0);
				lightsToolStripMenuItem.Checked = ((glEnabledState & hkgDisplayContextCLR.EnabledState.RENDER_LIGHTING) != 0);
				// Culling maps CULL_FACE off to None, FRONT to CW and BACK to CCW, so exactly one
				// of the three ends up checked.
				noneToolStripMenuItem.Checked = ((glEnabledState & hkgDisplayContextCLR.EnabledState.CULL_FACE) == 0);
				cWToolStripMenuItem.Checked = !noneToolStripMenuItem.Checked && (cullMode == hkgDisplayContextCLR.CullFaceMode.FRONT);
				cCWToolStripMenuItem.Checked = !noneToolStripMenuItem.Checked && (cullMode == hkgDisplayContextCLR.CullFaceMode.BACK);

				// These five come from the per-viewport options object, not from the render state
				// bits.
				shadowsToolStripMenuItem.Checked = vo.m_shadowsEnabled;
				edgedFacesToolStripMenuItem.Checked = vo.m_displayEdgedFaces;
				displayNormalsToolStripMenuItem.Checked = vo.m_displayNormals;
				displayTangentsToolStripMenuItem.Checked = vo.m_displayTangents;
				displayBiTangentsToolStripMenuItem.Checked = vo.m_displayBiTangents;
			}
		}

		/// <summary>
		/// The toolbar button defers to the menu handler so both check states and the viewport
		/// count change in one place.
		/// </summary>
		private void oneViewportToolStripButton_Click(object sender, System.EventArgs e)
		{
			oneViewportToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Sets all six layout checks so exactly one layout shows as active in both the menu and
		/// the toolbar, then resizes.
		/// </summary>
		private void oneViewportToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			oneViewportToolStripButton.Checked = true;
			twoViewportsToolStripButton.Checked = false;
			fourViewportsToolStripButton.Checked = false;

			oneViewportToolStripMenuItem.Checked = true;
			twoViewportsToolStripMenuItem.Checked = false;
			fourViewportsToolStripMenuItem.Checked = false;

			setNumViewports(1);
		}

		private void twoViewportsToolStripButton_Click(object sender, System.EventArgs e)
		{
			twoViewportsToolStripMenuItem_Click(sender, e);
		}

		private void twoViewportsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			oneViewportToolStripButton.Checked = false;
			twoViewportsToolStripButton.Checked = true;
			fourViewportsToolStripButton.Checked = false;

			oneViewportToolStripMenuItem.Checked = false;
			twoViewportsToolStripMenuItem.Checked = true;
			fourViewportsToolStripMenuItem.Checked = false;

			setNumViewports(2);
		}

		private void fourViewportsToolStripButton_Click(object sender, System.EventArgs e)
		{
			fourViewportsToolStripMenuItem_Click(sender, e);
		}

		private void fourViewportsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			oneViewportToolStripButton.Checked = false;
			twoViewportsToolStripButton.Checked = false;
			fourViewportsToolStripButton.Checked = true;

			oneViewportToolStripMenuItem.Checked = false;
			twoViewportsToolStripMenuItem.Checked = false;
			fourViewportsToolStripMenuItem.Checked = true;

			setNumViewports(4);
		}

		/// <summary>
		/// The menu item has no CheckOnClick, so the handler flips Checked itself and then stores
		/// the result in the current viewport's options.
		/// </summary>
		private void edgedFacesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = !mi.Checked;
			int currentViewportIndex = m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex();
			this.m_graphicsCtrl.m_viewportOptions[currentViewportIndex].m_displayEdgedFaces = mi.Checked; 
		}

		/// <summary>
		/// Textures on means no forced material, so SetForcedMaterial receives the inverse of the
		/// check.
		/// </summary>
		private void texturesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = !mi.Checked;
			m_graphicsCtrl.SetForcedMaterial(!mi.Checked);
		}

		/// <summary>
		/// Same toggle pattern; SetState turns the wireframe render flag on or off to match the new
		/// check.
		/// </summary>
		private void wireframeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = !mi.Checked;
			m_graphicsCtrl.SetState(hkgDisplayContextCLR.EnabledState.RENDER_ENGINE_WIREFRAME, mi.Checked);
		}

		/// <summary>
		/// Per-viewport option; the constructor disables this item when the card's shadow map
		/// support is not above FIXED_POINT_SM.
		/// </summary>
		private void shadowsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = !mi.Checked;
			int currentViewportIndex = m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex();
			this.m_graphicsCtrl.m_viewportOptions[currentViewportIndex].m_shadowsEnabled = mi.Checked; 
		}

		/// <summary>
		/// Radio-style: Checked is set to true rather than toggled, so clicking None again keeps it
		/// selected. The handler casts sender, which is why loadViewPreferences passes the menu
		/// item itself.
		/// </summary>
		private void noneToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = true;
			cWToolStripMenuItem.Checked = false;
			cCWToolStripMenuItem.Checked = false;
			m_graphicsCtrl.SetState(hkgDisplayContextCLR.EnabledState.CULL_FACE, false);
		}

		/// <summary>
		/// CW culls FRONT in right-handed mode and BACK in left-handed mode, since mirroring swaps
		/// which winding faces the viewer.
		/// </summary>
		private void cWToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = true;
			noneToolStripMenuItem.Checked = false;
			cCWToolStripMenuItem.Checked = false;
			m_graphicsCtrl.SetState(hkgDisplayContextCLR.EnabledState.CULL_FACE, true);
			m_graphicsCtrl.SetCullMode(isUsingLeftHandedCoords() ? hkgDisplayContextCLR.CullFaceMode.BACK : hkgDisplayContextCLR.CullFaceMode.FRONT);
		}

		/// <summary>
		/// Mirror of CW: BACK in right-handed mode, FRONT in left-handed mode.
		/// </summary>
		private void cCWToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = true;
			cWToolStripMenuItem.Checked = false;
			noneToolStripMenuItem.Checked = false;
			m_graphicsCtrl.SetState(hkgDisplayContextCLR.EnabledState.CULL_FACE, true);
			m_graphicsCtrl.SetCullMode(isUsingLeftHandedCoords() ? hkgDisplayContextCLR.CullFaceMode.FRONT : hkgDisplayContextCLR.CullFaceMode.BACK);
		}

		/// <summary>
		/// The dialog is seeded with the current clear color, and the vector is only written back
		/// when the user confirms with OK.
		/// </summary>
		private void backgroundColorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			cd.AllowFullOpen = true;
			cd.ShowHelp = true;
			hkgVector3CLR bgColor = m_graphicsCtrl.m_windowHKG.getClearColor();
			cd.Color = bgColor.toColor();
			if (cd.ShowDialog() == DialogResult.OK)
			{
				bgColor.fromColor(cd.Color);
				m_graphicsCtrl.m_windowHKG.setClearColor(bgColor);
			}
		}

		/// <summary>
		/// Same toggle-and-store pattern as edged faces, affecting only the current viewport.
		/// </summary>
		private void displayNormalsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = !mi.Checked;
			int currentViewportIndex = m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex();
			this.m_graphicsCtrl.m_viewportOptions[currentViewportIndex].m_displayNormals = mi.Checked; 
		}

		/// <summary>
		/// Same pattern, storing the tangent display flag for the current viewport.
		/// </summary>
		private void displayTangentsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            mi.Checked = !mi.Checked;
            int currentViewportIndex = m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex();
            this.m_graphicsCtrl.m_viewportOptions[currentViewportIndex].m_displayTangents = mi.Checked; 
		}

		/// <summary>
		/// Same pattern, storing the bitangent display flag for the current viewport.
		/// </summary>
		private void displayBiTangentsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            ToolStripMenuItem mi = (ToolStripMenuItem)sender;
            mi.Checked = !mi.Checked;
            int currentViewportIndex = m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex();
            this.m_graphicsCtrl.m_viewportOptions[currentViewportIndex].m_displayBiTangents = mi.Checked; 
		}

		/// <summary>
		/// Puts the current viewport into trackball navigation with the MAYA_TRACKBALL_MODE mouse
		/// convention, clears every other mode check, and tells the plugins to drop any
		/// first-person viewer, since only one mode is active at a time.
		/// </summary>
		private void mayaTrackballModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				currentViewport.setNavigationMode(hkgViewportCLR.CameraNavigationMode.TRACKBALL_MODE);
				currentViewport.setMouseConvention(hkgViewportCLR.MouseConvention.MAYA_TRACKBALL_MODE);
				toolStripFlyModeButton.Checked = false;
				toolStripFirstPersonButton.Checked = false;
				toolStripTrackBallButton.Checked = true;
				mayaTrackballModeToolStripMenuItem.Checked = true;
				maxTrackballModeToolStripMenuItem.Checked = false;
				flyModeToolStripMenuItem.Checked = false;
				firstPersonModeToolStripMenuItem.Checked = false;

				m_plugins.DeleteFirstPersonViewer();
			}
		}

		/// <summary>
		/// Same as the other trackball handler but with MAX_TRACKBALL_MODE. The toolbar trackball
		/// button routes here, so the toolbar always selects this convention.
		/// </summary>
		private void maxTrackballModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				currentViewport.setNavigationMode(hkgViewportCLR.CameraNavigationMode.TRACKBALL_MODE);
				currentViewport.setMouseConvention(hkgViewportCLR.MouseConvention.MAX_TRACKBALL_MODE);
				toolStripFlyModeButton.Checked = false;
				toolStripFirstPersonButton.Checked = false;
				toolStripTrackBallButton.Checked = true;
				mayaTrackballModeToolStripMenuItem.Checked = false;
				maxTrackballModeToolStripMenuItem.Checked = true;
				flyModeToolStripMenuItem.Checked = false;
				firstPersonModeToolStripMenuItem.Checked = false;

				m_plugins.DeleteFirstPersonViewer();
			}
		}

		/// <summary>
		/// Picks an up axis, applies it through setWorldUp, then switches the current viewport to
		/// fly navigation with no mouse convention.
		/// </summary>
		private void flyModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				hkgCameraCLR cam = currentViewport.getCamera();

				hkgVector3CLR flyUp = new hkgVector3CLR();
				// Once setWorldUp has run, the up-vector submenu decides; before that, the
				// camera's best-aligned axis is used.
				if (m_flyModeUpVectorExplicit)
				{
					if (flyModePosXToolStripMenuItem.Checked) { flyUp.set(1.0f, 0.0f, 0.0f); }
					else if (flyModePosYToolStripMenuItem.Checked) { flyUp.set(0.0f, 1.0f, 0.0f); }
					else if (flyModePosZToolStripMenuItem.Checked) { flyUp.set(0.0f, 0.0f, 1.0f); }
					else if (flyModeNegXToolStripMenuItem.Checked) { flyUp.set(-1.0f, 0.0f, 0.0f); }
					else if (flyModeNegYToolStripMenuItem.Checked) { flyUp.set(0.0f, -1.0f, 0.0f); }
					else if (flyModeNegZToolStripMenuItem.Checked) { flyUp.set(0.0f, 0.0f, -1.0f); }
				}
				else
				{
					cam.getBestAlignedUpVector(ref flyUp);
				}

				// setWorldUp also sets m_flyModeUpVectorExplicit, so every later entry into fly
				// mode follows the submenu choice.
				setWorldUp(flyUp.X, flyUp.Y, flyUp.Z);

				currentViewport.setNavigationMode(hkgViewportCLR.CameraNavigationMode.FLY_MODE);
				currentViewport.setMouseConvention(hkgViewportCLR.MouseConvention.NO_MOUSE_MODE);
				cam.Dispose();
				toolStripFlyModeButton.Checked = true;
				toolStripFirstPersonButton.Checked = false;
				toolStripTrackBallButton.Checked = false;
				mayaTrackballModeToolStripMenuItem.Checked = false;
				maxTrackballModeToolStripMenuItem.Checked = false;
				flyModeToolStripMenuItem.Checked = true;
				firstPersonModeToolStripMenuItem.Checked = false;

				m_plugins.DeleteFirstPersonViewer();
			}
		}

		/// <summary>
		/// Takes the camera's position and direction and an axis-aligned up from getUp, switches to
		/// fly navigation, and lets the plugins build a first-person viewer from them.
		/// </summary>
		private void firstPersonModeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				toolStripFlyModeButton.Checked = false;
				toolStripFirstPersonButton.Checked = true;
				toolStripTrackBallButton.Checked = false;
				mayaTrackballModeToolStripMenuItem.Checked = false;
				maxTrackballModeToolStripMenuItem.Checked = false;
				flyModeToolStripMenuItem.Checked = false;
				firstPersonModeToolStripMenuItem.Checked = true;

				hkgCameraCLR cam = currentViewport.getCamera();
				hkgVector3CLR worldUp = getUp();
				hkgVector3CLR from = new hkgVector3CLR();
				hkgVector3CLR dir = new hkgVector3CLR();
				cam.getFrom(ref from);
				cam.getDir(ref dir);
				cam.Dispose();
				currentViewport.setWorldUp(worldUp);
				currentViewport.setNavigationMode(hkgViewportCLR.CameraNavigationMode.FLY_MODE);
				m_plugins.CreateFirstPersonViewer(from, dir, worldUp);
				// Gives the render surface keyboard focus; when it loses focus, OnFocusLost drops
				// back to fly mode.
				m_graphicsCtrl.Focus();
			}
		}

		/// <summary>
		/// The toolbar button shares the menu handler so both controls update together.
		/// </summary>
		private void toolStripFlyModeButton_Click(object sender, System.EventArgs e)
		{
			flyModeToolStripMenuItem_Click(sender, e);
		}

		private void toolStripTrackBallButton_Click(object sender, System.EventArgs e)
		{
			maxTrackballModeToolStripMenuItem_Click(sender, e);
		}

		private void toolStripFirstPersonButton_Click(object sender, EventArgs e)
		{
			firstPersonModeToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// The designer starts the menu item disabled; this keeps its Enabled following the toolbar
		/// button whenever that changes.
		/// </summary>
		private void toolStripFirstPersonButton_EnabledChanged(object sender, EventArgs e)
		{
			firstPersonModeToolStripMenuItem.Enabled = toolStripFirstPersonButton.Enabled;
		}

		/// <summary>
		/// The grid form is built once in the constructor and shown modally here, so its state
		/// persists between openings.
		/// </summary>
		private void gridToolStripMenuItem_Click(object sender, EventArgs e)
		{
			m_gridForm.ShowDialog(this);
		}

		private void gridToolStripButton_Click(object sender, EventArgs e)
		{
			gridToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// The form exists only for this modal session; the using block disposes it when the dialog
		/// closes.
		/// </summary>
		private void editCameraItem_Click(object sender, EventArgs e)
		{
			using (EditCameraForm editCameraForm = new EditCameraForm()) 
			{
				editCameraForm.SetGraphicsControl(m_graphicsCtrl);
				editCameraForm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Fits the current camera to the whole displayed world.
		/// </summary>
		private void viewAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			m_graphicsCtrl.FitCameraToWorld();
		}

		/// <summary>
		/// The object comes from getSelectedObject's chain: plugin selection, then the held pick,
		/// then the last pick.
		/// </summary>
		private void zoomSelectedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			hkgDisplayObjectCLR obj = getSelectedObject();
			m_graphicsCtrl.FitCameraToObject(obj);
		}

		private void focusSelectedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			hkgDisplayObjectCLR obj = getSelectedObject();
			m_graphicsCtrl.FocusCameraOnObject(obj);
		}

		/// <summary>
		/// With CheckOnClick, Checked has already flipped when Click fires, so it carries the new
		/// state; toggleFollowCam copies it to the toolbar button.
		/// </summary>
		private void followCamToolStripMenuItem_Click(object sender, EventArgs e)
		{
            toggleFollowCam(followCamToolStripMenuItem.Checked);
		}

		/// <summary>
		/// CheckOnClick has already flipped the item, so its Checked value is the requested
		/// handedness.
		/// </summary>
		private void leftHandedSystemToolStripMenuItem_Click(object sender, EventArgs e)
		{
			toggleLeftHandedCoords(leftHandedSystemToolStripMenuItem.Checked);
		}

		private void focusSelectedToolStripButton_Click(object sender, EventArgs e)
		{
			focusSelectedToolStripMenuItem_Click(sender, e);
		}

		private void zoomSelectedToolStripButton_Click(object sender, EventArgs e)
		{
			zoomSelectedToolStripMenuItem_Click(sender, e);
		}
		/// <summary>
		/// Same action as View All in the Camera menu.
		/// </summary>
		private void zoomAllToolStripButton_Click(object sender, EventArgs e)
		{
			m_graphicsCtrl.FitCameraToWorld();
		}

		private void followCamToolStripButton_Click(object sender, EventArgs e)
		{
			// CheckOnClick has already flipped the button, so its Checked value is the requested
			// follow state.
			toggleFollowCam(followCamToolStripButton.Checked);
		}

		/// <summary>
		/// Only the projection changes; the camera position is kept, and the type is recorded for
		/// saving.
		/// </summary>
		private void camPerspectiveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				if (cam.getProjectionMode() != hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION)
				{
					cam.setProjectionMode(hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION);
				}
				m_graphicsCtrl.m_viewportOptions[m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex()].m_cameraType = GraphicsControl.ViewportOptions.CameraType.Perspective;
			}
		}

		/// <summary>
		/// Returns 0, 1 or 2 for the axis with the largest absolute world-up component. Ties go to
		/// the later axis: (1,1,0) gives 1 and (0,0.7,0.7) gives 2.
		/// </summary>
		private int getMajorUpAxis()
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				// assume z is up
				hkgVector3CLR up = currentViewport.getWorldUp();
				float upx = Math.Abs(up.X);
				float upy = Math.Abs(up.Y);
				float upz = Math.Abs(up.Z);
				if (upx > upy)
				{
					if (upx > upz)
					{
						return 0;
					}
					return 2;
				}
				else
				{
					if (upy > upz)
					{
						return 1;
					}
					return 2;
				}
			}
		}

		/// <summary>
		/// Returns the positive unit vector of the major axis, so the sign is dropped: an up of
		/// (0,-1,0) yields (0,1,0).
		/// </summary>
		private hkgVector3CLR getUp()
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				// assume z is up
				int axis = getMajorUpAxis();
				hkgVector3CLR up = new hkgVector3CLR();
				up.set(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
				return up;
			}
		}

		/// <summary>
		/// The front direction is -Z when X or Y is the major up axis, and +Y when Z is.
		/// </summary>
		private hkgVector3CLR getFront()
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				// assume z is up
				int axis = getMajorUpAxis();
				hkgVector3CLR front = new hkgVector3CLR();
				switch (axis)
				{
					case 0:
					case 1:
						front.set(0.0f, 0.0f, -1.0f);
						break;
					default:
						front.set(0.0f, 1.0f, 0.0f);
						break;
				}
				return front;
			}
		}
		/// <summary>
		/// The right direction is -Y when X is the major up axis, otherwise +X.
		/// </summary>
		private hkgVector3CLR getRight()
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			{
				// assume z is up
				int axis = getMajorUpAxis();
				hkgVector3CLR right = new hkgVector3CLR();
				switch (axis)
				{
					case 0:
						right.set(0.0f, -1.0f, 0.0f);
						break;
					default:
						right.set(1.0f, 0.0f, 0.0f);
						break;
				}
				return right;
			}
		}

		/// <summary>
		/// Switches to orthographic projection and moves the eye onto the front axis at the same
		/// distance from the target.
		/// </summary>
		private void camFrontToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				// Only a perspective camera is switched; an already orthographic camera keeps its
				// projection.
				if (cam.getProjectionMode() == hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION)
				{
					cam.setProjectionMode(hkgCameraCLR.ProjectionMode.ORTHOGRAPHIC_PROJECTION);
				}

				// move the camera back to maintain the current 'to' distance
				hkgVector3CLR front = getFront();
				// The target is kept; only the eye moves. Example with Y up, to=(0,0,0),
				// from=(3,0,4): dist is 5 and front is (0,0,-1), so the new eye is (0,0,5).
				hkgVector3CLR toPos = new hkgVector3CLR();
				cam.getTo(ref toPos);
				hkgVector3CLR fromPos = new hkgVector3CLR();
				cam.getFrom(ref fromPos);
				hkgVector3CLR distVec = new hkgVector3CLR();
				distVec.setSub(toPos, fromPos);
				float dist = distVec.len();
				// Negating the front axis puts the eye on the side the front view looks from.
				front.mult(-dist);
				front.add(toPos);

				cam.setFrom(front);
				// The camera up follows the viewport's world up, which is perpendicular to the
				// front axis for an axis-aligned up.
				cam.setUp(currentViewport.getWorldUp());
				// Rebuilds the view and projection from the vectors just set so the new view takes
				// effect.
				cam.computeModelView(false);
				cam.computeProjection();

				m_graphicsCtrl.m_viewportOptions[m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex()].m_cameraType = GraphicsControl.ViewportOptions.CameraType.OrthoFront;
			}
		}

		/// <summary>
		/// Like the front view but the eye goes to the target plus front times the distance.
		/// Example with Y up and dist 5: eye at (0,0,-5).
		/// </summary>
		private void camBackToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				if (cam.getProjectionMode() == hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION)
				{
					cam.setProjectionMode(hkgCameraCLR.ProjectionMode.ORTHOGRAPHIC_PROJECTION);
				}

				// move the camera back to maintain the current 'to' distance
				hkgVector3CLR front = getFront();
				hkgVector3CLR toPos = new hkgVector3CLR();
				cam.getTo(ref toPos);
				hkgVector3CLR fromPos = new hkgVector3CLR();
				cam.getFrom(ref fromPos);
				hkgVector3CLR distVec = new hkgVector3CLR();
				distVec.setSub(toPos, fromPos);
				float dist = distVec.len();
				front.mult(dist);
				front.add(toPos);

				cam.setFrom(front);
				cam.setUp(currentViewport.getWorldUp());
				cam.computeModelView(false);
				cam.computeProjection();

				m_graphicsCtrl.m_viewportOptions[m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex()].m_cameraType = GraphicsControl.ViewportOptions.CameraType.OrthoBack;
			}
		}

		/// <summary>
		/// The eye goes to the target minus right times the distance. Example with Y up and dist 5:
		/// right is (1,0,0), so the eye is at (-5,0,0).
		/// </summary>
		private void camLeftToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				if (cam.getProjectionMode() == hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION)
				{
					cam.setProjectionMode(hkgCameraCLR.ProjectionMode.ORTHOGRAPHIC_PROJECTION);
				}

				// move the camera back to maintain the current 'to' distance
				hkgVector3CLR right = getRight();
				hkgVector3CLR toPos = new hkgVector3CLR();
				cam.getTo(ref toPos);
				hkgVector3CLR fromPos = new hkgVector3CLR();
				cam.getFrom(ref fromPos);
				hkgVector3CLR distVec = new hkgVector3CLR();
				distVec.setSub(toPos, fromPos);
				float dist = distVec.len();
				right.mult(-dist);
				right.add(toPos);

				cam.setFrom(right);
				cam.setUp(currentViewport.getWorldUp());
				cam.computeModelView(false);
				cam.computeProjection();

				m_graphicsCtrl.m_viewportOptions[m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex()].m_cameraType = GraphicsControl.ViewportOptions.CameraType.OrthoLeft;
			}
		}

		/// <summary>
		/// The eye goes to the target plus right times the distance. Example with Y up and dist 5:
		/// eye at (5,0,0).
		/// </summary>
		private void camRightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				if (cam.getProjectionMode() == hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION)
				{
					cam.setProjectionMode(hkgCameraCLR.ProjectionMode.ORTHOGRAPHIC_PROJECTION);
				}

				// move the camera back to maintain the current 'to' distance
				hkgVector3CLR right = getRight();
				hkgVector3CLR toPos = new hkgVector3CLR();
				cam.getTo(ref toPos);
				hkgVector3CLR fromPos = new hkgVector3CLR();
				cam.getFrom(ref fromPos);
				hkgVector3CLR distVec = new hkgVector3CLR();
				distVec.setSub(toPos, fromPos);
				float dist = distVec.len();
				right.mult(dist);
				right.add(toPos);

				cam.setFrom(right);
				cam.setUp(currentViewport.getWorldUp());
				cam.computeModelView(false);
				cam.computeProjection();

				m_graphicsCtrl.m_viewportOptions[m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex()].m_cameraType = GraphicsControl.ViewportOptions.CameraType.OrthoRight;
			}
		}

		/// <summary>
		/// The eye is placed along the major up axis above the target.
		/// </summary>
		private void camTopToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				if (cam.getProjectionMode() == hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION)
				{
					cam.setProjectionMode(hkgCameraCLR.ProjectionMode.ORTHOGRAPHIC_PROJECTION);
				}

				// move the camera back to maintain the current 'to' distance
				hkgVector3CLR up = getUp();
				hkgVector3CLR toPos = new hkgVector3CLR();
				cam.getTo(ref toPos);
				hkgVector3CLR fromPos = new hkgVector3CLR();
				cam.getFrom(ref fromPos);
				hkgVector3CLR distVec = new hkgVector3CLR();
				distVec.setSub(toPos, fromPos);
				float dist = distVec.len();
				// Example with Y up, target at the origin and dist 5: the eye ends up at (0,5,0).
				up.mult(dist);
				up.add(toPos);

				cam.setFrom(up);
				// Looking straight down the up axis makes world up parallel to the view direction,
				// so the front axis is used as the camera's up instead.
				cam.setUp(getFront());
				cam.computeModelView(false);
				cam.computeProjection();

				m_graphicsCtrl.m_viewportOptions[m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex()].m_cameraType = GraphicsControl.ViewportOptions.CameraType.OrthoTop;
			}
		}

		/// <summary>
		/// Same as the top view with the eye below the target (up times -dist), again using the
		/// front axis as the camera's up.
		/// </summary>
		private void camBottomToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				if (cam.getProjectionMode() == hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION)
				{
					cam.setProjectionMode(hkgCameraCLR.ProjectionMode.ORTHOGRAPHIC_PROJECTION);
				}

				// move the camera back to maintain the current 'to' distance
				hkgVector3CLR up = getUp();
				hkgVector3CLR toPos = new hkgVector3CLR();
				cam.getTo(ref toPos);
				hkgVector3CLR fromPos = new hkgVector3CLR();
				cam.getFrom(ref fromPos);
				hkgVector3CLR distVec = new hkgVector3CLR();
				distVec.setSub(toPos, fromPos);
				float dist = distVec.len();
				up.mult(-dist);
				up.add(toPos);

				cam.setFrom(up);
				cam.setUp(getFront());
				cam.computeModelView(false);
				cam.computeProjection();

				m_graphicsCtrl.m_viewportOptions[m_graphicsCtrl.m_windowHKG.getCurrentViewportIndex()].m_cameraType = GraphicsControl.ViewportOptions.CameraType.OrthoBottom;
			}
		}

		/// <summary>
		/// Replays the matching camera handler on the current viewport; those handlers ignore
		/// sender and e, so null is passed. A type with no case here changes nothing.
		/// </summary>
		public void setCameraMode(GraphicsControl.ViewportOptions.CameraType mode)
		{
			switch (mode)
			{
				case GraphicsControl.ViewportOptions.CameraType.Perspective:
					camPerspectiveToolStripMenuItem_Click(null, null);
					break;
				case GraphicsControl.ViewportOptions.CameraType.OrthoBack:
					camBackToolStripMenuItem_Click(null, null);
					break;
				case GraphicsControl.ViewportOptions.CameraType.OrthoFront:
					camFrontToolStripMenuItem_Click(null, null);
					break;
				case GraphicsControl.ViewportOptions.CameraType.OrthoLeft:
					camLeftToolStripMenuItem_Click(null, null);
					break;
				case GraphicsControl.ViewportOptions.CameraType.OrthoRight:
					camRightToolStripMenuItem_Click(null, null);
					break;
				case GraphicsControl.ViewportOptions.CameraType.OrthoTop:
					camTopToolStripMenuItem_Click(null, null);
					break;
				case GraphicsControl.ViewportOptions.CameraType.OrthoBottom:
					camBottomToolStripMenuItem_Click(null, null);
					break;
			}
		}

		/// <summary>
		/// Scene lights are chosen only if the loaded scene has lighting; otherwise the
		/// single-light mode is applied, so one light mode is always checked.
		/// </summary>
		private void useSceneLightsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_graphicsCtrl.SceneHasLighting())
			{
				useSceneLightsToolStripMenuItem.Checked = true;
				sceneLightsToolStripButton.Checked = true;
				singleLightToolStripMenuItem.Checked = false;
				singleDirLightToolStripButton.Checked = false;
				singleLightTrackCameraToolStripMenuItem.Checked = false;
				singleDirLightTrackToolStripButton.Checked = false;
				m_graphicsCtrl.SetSceneLighting(true);
				m_graphicsCtrl.SetCameraLightTracking(false);
			}
			else
			{
				// Keeps exactly one light mode checked when the scene has no lights of its own.
				singleLightToolStripMenuItem_Click(sender, e);
			}

		}

		/// <summary>
		/// Toggles the lighting render flag independently of which light mode is chosen.
		/// </summary>
		private void lightsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem mi = (ToolStripMenuItem)sender;
			mi.Checked = !mi.Checked;
			m_graphicsCtrl.SetState(hkgDisplayContextCLR.EnabledState.RENDER_LIGHTING, mi.Checked);
		}

		/// <summary>
		/// Clears the other two modes in both the menu and the toolbar, then turns off scene
		/// lighting and camera tracking.
		/// </summary>
		private void singleLightToolStripMenuItem_Click(object sender, EventArgs e)
		{
			useSceneLightsToolStripMenuItem.Checked = false;
			sceneLightsToolStripButton.Checked = false;
			singleLightToolStripMenuItem.Checked = true;
			singleDirLightToolStripButton.Checked = true;
			singleLightTrackCameraToolStripMenuItem.Checked = false;
			singleDirLightTrackToolStripButton.Checked = false;
			m_graphicsCtrl.SetSceneLighting(false);
			m_graphicsCtrl.SetCameraLightTracking(false);
		}

		/// <summary>
		/// Same exclusivity as the other light modes, with camera light tracking turned on.
		/// </summary>
		private void singleLightTrackCameraToolStripMenuItem_Click(object sender, EventArgs e)
		{
			useSceneLightsToolStripMenuItem.Checked = false;
			sceneLightsToolStripButton.Checked = false;
			singleLightToolStripMenuItem.Checked = false;
			singleDirLightToolStripButton.Checked = false;
			singleLightTrackCameraToolStripMenuItem.Checked = true;
			singleDirLightTrackToolStripButton.Checked = true;
			m_graphicsCtrl.SetSceneLighting(false);
			m_graphicsCtrl.SetCameraLightTracking(true);
		}

		/// <summary>
		/// Reapplies the checked light mode after new content arrives; scene-lights mode checks
		/// SceneHasLighting again against the new scene.
		/// </summary>
		private void reflectDesiredLightState()
		{
			if (useSceneLightsToolStripMenuItem.Checked)
			{
				useSceneLightsToolStripMenuItem_Click(null, null);
			}
			else if (singleLightToolStripMenuItem.Checked)
			{
				singleLightToolStripMenuItem_Click(null, null);
			}
			else
			{
				// Covers camera tracking and also the case where no light mode is checked.
				singleLightTrackCameraToolStripMenuItem_Click(null, null);
			}
		}

		/// <summary>
		/// Toolbar twin; the menu handler sets every light check explicitly, overriding the
		/// button's own CheckOnClick flip.
		/// </summary>
		private void sceneLightsToolStripButton_Click(object sender, System.EventArgs e)
		{
			useSceneLightsToolStripMenuItem_Click(sender, e);
		}

		private void singleDirLightToolStripButton_Click(object sender, System.EventArgs e)
		{
			singleLightToolStripMenuItem_Click(sender, e);
		}

		private void singleDirLightTrackToolStripButton_Click(object sender, System.EventArgs e)
		{
			singleLightTrackCameraToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Sets world up on the current viewport and its camera, then rebuilds the camera matrices.
		/// </summary>
		private void setWorldUp(float x, float y, float z)
		{
			using (hkgViewportCLR currentViewport = m_graphicsCtrl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR cam = currentViewport.getCamera())
			{
				// Set camera
				hkgVector3CLR up = new hkgVector3CLR();
				up.set(x, y, z);
	
				hkgVector3CLR dir = cam.getDir();

				hkgVector3CLR crossProd = new hkgVector3CLR();
				crossProd.setCross(dir, up);

				// A look-at with the up vector parallel to the view direction has no defined roll.
				// For unit vectors a squared cross length under 0.05 means a sine below about
				// 0.22, roughly 13 degrees.
				if (crossProd.lenSqrd() < 0.05f)
				{
					hkgVector3CLR distortion = new hkgVector3CLR();
					distortion.set(0.1f, 0.1f, 0.1f);

					// The target becomes from + dir + (0.1,0.1,0.1), tilting the view away from
					// the up axis before the new up is applied.
					dir.add(distortion);
					dir.add(cam.getFrom());
					cam.setTo(dir);
				}

				// Both the viewport's world up and the camera's own up are set, so navigation and
				// the current view agree.
				currentViewport.setWorldUp(up);
				cam.setUp(up);
				cam.computeModelView(false);
				cam.computeProjection();
			}

			// so long as we're using fly mode, the world up vector may
			// have changed recently because it's a setting that is
			// determined on viewport by viewport basis and not controlled
			// as a global setting between plugins.
			// This has the effect of ensuring that the fly mode settings
			// are persisted accross viewports, across tabs etc.
			m_flyModeUpVectorExplicit = true;
		}

		/// <summary>
		/// Called before one up-vector item is checked so exactly one stays checked.
		/// </summary>
		private void uncheckFlyModeUpVectors()
		{
			flyModePosXToolStripMenuItem.Checked = false;
			flyModePosYToolStripMenuItem.Checked = false;
			flyModePosZToolStripMenuItem.Checked = false;
			flyModeNegXToolStripMenuItem.Checked = false;
			flyModeNegYToolStripMenuItem.Checked = false;
			flyModeNegZToolStripMenuItem.Checked = false;
		}

		/// <summary>
		/// The world up is applied first, then the checks are updated; it acts on the current
		/// viewport whatever its navigation mode.
		/// </summary>
		private void flyModePosXToolStripMenuItem_Click(object sender, EventArgs e)
		{
			setWorldUp(1.0f, 0.0f, 0.0f);
			uncheckFlyModeUpVectors();
			flyModePosXToolStripMenuItem.Checked = true;
		}

		private void flyModePosYToolStripMenuItem_Click(object sender, EventArgs e)
		{
			setWorldUp(0.0f, 1.0f, 0.0f);
			uncheckFlyModeUpVectors();
			flyModePosYToolStripMenuItem.Checked = true;
		}

		private void flyModePosZToolStripMenuItem_Click(object sender, EventArgs e)
		{
			setWorldUp(0.0f, 0.0f, 1.0f);
			uncheckFlyModeUpVectors();
			flyModePosZToolStripMenuItem.Checked = true;
		}

		private void flyModeNegXToolStripMenuItem_Click(object sender, EventArgs e)
		{
			setWorldUp(-1.0f, 0.0f, 0.0f);
			uncheckFlyModeUpVectors();
			flyModeNegXToolStripMenuItem.Checked = true;
		}

		private void flyModeNegYToolStripMenuItem_Click(object sender, EventArgs e)
		{
			setWorldUp(0.0f, -1.0f, 0.0f);
			uncheckFlyModeUpVectors();
			flyModeNegYToolStripMenuItem.Checked = true;
		}

		private void flyModeNegZToolStripMenuItem_Click(object sender, EventArgs e)
		{
			setWorldUp(0.0f, 0.0f, -1.0f);
			uncheckFlyModeUpVectors();
			flyModeNegZToolStripMenuItem.Checked = true;
		}

		/// <summary>
		/// Preferences are saved and native resources released before the base class tears down the
		/// child controls; the finalizer performs the same two steps.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing )
			{
				savePreferences();
				Cleanup();
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Writes one viewport's state. Viewport 0 uses bare key names and others get their index
        /// as a suffix, e.g. "renderTextures", "renderTextures1", "renderTextures2".
        /// </summary>
        private void saveViewPreferences(hkgViewportCLR v, int viewportIndex)
        {
            // Because of the bare names, viewport 0's "renderLights" is the same key that
            // loadPreferences reads as its single lighting switch.
            string viewPortString = viewportIndex > 0 ? viewportIndex.ToString() : ""; 
            GraphicsControl.ViewportOptions vo = this.m_graphicsCtrl.m_viewportOptions[viewportIndex];
            hkgDisplayContextCLR.EnabledState state = v.getDesiredState();
            hkgViewportCLR.CameraNavigationMode navMode = v.getNavigationMode();

            // Textures count as on when the override-material bit is clear.
            bool render = ((state & hkgDisplayContextCLR.EnabledState.RENDER_WITH_OVERRIDE_MATERIAL) == 0);

            // Fly mode is stored as "fly"; otherwise the mouse convention picks "mayaTrackBall" or
            // "maxTrackBall", the strings loadViewPreferences matches.
            if (navMode == hkgViewportCLR.CameraNavigationMode.FLY_MODE)
            {
                Havok.Tool.UI.ToolUISettings.saveValue("cameraMode" + viewPortString, "fly");
            }
            else
            {
                if (v.getMouseConvention() == hkgViewportCLR.MouseConvention.MAYA_TRACKBALL_MODE)
                {
                    Havok.Tool.UI.ToolUISettings.saveValue("cameraMode" + viewPortString, "mayaTrackBall");
                }
                else
                {
                    Havok.Tool.UI.ToolUISettings.saveValue("cameraMode" + viewPortString, "maxTrackBall");
                }
            }
            Havok.Tool.UI.ToolUISettings.saveValue("renderTextures" + viewPortString, render);
            Havok.Tool.UI.ToolUISettings.saveValue("renderWireframe" + viewPortString, ((state & hkgDisplayContextCLR.EnabledState.RENDER_ENGINE_WIREFRAME) != 0));
            Havok.Tool.UI.ToolUISettings.saveValue("renderLights" + viewPortString, ((state & hkgDisplayContextCLR.EnabledState.RENDER_LIGHTING) != 0));
            // Culling is stored as "none" when CULL_FACE is off, otherwise "CW" for FRONT and
            // "CCW" for anything else.
            if ((state & hkgDisplayContextCLR.EnabledState.CULL_FACE) == 0)
            {
                Havok.Tool.UI.ToolUISettings.saveValue("renderBackfaceCulling" + viewPortString, "none");
            }
            else
            {
                hkgDisplayContextCLR.CullFaceMode cullMode = v.getDesiredCullFaceMode();
                if (cullMode == hkgDisplayContextCLR.CullFaceMode.FRONT)
                {
                    Havok.Tool.UI.ToolUISettings.saveValue("renderBackfaceCulling" + viewPortString, "CW");
                }
                else
                {
                    Havok.Tool.UI.ToolUISettings.saveValue("renderBackfaceCulling" + viewPortString, "CCW");
                }
            }

            Havok.Tool.UI.ToolUISettings.saveValue("renderShadows" + viewPortString, vo.m_shadowsEnabled);

            Havok.Tool.UI.ToolUISettings.saveValue("renderEdgedFaces" + viewPortString, vo.m_displayEdgedFaces);
            Havok.Tool.UI.ToolUISettings.saveValue("displayMeshNormals" + viewPortString, vo.m_displayNormals);
            Havok.Tool.UI.ToolUISettings.saveValue("displayMeshTangents" + viewPortString, vo.m_displayTangents);
            Havok.Tool.UI.ToolUISettings.saveValue("displayMeshBitangents" + viewPortString, vo.m_displayBiTangents);
            Havok.Tool.UI.ToolUISettings.saveValue("gridEnabled" + viewPortString, vo.m_gridEnabled);
            // The camera type is stored as its integer value and cast back on load.
            Havok.Tool.UI.ToolUISettings.saveValue("projectionViewMode" + viewPortString, (int)vo.m_cameraType);
        }

		private void savePreferences()
		{
			// The folder is selected first so that every following save lands under it.
			Havok.Tool.UI.ToolUISettings.setFolder("ToolUI");
            for (int v = 0; v < this.m_graphicsCtrl.m_windowHKG.getNumViewports(); v++)
            {
                using (hkgViewportCLR viewport = this.m_graphicsCtrl.m_windowHKG.getViewport(v))
                {
                    saveViewPreferences(viewport, v);
                }
            }
            Havok.Tool.UI.ToolUISettings.saveValue("numViewports", this.m_graphicsCtrl.m_windowHKG.getNumViewports());

            Havok.Tool.UI.ToolUISettings.saveValue("cameraFollow", followCamToolStripMenuItem.Checked);
			Havok.Tool.UI.ToolUISettings.saveValue("cameraFollowSmoothness", this.m_graphicsCtrl.m_followCamSmoothness);
			Havok.Tool.UI.ToolUISettings.saveValue("cameraLeftHanded", leftHandedSystemToolStripMenuItem.Checked);

			// The light type comes from the toolbar buttons in the order single, track, scene; if
			// none is checked, no type is written.
			if (singleDirLightToolStripButton.Checked)
			{
				Havok.Tool.UI.ToolUISettings.saveValue("renderLightsType", "renderSingleDirLight");
			}
			else if (singleDirLightTrackToolStripButton.Checked)
			{
				Havok.Tool.UI.ToolUISettings.saveValue("renderLightsType", "renderSingleDirLightTrack");
			}
			else if (useSceneLightsToolStripMenuItem.Checked)
			{
				Havok.Tool.UI.ToolUISettings.saveValue("renderLightsType", "renderSceneLight");
			}

			// Background color components are stored as three separate floats.
			hkgVector3CLR bgColor = m_graphicsCtrl.m_windowHKG.getClearColor();

			Havok.Tool.UI.ToolUISettings.saveValue("BackgroundColorX", bgColor.X);
			Havok.Tool.UI.ToolUISettings.saveValue("BackgroundColorY", bgColor.Y);
			Havok.Tool.UI.ToolUISettings.saveValue("BackgroundColorZ", bgColor.Z);

			// Grid Settings
			string gridOrientationStr = "none"; 
			// An orientation matching none of the three cases is saved as "none".
			if (m_graphicsCtrl.m_gridOrientation == GraphicsControl.GridOrientation.GRID_XY) { gridOrientationStr = "gridOrientationXY"; }
			else if (m_graphicsCtrl.m_gridOrientation == GraphicsControl.GridOrientation.GRID_XZ) { gridOrientationStr = "gridOrientationXZ"; }
			else if (m_graphicsCtrl.m_gridOrientation == GraphicsControl.GridOrientation.GRID_YZ) { gridOrientationStr = "gridOrientationYZ"; }
			Havok.Tool.UI.ToolUISettings.saveValue("gridOrientation", gridOrientationStr);
			Havok.Tool.UI.ToolUISettings.saveValue("gridCellSize", m_graphicsCtrl.m_gridCellSize);
            // The fly up vector defaults to "PosY" if no up-vector item is checked.
            string flyUpVector = "PosY";
            if (flyModePosXToolStripMenuItem.Checked) { flyUpVector = "PosX"; }
            else if (flyModePosYToolStripMenuItem.Checked) { flyUpVector = "PosY"; }
            else if (flyModePosZToolStripMenuItem.Checked) { flyUpVector = "PosZ"; }
            else if (flyModeNegXToolStripMenuItem.Checked) { flyUpVector = "NegX"; }
            else if (flyModeNegYToolStripMenuItem.Checked) { flyUpVector = "NegY"; }
            else if (flyModeNegZToolStripMenuItem.Checked) { flyUpVector = "NegZ"; }
            Havok.Tool.UI.ToolUISettings.saveValue("flyModeUpVector", flyUpVector);
        }

        /// <summary>
        /// Applies saved state to the current viewport, since the handlers it calls act on
        /// getCurrentViewport; loadPreferences makes viewport index current before each call.
        /// </summary>
        private void loadViewPreferences(hkgViewportCLR v, int viewportIndex)
        {
            string viewPortString = viewportIndex > 0 ? viewportIndex.ToString() : "";
            GraphicsControl.ViewportOptions vo = this.m_graphicsCtrl.m_viewportOptions[viewportIndex];

            // loadValue returns either the stored value or the given default; Convert.ToBoolean
            // accepts both a bool and the text "true" or "false".
            bool textureRendering = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("renderTextures" + viewPortString, "true"));
            texturesToolStripMenuItem.Checked = textureRendering;
            m_graphicsCtrl.SetForcedMaterial(!textureRendering);
            bool wireframeRendering = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("renderWireframe" + viewPortString, "false"));
            wireframeToolStripMenuItem.Checked = wireframeRendering;
            m_graphicsCtrl.SetState(hkgDisplayContextCLR.EnabledState.RENDER_ENGINE_WIREFRAME, wireframeRendering);

            bool renderShadows = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("renderShadows" + viewPortString, "false"));
            shadowsToolStripMenuItem.Checked = renderShadows;
            vo.m_shadowsEnabled = renderShadows;

            // The hardware skinning flag defaults to false and is passed straight to the graphics
            // control.
            bool hardwareSkinning = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("hwSkinning" + viewPortString, "false"));
            m_graphicsCtrl.EnableHardwareSkinning(hardwareSkinning);

            // Any string other than the three known modes, including the default
            // "defaultTrackBall", leaves the navigation mode as it is.
            string cameraModeOpt = (string)Havok.Tool.UI.ToolUISettings.loadValue("cameraMode" + viewPortString, "defaultTrackBall");
            if (cameraModeOpt == "mayaTrackBall")
            {
                mayaTrackballModeToolStripMenuItem_Click(null, null);
            }
            else if (cameraModeOpt == "maxTrackBall")
            {
                maxTrackballModeToolStripMenuItem_Click(null, null);
            }
            else if (cameraModeOpt == "fly")
            {
                flyModeToolStripMenuItem_Click(null, null);
            }

            // The culling handlers cast sender to a menu item, so each is given its own item
            // rather than null.
            string backfaceCulling = (string)Havok.Tool.UI.ToolUISettings.loadValue("renderBackfaceCulling" + viewPortString, "none");
            if (backfaceCulling == "none")
            {
                noneToolStripMenuItem_Click(noneToolStripMenuItem, null);
            }
            else if (backfaceCulling == "CW")
            {
                cWToolStripMenuItem_Click(cWToolStripMenuItem, null);
            }
            else if (backfaceCulling == "CCW")
            {
                cCWToolStripMenuItem_Click(cCWToolStripMenuItem, null);
            }

            bool edgedFaces = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("renderEdgedFaces" + viewPortString, "false"));
            vo.m_displayEdgedFaces = edgedFaces;
            edgedFacesToolStripMenuItem.Checked = edgedFaces;

            bool displayMeshNormals = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("displayMeshNormals" + viewPortString, "false"));
            vo.m_displayNormals = displayMeshNormals;
            displayNormalsToolStripMenuItem.Checked = displayMeshNormals;

            bool displayMeshTangents = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("displayMeshTangents" + viewPortString, "false"));
            vo.m_displayTangents = displayMeshTangents;
            displayTangentsToolStripMenuItem.Checked = displayMeshTangents;

            bool displayMeshBiTangents = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("displayMeshBitangents" + viewPortString, "false"));
            vo.m_displayBiTangents = displayMeshBiTangents;
            displayBiTangentsToolStripMenuItem.Checked = displayMeshBiTangents;

            // The grid defaults to on when no value is stored.
            vo.m_gridEnabled = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("gridEnabled" + viewPortString, true));

            // The saved integer is cast back to CameraType; Perspective is the default.
            vo.m_cameraType = (GraphicsControl.ViewportOptions.CameraType)Convert.ToInt32(Havok.Tool.UI.ToolUISettings.loadValue("projectionViewMode" + viewPortString, (int)GraphicsControl.ViewportOptions.CameraType.Perspective));

            // Replays the matching camera handler so the stored projection and eye placement are
            // rebuilt on this viewport.
            setCameraMode(vo.m_cameraType);
        }

        /// <summary>
        /// Reads layout first, then per-viewport settings, then globals: follow cam, handedness,
        /// lighting, background, grid and fly up vector.
        /// </summary>
        private void loadPreferences()
		{
			Havok.Tool.UI.ToolUISettings.setFolder("ToolUI");

            int numViewports = Convert.ToInt32(Havok.Tool.UI.ToolUISettings.loadValue("numViewports", "1"));
            // Clamp valid range
            numViewports = Math.Max(Math.Min(numViewports, 4), 1);
            // The count is clamped to 1 to 4 just above: a stored 7 becomes 4 and a stored 0
            // becomes 1.
            this.setNumViewports(numViewports);

            this.oneViewportToolStripButton.Checked = (numViewports == 1);
            this.twoViewportsToolStripButton.Checked = (numViewports == 2);
            this.fourViewportsToolStripButton.Checked = (numViewports == 4);

            this.oneViewportToolStripMenuItem.Checked = (numViewports == 1);
            this.twoViewportsToolStripMenuItem.Checked = (numViewports == 2);
            this.fourViewportsToolStripMenuItem.Checked = (numViewports == 4);

            // Each viewport is made current in turn so the handlers used by loadViewPreferences
            // act on it; the last viewport is left current afterwards.
            for (int v = 0; v < this.m_graphicsCtrl.m_windowHKG.getNumViewports(); v++)
            {
                using (hkgViewportCLR viewport = this.m_graphicsCtrl.m_windowHKG.getViewport(v))
                {
                    // keep current viewport/camera synchronized for loadViewPreferences
                    this.m_graphicsCtrl.m_windowHKG.setCurrentViewport(v);
                    loadViewPreferences(viewport, v);
                }
            }

			// Follow cam, its smoothness (default 0.1) and handedness are global rather than per
			// viewport.
			bool cameraFollow = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("cameraFollow", "false"));
            toggleFollowCam(cameraFollow);
			this.m_graphicsCtrl.m_followCamSmoothness = Convert.ToSingle(Havok.Tool.UI.ToolUISettings.loadValue("cameraFollowSmoothness", "0.1"));
			bool leftHanded = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("cameraLeftHanded", "false"));
			leftHandedSystemToolStripMenuItem.Checked = leftHanded;
			// Runs after the per-viewport loads; if handedness actually changes, each viewport's
			// cull mode is flipped and the cache is cleared.
			toggleLeftHandedCoords(leftHanded);

			// This reads the bare key, i.e. the value saved for viewport 0.
			bool renderLights = Convert.ToBoolean(Havok.Tool.UI.ToolUISettings.loadValue("renderLights", "true"));
			lightsToolStripMenuItem.Checked = renderLights;
			m_graphicsCtrl.SetState(hkgDisplayContextCLR.EnabledState.RENDER_LIGHTING, renderLights);

			// Defaults to the camera-tracking single light; an unrecognized string leaves the
			// light mode untouched.
			string renderType = (string)Havok.Tool.UI.ToolUISettings.loadValue("renderLightsType", "renderSingleDirLightTrack");
			if (renderType == "renderSingleDirLight")
			{
				singleLightToolStripMenuItem_Click(null, null);
			}
			else if (renderType == "renderSingleDirLightTrack")
			{
				singleDirLightTrackToolStripButton_Click(null, null);
			}
			else if (renderType == "renderSceneLight")
			{
				useSceneLightsToolStripMenuItem_Click(null, null);
			}

			hkgVector3CLR bgColor = m_graphicsCtrl.m_windowHKG.getClearColor();

			// Going through Convert.ToDecimal accepts either a stored string or the float default;
			// defaults are 0.3, 0.3 and 0.4.
			bgColor.X = decimal.ToSingle(Convert.ToDecimal(Havok.Tool.UI.ToolUISettings.loadValue("BackgroundColorX", 0.3f)));
			bgColor.Y = decimal.ToSingle(Convert.ToDecimal(Havok.Tool.UI.ToolUISettings.loadValue("BackgroundColorY", 0.3f)));
			bgColor.Z = decimal.ToSingle(Convert.ToDecimal(Havok.Tool.UI.ToolUISettings.loadValue("BackgroundColorZ", 0.4f)));

			m_graphicsCtrl.m_windowHKG.setClearColor(bgColor);

			// Grid Settings
			string gridOrientationStr = (string)Havok.Tool.UI.ToolUISettings.loadValue("gridOrientation", "gridOrientationXY");
			// An unrecognized value, including the saved "none", leaves the grid orientation
			// unchanged.
			if (gridOrientationStr == "gridOrientationXY") { m_graphicsCtrl.m_gridOrientation = Havok.Tool.GraphicsControl.GridOrientation.GRID_XY; }
			else if (gridOrientationStr == "gridOrientationXZ") { m_graphicsCtrl.m_gridOrientation = Havok.Tool.GraphicsControl.GridOrientation.GRID_XZ; }
			else if (gridOrientationStr == "gridOrientationYZ") { m_graphicsCtrl.m_gridOrientation = Havok.Tool.GraphicsControl.GridOrientation.GRID_YZ; }
			// Cell size goes through decimal for the same reason as the color components; the
			// default is 1.0.
			m_graphicsCtrl.m_gridCellSize = decimal.ToSingle(Convert.ToDecimal(Havok.Tool.UI.ToolUISettings.loadValue("gridCellSize", 1.0f)));
            string flyUpVector = (string)Havok.Tool.UI.ToolUISettings.loadValue("flyModeUpVector", "PosY");
            // All six checks are cleared first; a matching case then applies the axis to the
            // current viewport (the last one from the loop) and sets m_flyModeUpVectorExplicit.
            uncheckFlyModeUpVectors();
            if (flyUpVector == "PosX")
            {
                setWorldUp(1.0f, 0.0f, 0.0f);
                flyModePosXToolStripMenuItem.Checked = true;
            }
            else if (flyUpVector == "PosY")
            {
                setWorldUp(0.0f, 1.0f, 0.0f);
                flyModePosYToolStripMenuItem.Checked = true;
            }
            else if (flyUpVector == "PosZ")
            {
                setWorldUp(0.0f, 0.0f, 1.0f);
                flyModePosZToolStripMenuItem.Checked = true;
            }
            else if (flyUpVector == "NegX")
            {
                setWorldUp(-1.0f, 0.0f, 0.0f);
                flyModeNegXToolStripMenuItem.Checked = true;
            }
            else if (flyUpVector == "NegY")
            {
                setWorldUp(0.0f, -1.0f, 0.0f);
                flyModeNegYToolStripMenuItem.Checked = true;
            }
            else if (flyUpVector == "NegZ")
            {
                setWorldUp(0.0f, 0.0f, -1.0f);
                flyModeNegZToolStripMenuItem.Checked = true;
            }
        }

		/// <summary>
		/// Deleting the folder makes every following loadValue fall back to its default, so
		/// loadPreferences applies the defaults.
		/// </summary>
		private void restoreDefaultPreferences()
		{
			Havok.Tool.UI.ToolUISettings.setFolder("ToolUI");
			Havok.Tool.UI.ToolUISettings.deleteCurrentFolder();
			loadPreferences();
		}

		/// <summary>
		/// Content comes from unmanaged pointers; the light mode is reapplied afterwards because
		/// scene lighting depends on the new content.
		/// </summary>
		public void SetContentsFromMemory(IntPtr root, IntPtr vtableReg, bool copy, bool allowInstances)
		{
			m_plugins.SetContentsFromMemory(root, vtableReg, copy, allowInstances);
			reflectDesiredLightState();
		}

		/// <summary>
		/// Passes the same flag as the Add menu item, then reapplies the light mode for the new
		/// content.
		/// </summary>
		public void SetContentsFromFile(string path)
		{
			m_plugins.SetContentsFromFile(path, true, 0, 0, false);
			reflectDesiredLightState();
		}

		/// <summary>
		/// Only an OK result loads the file; this path passes false where the Add path passes true.
		/// </summary>
		private void openHKXToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.FileName = "";
			openFileDialog.Filter = s_havokFileExtenstions;
			openFileDialog.FilterIndex = 0;
			openFileDialog.Title = "Select a Havok packfile/tagfile to load into source scene";
			openFileDialog.CheckPathExists = true;
			openFileDialog.CheckFileExists = true;

			DialogResult dr = openFileDialog.ShowDialog(this);

			if (dr == DialogResult.OK)
			{
				m_plugins.SetContentsFromFile(openFileDialog.FileName, false, 0, 0, false);
				reflectDesiredLightState();
			}
		}

		/// <summary>
		/// Same dialog setup as Open, but the load passes true as its second argument.
		/// </summary>
		private void addHKXToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.FileName = "";
			openFileDialog.Filter = s_havokFileExtenstions;
			openFileDialog.FilterIndex = 0;
			openFileDialog.Title = "Select a Havok HKX packfile/tagfile to add to source scene";
			openFileDialog.CheckPathExists = true;
			openFileDialog.CheckFileExists = true;

			DialogResult dr = openFileDialog.ShowDialog(this);

			if (dr == DialogResult.OK)
			{
				m_plugins.SetContentsFromFile(openFileDialog.FileName, true, 0, 0, false);
				reflectDesiredLightState();
			}
			reflectDesiredLightState();
		}

		/// <summary>
		/// Saves only when the dialog returns OK and the file name box is not empty; format, layout
		/// and the metadata option come from the form.
		/// </summary>
		private void saveHKXToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Havok.Tool.UI.SaveSceneForm saveSceneFrm = new Havok.Tool.UI.SaveSceneForm();

			if (saveSceneFrm.ShowDialog(this) == DialogResult.OK &&
				saveSceneFrm.filenameTextBox.Text.Length > 0)
			{
				m_plugins.SaveContentsToFile(saveSceneFrm.filenameTextBox.Text, saveSceneFrm.getFormat(), saveSceneFrm.getLayout(), saveSceneFrm.metaDataCheckBox.Checked);
			}
		}

		/// <summary>
		/// Plugins decide which display targets can accept the file and highlight them.
		/// </summary>
		public void ShowDragDropTargetsForFile(string path)
		{
			m_plugins.ShowDragDropTargets(path);
		}

		/// <summary>
		/// Setting TopMost on and then off raises the host form without leaving it on top; the file
		/// then loads at the drop's screen coordinates.
		/// </summary>
		public void DragDropAddFile(string path, int x, int y)
		{
			System.Windows.Forms.Form f = FindForm();
			f.TopMost = true;			  // Bring the window to the front
			f.Focus();
			f.BringToFront();
			f.TopMost = false;
			m_plugins.SetContentsFromFile(path, true, x, y, true);
			reflectDesiredLightState();
		}

		public void EndDragDropTargets()
		{
			m_plugins.EndDragDropTargets();
		}

		/// <summary>
		/// Polls the listener without blocking and handles at most one connection per call. A
		/// SocketException from Pending counts as nothing waiting.
		/// </summary>
		public void CheckForNewAssets()
		{
			bool hasPending = false;
			if (m_tcpUpdateListener != null)
			{
				try
				{
					hasPending = m_tcpUpdateListener.Pending();
				}
				catch (System.Net.Sockets.SocketException)
				{
					hasPending = false;
				}
			}


			// Any failure while reading is caught below and reported to the console.
			if (hasPending)
			{
				try
				{
					// The using disposes the connection once this message has been handled or has
					// failed.
					using (System.Net.Sockets.TcpClient incomingConnection = m_tcpUpdateListener.AcceptTcpClient())
					if (incomingConnection.Connected)
					{
						// message comes in as 4-byte size followed by packfile; a peer that sends
						// nothing stops holding up the UI thread after a second
						incomingConnection.ReceiveTimeout = 1000;
						// BinaryReader reads the size as a little-endian 4-byte integer, followed
						// by that many packfile bytes.
						System.Net.Sockets.NetworkStream incomingStream = incomingConnection.GetStream();
						System.IO.BinaryReader sizeReader = new System.IO.BinaryReader(incomingStream);
						int packfileSize = sizeReader.ReadInt32();

						// A size of zero or less is ignored without a console message.
						if (packfileSize > 0)
						{
							// read packfile as its bytes arrive rather than reserving the announced size up front
							using (System.IO.MemoryStream receivedPackfile = new System.IO.MemoryStream())
							{
								// The buffer is at most 64 KiB. Example: a 150000-byte packfile is
								// read as 65536, 65536 and 18928 bytes when each read fills the
								// chunk.
								byte[] chunk = new byte[Math.Min(packfileSize, 64 * 1024)];
								int readOffset = 0;

								// Stops when all bytes have arrived, the peer disconnects, or a
								// read returns nothing; a read timeout raises an exception, which
								// is caught below.
								while (readOffset < packfileSize && incomingConnection.Connected)
								{
									int bytesRead = sizeReader.Read(chunk, 0, Math.Min(chunk.Length, packfileSize - readOffset));
									if (bytesRead <= 0)
									{
										break;
									}
									receivedPackfile.Write(chunk, 0, bytesRead);
									readOffset += bytesRead;
								}

								// Only a complete packfile reaches the plugins; a short one is
								// reported with the byte counts received.
								if (readOffset >= packfileSize)
								{
									m_plugins.UpdateContentFromPackfile(receivedPackfile.ToArray());
									reflectDesiredLightState();
								}
								else
								{
									m_errorConsole.addMessage(IConsole.MessageType.MSG_ERROR, "Remote Preview update failed: the connection closed after " + readOffset + " of " + packfileSize + " bytes");
								}
							}
						}
					}
				}
				catch (System.Exception ex)
				{
					m_errorConsole.addMessage(IConsole.MessageType.MSG_ERROR, "Remote Preview update failed: " + ex.Message);
				}
			}

		}

		/// <summary>
		/// Static handler; the Tag set in the constructor gives back the control. Each tick polls
		/// for pushed assets, forwards held-pick motion (graphicsMouseMove ignores its event args,
		/// so null is passed) and repaints the render surface.
		/// </summary>
		private static void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			System.Windows.Forms.Timer myTimer = (System.Windows.Forms.Timer)myObject;
			ToolUI theUI = (ToolUI)myTimer.Tag;

			theUI.CheckForNewAssets();
			theUI.graphicsMouseMove(theUI, null);
			theUI.m_graphicsCtrl.Invalidate();
		}

        /// <summary>
        /// Construction order matters: InitializeComponent creates the designer controls, the
        /// graphics control and error console must exist before Populate (which writes to both),
        /// and plugins must be populated before StartPlugins.
        /// </summary>
        public ToolUI(string renderer, IntPtr baseSystem)
		{

			m_splash = new SplashScreen();
			m_splash.start();
			m_splash.setMessageAndProgress("Initializing Control UI..", 0);
			InitializeComponent();

			// Set up strings for console/splash
			m_splash.setMessageAndProgress("Initializing Graphics Context..", 0);
			// The two delegates let the graphics control show and hide the splash.
			m_graphicsCtrl = new GraphicsControl(renderer, baseSystem, new MethodInvoker(delegate() { m_splash.showSplash(); }), new MethodInvoker(delegate() { m_splash.hideSplash(); }));
            m_graphicsCtrl.m_toolUI = this;
            // Created before Populate, which logs the plugin path to it.
            m_errorConsole = new ErrorConsoleForm();
            m_gridForm = new Havok.Tool.UI.GridForm(m_graphicsCtrl);

			m_graphicsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			// The render surface fills the tool-strip container's content panel, below the menu
			// and above the navigation strip.
			m_graphicsCtrl.Size = mainSplitContainer.Panel1.Size;
			mainToolStripContainer.ContentPanel.Controls.Add(m_graphicsCtrl);

			// File drag handlers sit on the whole control, which the designer marks AllowDrop.
			DragEnter += new DragEventHandler(OnMyDragEnter);
			DragDrop  += new DragEventHandler(OnMyFileDragDrop);
			DragLeave += new EventHandler(OnMyFileDragLeave);
			// A double-click selects and may open tweakers; the space key and mouse-up handle a
			// held pick.
			m_graphicsCtrl.MouseDoubleClick += new MouseEventHandler(graphicsMouseSelect);
			m_graphicsCtrl.KeyDown    += new KeyEventHandler(graphicsKeyDown);
			m_graphicsCtrl.KeyUp      += new KeyEventHandler(graphicsKeyUp);
			m_graphicsCtrl.MouseDown += new MouseEventHandler(graphicsMouseDown);
			m_graphicsCtrl.MouseMove += new MouseEventHandler(graphicsMouseMove);
			m_graphicsCtrl.MouseUp   += new MouseEventHandler(graphicsMouseUp);
			m_graphicsCtrl.LostFocus += new EventHandler(OnFocusLost);

			m_splash.setMessageAndProgress("Initializing Plugins..", 0f);
			// Populate reports its progress through the splash.
			Populate(new toolProgressReportDelegate(m_splash.setMessageAndProgress));

			m_splash.setMessageAndProgress("Starting Plugins..", 1 - 0.01f);
			// Plugins and tweakers receive the tab control, menu and console so they can add their
			// own UI.
			m_plugins.StartPlugins(tabControl, this.mainMenu, m_graphicsCtrl, m_errorConsole, navToolStrip);
			m_plugins.StartTweakers(tabControl, this.mainMenu, m_errorConsole);
			m_plugins.SetOwnerOnPlugins(this);

			// NR-4138: Disable shadows if graphics card does not support floating point shadow maps
			bool supportsShadowMaps = (m_graphicsCtrl.m_windowHKG.getShadowMapSupport() > hkgWindow_IF.hkgShadowMapSupportType.FIXED_POINT_SM);
			// Shadows can only be switched on when the card's support is above FIXED_POINT_SM.
			shadowsToolStripMenuItem.Enabled = supportsShadowMaps;

			// Built after Populate because it needs the populated plugin set.
			m_serverForm = new Havok.Tool.UI.ServerForm(m_plugins);

			// A Windows Forms timer ticks on the UI thread, so the tick work never runs at the
			// same time as other handlers here.
			m_stepTimer = new System.Windows.Forms.Timer();
			m_stepTimer.Tick += new EventHandler(TimerEventProcessor);
			m_stepTimer.Interval = 4;
			// Use our tag to hold the UI we want to serve
			m_stepTimer.Tag = this;
			// Starts ticking before the listener exists; CheckForNewAssets skips polling while the
			// listener is null.
			m_stepTimer.Start();

			// Fly mode uses the camera-derived up axis until an explicit choice is made.
			m_flyModeUpVectorExplicit = false;
			// Default port, used when the registry holds none.
			int listenPort = 25010;

			// Establish the listen port for repeaters connecting to us
			bool isx64 = (IntPtr.Size > 4);
			// A 64-bit process (8-byte pointers) uses its own registry subkey.
			string hkroot = isx64 ? "ManagedTools_x64" : "ManagedTools";
			string portkeyname = "HKEY_CURRENT_USER\\Software\\Havok\\" + hkroot;

			// Registry.GetValue gives null when the key is missing, which the ?? replaces with the
			// default. Text that fails to parse leaves listenPort at 0, and that 0 is written
			// back.
			int.TryParse((string)Microsoft.Win32.Registry.GetValue(portkeyname, "ListenPort", ("" + listenPort)) ?? ("" + listenPort), out listenPort);
			// Writing the value back means the key always exists after startup.
			Microsoft.Win32.Registry.SetValue(portkeyname, "ListenPort", ("" + listenPort));
			// Binds on all local interfaces.
			m_tcpUpdateListener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, listenPort);
			try
			{
				m_tcpUpdateListener.Start();
				// The server form is given the live listener only when Start succeeds.
				m_serverForm.m_ownListener = m_tcpUpdateListener;
				m_errorConsole.addMessage(IConsole.MessageType.MSG_SYSTEM, "Listening for Remote Preview connections on port " + listenPort);
			}
			catch (System.Net.Sockets.SocketException)
			{
				// If the port cannot be opened, for example because it is already in use, the
				// listener is dropped and remote updates are off.
				m_tcpUpdateListener = null;
			}

			// Make sure we spin up our 'update' function even if the Host app isn't
			// feeding us the update() messages, so the user
			// can see geometry even when not animating etc.
			System.Windows.Forms.Application.Idle += new EventHandler(this.Application_Idle);
			m_splash.setMessageAndProgress("Loading complete, starting..", 1 - 0.0f);
		}

		/// <summary>
		/// The array is sized to the plugin count; an index whose plugin is null stays null.
		/// </summary>
		public IPlugin[] getAllPlugins()
		{
			int numPlugins = m_plugins.GetNumPlugins();
			IPlugin[] ret = new IPlugin[numPlugins];

			for (int i = 0; i < numPlugins; i++)
			{
				IPlugin plugin = m_plugins.GetPlugin(i);
				if (plugin != null)
				{
					ret[i] = plugin;
				}
			}
			return ret;
		}

		/// <summary>
		/// Repaints only while visible and either playing or with keys held for continuous update.
		/// </summary>
		public void OnIdle()
		{
			if ( this.Visible == true && m_plugins != null )
			{
				if( m_plugins.IsPlaying() || m_graphicsCtrl.m_constantUpdateKeysDown)
				{
					this.Invalidate();
				}
			}
		}

		public void Application_Idle(object sender, System.EventArgs e)
		{
			OnIdle();
		}

		/// <summary>
		/// Leaves the splash open but makes it partly transparent.
		/// </summary>
		public void HideSplashScreen ()
		{
			if (m_splash != null)
				m_splash.Opacity = 0.75;

		}

		/// <summary>
		/// Ends the splash once, warns when no plugin or tweaker assemblies were found, then loads
		/// preferences.
		/// </summary>
		public void CloseSplashScreen()
		{
			if ( m_splash != null )
			{
				ToolUI.SetForegroundWindow(this.Handle);
				m_splash.end(0.0f);
				m_splash = null;

				// Shows the last path searched so the user can see where plugins were expected.
				if ((m_plugins.m_assembliesWithPlugins.Count < 1) && (m_plugins.m_assembliesWithTweakers.Count < 1))
				{
					string msg = "No Tool Plugins found in \r\n" + "[ " + m_plugins.m_lastPlugPath + " ]\r\nCheck your HKCU\\Software\\Havok\\ManagedTools\\ToolsDir path";

					MessageBox.Show(msg, "Tool Plugins", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// Runs on every call, even when the splash was already closed.
			loadPreferences();
		}

		/// <summary>
		/// Accepts only file drops; each path that exists on disk is offered to the plugins so
		/// matching targets get highlighted.
		/// </summary>
		private void OnMyDragEnter(object sender, System.Windows.Forms.DragEventArgs e) 
		{
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop, false))
			{
				e.Effect = System.Windows.Forms.DragDropEffects.All;

				foreach (string fileLoc in (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop))
				{
					if (System.IO.File.Exists(fileLoc) == true)
					{
						// Bounce file name off filter plugins to find out which
						// of the display targets can receive, and target highlight them
						this.ShowDragDropTargetsForFile(fileLoc);
					}
				}
		   }
		}

		/// <summary>
		/// Adds each existing dropped file in turn, then clears the highlights.
		/// </summary>
		private void OnMyFileDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			foreach (string fileLoc in (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop))
			{
				if (System.IO.File.Exists(fileLoc) == true)
				{
					this.DragDropAddFile(fileLoc, e.X, e.Y);
				}
			}
			this.EndDragDropTargets();
		}

		private void OnMyFileDragLeave(object sender, EventArgs e)
		{
			this.EndDragDropTargets();
		}

		/// <summary>
		/// Leaving first-person mode goes through the fly-mode handler, which also deletes the
		/// first-person viewer.
		/// </summary>
		private void OnFocusLost(object sender, System.EventArgs e)
		{
			if(toolStripFirstPersonButton.Checked)
			{
				toolStripFlyModeButton_Click(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Picks the object under the mouse. The first display plugin that is also a data source
		/// and yields both an instance and a class hands it to every tweaker, and the method
		/// returns; display plugins seen before that get objectPicked.
		/// </summary>
		void performSelectAndTweak()
		{
			if (m_currentPickedObject != null)
			{
				// The previous pick's wrapper is released before pick overwrites the reference.
				m_currentPickedObject.m_object.Dispose();
			}
			m_currentPickedObject = m_graphicsCtrl.pick(ref m_currentPickedObjectDepth);
			if (m_currentPickedObject != null)
			{
				// The old last-picked wrapper is disposed only when it is not the new one, since
				// the two references can share a wrapper.
				if (m_lastPickedObject != null && m_lastPickedObject != m_currentPickedObject.m_object)
				{
					m_lastPickedObject.Dispose();
				}
				m_lastPickedObject = m_currentPickedObject.m_object;

				// Send object to plugins.
				for (int i = 0; i < m_plugins.GetNumPlugins(); i++)
				{
					// Only plugins implementing IPluginDisplay take part in picking.
					IPluginDisplay plugin = m_plugins.GetPlugin(i) as IPluginDisplay;
					if ( plugin != null )
					{
						IDataSource dataSource = plugin as IDataSource;
						if (dataSource != null)
						{
							// let's examine the picked object for access to reflected data
							HavokReflectedObject ro = new HavokReflectedObject();
							dataSource.getDataAndClassForObject(m_currentPickedObject, ref ro);
							// Both pointers must be non-zero before tweakers are given the data.
							if (ro.instance.ToInt64() != 0 && ro.klass.ToInt64() != 0)
							{
								for (int j = 0; j < m_plugins.GetNumTweakers(); j++)
								{
									IDataEditor tweaker = m_plugins.GetTweaker(j);
									if (tweaker != null)
									{
										tweaker.editData(ro, m_currentPickedObject.m_object.getName());
									}
								}

								// we've managed to edit, no need to continue
								return;
							}
						}

						// Projects the mouse at the picked depth so the plugin gets a world
						// position on the object's plane.
						hkgVector3CLR pos = m_graphicsCtrl.getMouseInWorld(m_currentPickedObjectDepth);
						plugin.objectPicked(m_currentPickedObject, pos);
					}
				}
			}
		}

		/// <summary>
		/// Space-key pick: no tweaking; every display plugin receives objectPicked.
		/// </summary>
		void performPick()
		{
			if (m_currentPickedObject != null)
			{
				m_currentPickedObject.m_object.Dispose();
			}
			m_currentPickedObject = m_graphicsCtrl.pick(ref m_currentPickedObjectDepth);
			if (m_currentPickedObject != null)
			{
				if (m_lastPickedObject != null)
				{
					m_lastPickedObject.Dispose();
				}
				m_lastPickedObject = m_currentPickedObject.m_object;
				// Send object to plugins.
				for (int i = 0; i < m_plugins.GetNumPlugins(); i++)
				{
					IPluginDisplay plugin = m_plugins.GetPlugin(i) as IPluginDisplay;
					if ( plugin != null )
					{
						hkgVector3CLR pos = m_graphicsCtrl.getMouseInWorld(m_currentPickedObjectDepth);
						plugin.objectPicked(m_currentPickedObject, pos);
					}
				}
			}
		}

		/// <summary>
		/// Acting only when nothing is held stops key repeat from issuing a new pick on every
		/// repeated KeyDown.
		/// </summary>
		void graphicsKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space && m_currentPickedObject == null)
			{
				performPick();
				// Clears the continuous-update flag after a pick starts.
				m_graphicsCtrl.m_constantUpdateKeysDown = false;
			}
		}

		/// <summary>
		/// Releasing space notifies every display plugin, then clears the pick and resets the depth
		/// to -1.
		/// </summary>
		void graphicsKeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space && m_currentPickedObject != null)
			{
				for (int i = 0; i < m_plugins.GetNumPlugins(); i++)
				{
					IPluginDisplay plugin = m_plugins.GetPlugin(i) as IPluginDisplay;
					if ( plugin != null )
					{
						plugin.objectReleased();
					}
				}
				m_currentPickedObject = null;
				m_currentPickedObjectDepth = -1;
			}
		}

		void graphicsMouseSelect(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			performSelectAndTweak();
		}

		/// <summary>
		/// A right press records its location and, when a grandparent window exists, notifies it
		/// with the press position.
		/// </summary>
		void graphicsMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			IntPtr hWnd = GetParent(GetParent(this.Handle));
			if (e.Button ==  MouseButtons.Right)
			{
				m_rightMouseDownLoc = e.Location;

				if (hWnd != IntPtr.Zero && e.Button == MouseButtons.Right)
				{
					// The header carries this control's handle, the press code and the client
					// coordinates.
					NMHDR_WITH_POS nmhdr;
					nmhdr.code = ToolUI.WM_RBUTTONDOWN;
					nmhdr.idFrom = System.IntPtr.Zero;
					nmhdr.hwndFrom = this.Handle;
					nmhdr.x = e.X;
					nmhdr.y = e.Y;

					//nNotify  is the WM_NOTIFY message code.
					IntPtr hWND_Notify = new System.IntPtr(ToolUI.WM_NOTIFY);
					// The structure is copied into unmanaged memory because lParam must be a
					// pointer the receiver can read.
					IntPtr nHead = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(nmhdr));
					System.Runtime.InteropServices.Marshal.StructureToPtr(nmhdr, nHead, false);

					// wParam carries the WM_NOTIFY value itself.
					SendMessage(hWnd, WM_NOTIFY, hWND_Notify, nHead);
					// Freed right after the blocking send returns.
					System.Runtime.InteropServices.Marshal.FreeHGlobal(nHead);
				}
			}
		}

		/// <summary>
		/// Does nothing in first-person mode. Otherwise the viewport under the cursor becomes
		/// current and the menus reflect it; the menu still opens if no viewport contains the
		/// point.
		/// </summary>
		public void showViewMenu(System.Drawing.Point loc)
		{
			if (!firstPersonModeToolStripMenuItem.Checked)
			{
				for (int i = 0; i < m_graphicsCtrl.m_windowHKG.getNumViewports(); i++)
				{
					using (hkgViewportCLR v = m_graphicsCtrl.m_windowHKG.getViewport(i))
					{
						// Y is flipped to window coordinates. Example: with a height of 500, a
						// click at y=100 is tested as 400.
						if (v.containsWindowCoord(loc.X, (int)(m_graphicsCtrl.m_windowHKG.getHeight() - loc.Y)))
						{
							m_graphicsCtrl.m_windowHKG.setCurrentViewport(i);
							reflectViewportSettings();
							break;
						}
					}
				}
				viewRenderMenuStrip.Show(this, loc);
			}
		}

		/// <summary>
		/// While a pick is held, each display plugin receives the mouse projected at the pick
		/// depth; the timer also calls this every tick.
		/// </summary>
		void graphicsMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_currentPickedObject != null)
			{
				for (int i = 0; i < m_plugins.GetNumPlugins(); i++)
				{ 
					IPluginDisplay plugin = m_plugins.GetPlugin(i) as IPluginDisplay;
					if ( plugin != null )
					{
						hkgVector3CLR pos = m_graphicsCtrl.getMouseInWorld(m_currentPickedObjectDepth);
						plugin.objectMoved(pos);
					}
				}
			}
		}

		/// <summary>
		/// Right release: the grandparent is notified if it exists; otherwise the context menu
		/// opens, but only when the mouse ends where it was pressed. Any button then releases a
		/// held pick.
		/// </summary>
		void graphicsMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			IntPtr hWnd = GetParent(GetParent(this.Handle));
			if (e.Button ==  MouseButtons.Right)
			{
				if (hWnd != IntPtr.Zero)
				{
					NMHDR_WITH_POS nmhdr;
					nmhdr.code = ToolUI.WM_RBUTTONUP;
					nmhdr.idFrom = System.IntPtr.Zero;
					nmhdr.hwndFrom = this.Handle;
					nmhdr.x = e.X;
					nmhdr.y = e.Y;

					//nNotify  is the WM_NOTIFY message code.
					IntPtr hWND_Notify = new System.IntPtr(ToolUI.WM_NOTIFY);
					IntPtr nHead = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(nmhdr));
					System.Runtime.InteropServices.Marshal.StructureToPtr(nmhdr, nHead, false);

					SendMessage(hWnd, WM_NOTIFY, hWND_Notify, nHead);
					System.Runtime.InteropServices.Marshal.FreeHGlobal(nHead);
				}
				else if (e.Location == m_rightMouseDownLoc)
				{
					// Reached only without a grandparent window.
					showViewMenu(new System.Drawing.Point(e.X, e.Y));
				}
			}

			// Ends a held pick the same way the space key-up does.
			if (m_currentPickedObject != null)
			{
				//Send object to plugins.
				for (int i = 0; i < m_plugins.GetNumPlugins(); i++)
				{
					IPluginDisplay plugin = m_plugins.GetPlugin(i) as IPluginDisplay;
					if ( plugin != null )
					{
						plugin.objectReleased();
					}
				}
				m_currentPickedObject = null;
				m_currentPickedObjectDepth = -1;
			}
		}

		/// <summary>
		/// Performs the same save and cleanup as Dispose(true).
		/// </summary>
		~ToolUI()
		{
			savePreferences();
			Cleanup();
		}

		/// <summary>
		/// Finds the plugin folder and loads everything from it. Order for the current bitness:
		/// environment variable plus "\tools", the ToolsDir value under HKCU, the same under HKLM,
		/// then FilterPath plus "\tools". A candidate whose directory does not exist is discarded;
		/// a 64-bit process retries with the 32-bit names before falling back to ".\tools".
		/// </summary>
		public void Populate(toolProgressReportDelegate progress)
		{
			m_plugins = new Plugins();
			// Handed on at once: the version warning's box can let the viewport paint while loading.
			m_graphicsCtrl.m_plugins = m_plugins;
			// An 8-byte pointer size means a 64-bit process.
			bool useX64 = (IntPtr.Size == 8);
			string hkey_source = "none";
			// Runs at most twice: once with the x64 names and once with the 32-bit names.
			while (true)
			{
				string hkroot;
				string hkfilterroot;
				String plugsDir;
				if (useX64)
				{
					hkroot = "ManagedTools_x64";
					hkfilterroot = "HKEY_CURRENT_USER\\Software\\Havok\\hkFilters_x64";

					plugsDir = System.Environment.GetEnvironmentVariable("HAVOK_TOOLS_ROOT_X64");
					if ((plugsDir != null) && (plugsDir.Length > 0))
					{
						hkey_source = "envvar HAVOK_TOOLS_ROOT_X64";
						plugsDir += "\\tools";
					}
				}
				else
				{
					hkroot = "ManagedTools";
					hkfilterroot = "HKEY_CURRENT_USER\\Software\\Havok\\hkFilters";

					plugsDir = System.Environment.GetEnvironmentVariable("HAVOK_TOOLS_ROOT");
					if ((plugsDir != null) && (plugsDir.Length > 0))
					{
						hkey_source = "envvar HAVOK_TOOLS_ROOT";
						plugsDir += "\\tools";
					}
				}

				// An environment path whose directory is missing is dropped so the registry gets
				// consulted.
				if ((plugsDir != null) && (plugsDir.Length > 0) &&
				   (System.IO.Directory.Exists(plugsDir) == false))
				{
					plugsDir = null;
				}

				string hkroot_key = "HKEY_CURRENT_USER\\Software\\Havok\\" + hkroot;
				string hklocalroot_key = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Havok\\" + hkroot;

				if ((plugsDir == null) || (plugsDir.Length < 1))
				{
					// Try HCU root key
					hkey_source = hkroot_key + "\\ToolsDir";
					// Registry.GetValue returns null for a missing key and "" for a missing value;
					// both count as not found.
					plugsDir = (String)Microsoft.Win32.Registry.GetValue(hkroot_key, "ToolsDir", "");
					if ((plugsDir != null) && (plugsDir.Length > 0) && (System.IO.Directory.Exists(plugsDir) == false))
					{
						plugsDir = null;
					}

					if ((plugsDir == null) || (plugsDir.Length < 1))
					{
						// Try HKLM root key
						hkey_source = hklocalroot_key + "\\ToolsDir";
						plugsDir = (String)Microsoft.Win32.Registry.GetValue(hklocalroot_key, "ToolsDir", "");
						if ((plugsDir != null) && (plugsDir.Length > 0) && (System.IO.Directory.Exists(plugsDir) == false))
						{
							plugsDir = null;
						}
					}

					if ((plugsDir == null) || (plugsDir.Length < 1))
					{
						// Try the older hkfilters key
						plugsDir = (String)Microsoft.Win32.Registry.GetValue(hkfilterroot, "FilterPath", "");
						// hkey_source follows each attempt so the console message names where the
						// path came from.
						hkey_source = hkfilterroot + "\\FilterPath";

						if ((plugsDir != null) && (plugsDir.Length > 0))
						{
							// FilterPath points one level up, so "\tools" is appended before the
							// existence check.
							plugsDir = plugsDir + "\\tools";
							if (System.IO.Directory.Exists(plugsDir) == false)
							{
								plugsDir = null;
							}
						}
					}
				}


				// The first usable path wins; plugins load from it and the method returns.
				if ((plugsDir != null) && (plugsDir.Length > 0))
				{
					System.Console.WriteLine("Havok.Tool.ToolUI: Using user Plugin path: [{0:S}]", plugsDir);
					m_errorConsole.addMessage(IConsole.MessageType.MSG_SYSTEM, "Loading plugins from : " + plugsDir + " (from: " + hkey_source + ")");
					m_plugins.PopulateAll(plugsDir, progress);
					return;
				}
				else
				{
					// On a 64-bit process the loop repeats with the 32-bit names; otherwise it
					// gives up.
					if (useX64 == true)
					{
						System.Console.WriteLine("Havok.Tool.ToolUI: x64 build but no x64 plugin paths found, trying non x64 specific paths..");
						useX64 = false;
					}
					else
					{
						break;
					}
				}
			}
			// The last fallback is relative to the current working directory.
			System.Console.WriteLine("Havok.Tool.ToolUI: Using Current Working Dir (./tools) as no plugin paths found");
			m_errorConsole.addMessage(IConsole.MessageType.MSG_SYSTEM, "Loading plugins from './tools' as no env var or reg key found.");
			m_plugins.PopulateAll(".\\tools", progress);

		}

		/// <summary>
		/// Releases native and network resources, nulling each field after release so a repeat call
		/// from the finalizer skips those fields.
		/// </summary>
		public void Cleanup()
		{
			// Cached viewports are owned here, not by the window, so they are disposed first.
			clearCachedViewports();
			if (m_plugins != null)
			{
				m_plugins.Cleanup();
				m_plugins = null;
			}

			// A held pick shares its wrapper with m_lastPickedObject, so only one of the two is
			// disposed and both are nulled.
			if (m_currentPickedObject != null)
			{
				m_currentPickedObject.m_object.Dispose();
				m_currentPickedObject = null;
				m_lastPickedObject = null;
			}
			else if (m_lastPickedObject != null)
			{
				m_lastPickedObject.Dispose();
				m_lastPickedObject = null;
			}

			if (m_currentSelectedObject != null)
			{
				m_currentSelectedObject.Dispose();
				m_currentSelectedObject = null;
			}

			// The graphics cleanup and hkgSystemCLR.quit run only while a display world exists.
			if (m_graphicsCtrl.m_displayWorldHKG != null)
			{
				m_graphicsCtrl.Cleanup();
				hkgSystemCLR.quit();
			}

			if (m_serverForm != null)
			{
				m_serverForm.Dispose();
				m_serverForm = null;
			}

			// Stopping the listener frees the port.
			if (m_tcpUpdateListener != null)
			{
				m_tcpUpdateListener.Stop();
				m_tcpUpdateListener = null;
			}
		}

		/// <summary>
		/// Returns the first display plugin's selection, or else the held pick, or else the last
		/// pick, but only if the object is still in the display world; otherwise it drops the pick
		/// references and returns null.
		/// </summary>
		public hkgDisplayObjectCLR getSelectedObject()
		{
            hkgDisplayObjectCLR obj = null;
            // A plugin's selection becomes m_currentSelectedObject, and the previous one is
            // disposed.
            for (int i = 0; i < m_plugins.GetNumPlugins(); i++)
            {
                IPluginDisplay plugin = m_plugins.GetPlugin(i) as IPluginDisplay;
                if (plugin != null)
                {
                    obj = plugin.getSelectedDisplayObject();
                    if (obj != null)
                    {
                        if (m_currentSelectedObject != null)
                        {
                            m_currentSelectedObject.Dispose();
                        }
                        m_currentSelectedObject = obj;
                        break;
                    }
                }
            }

            // With no plugin selection, a held pick is used next.
            if ((obj == null) && (m_currentPickedObject != null) && (m_currentPickedObject.m_object != null))
			{
                obj = m_currentPickedObject.m_object;
            }

            if (obj == null)
            {
                // defer to the last picked
                obj = m_lastPickedObject;
            }

            // Before returning, the candidate is looked up in the display world.
            if (obj != null)
            {
                // Verify that object hasn't gone away - ie. plugin has changed its root
                // objects but not released selected / last picked objects
                int index = m_graphicsCtrl.m_displayWorldHKG.findDisplayObject(obj);
                // A negative index means the object is no longer displayed, so the stored pick
                // wrappers are released to avoid returning a removed object.
                if (index < 0)
                {
                    if ((m_currentPickedObject != null) && (m_currentPickedObject.m_object != null))
                    {
                        m_currentPickedObject.m_object.Dispose();
                        m_currentPickedObject = null;
                        m_lastPickedObject = null;
                    }
                    else if (m_lastPickedObject != null)
                    {
                        m_lastPickedObject.Dispose();
                        m_lastPickedObject = null;
                    }
                }
                else
                {
                    return obj;
                }
            }
            // Nothing
            return null;
		}
    }
}
