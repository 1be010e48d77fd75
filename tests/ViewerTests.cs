/*
 * Drives the viewer's navigation, camera, picking, selection, lighting and viewport commands
 * through menu clicks and reflected input handlers, then checks the camera, viewports, display
 * world and plugin state. TwoBoxes builds a shared scene of two 2-unit boxes centred at x -9 and x
 * 9 and runs View All so both are on screen. OnScreen maps a world point to the control pixel that
 * the mouse events need. Key and Mouse call the protected Control handlers directly, so no focus
 * or real input is needed, and the order of calls stands in for what Windows Forms would deliver.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Havok.Graphics;
using Xunit;
using Options = Havok.Tool.GraphicsControl.ViewportOptions;

namespace Havok.Tool.Tests
{
	public class ViewerTests
	{
		/// <summary>
		/// Reads a public field of the first plugin by name, which is where that plugin keeps its
		/// first-person controller.
		/// </summary>
		static object PluginField(Viewer viewer, string field)
		{
			IPlugin plugin = viewer.UI.getAllPlugins()[0];
			return plugin.GetType().GetField(field).GetValue(plugin);
		}

		/// <summary>
		/// The index follows the order the boxes were loaded in: 0 is left and 1 is right in
		/// TwoBoxes.
		/// </summary>
		static hkgVector3CLR BoxMin(Viewer viewer, int index)
		{
			hkgVector3CLR min = new hkgVector3CLR(), max = new hkgVector3CLR();
			viewer.Graphics.m_displayWorldHKG.getDisplayObject(index).getAABB(ref min, ref max);
			return min;
		}

		static Viewer TwoBoxes()
		{
			Viewer viewer = new Viewer();
			viewer.UI.SetContentsFromFile(Viewer.Scene("left -10 0 0 -8 2 2", "right 8 0 0 10 2 2"));
			viewer.Click("viewAllToolStripMenuItem");
			return viewer;
		}

		static void Key(Viewer viewer, string handler, Keys key)
		{
			// The KeyEventArgs carries only the key, with no modifier bits.
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewer.Graphics, new object[] { new KeyEventArgs(key) });
		}

		/// A double-click as Windows Forms delivers it: the press moves the pointer there first.
		static void DoubleClick(Viewer viewer, Point at)
		{
			viewer.Mouse("OnMouseDown", MouseButtons.Left, at.X, at.Y);
			viewer.Mouse("OnMouseDoubleClick", MouseButtons.Left, at.X, at.Y, 2);
			viewer.Mouse("OnMouseUp", MouseButtons.Left, at.X, at.Y);
		}

		[Fact]
		public void NavigationModesSetTheViewportAndFirstPersonAsksThePluginForAController()
		{
			using (Viewer viewer = new Viewer())
			{
				hkgViewportCLR viewport = viewer.Window.getCurrentViewport();
				viewer.Click("mayaTrackballModeToolStripMenuItem");
				Assert.Equal(hkgViewportCLR.MouseConvention.MAYA_TRACKBALL_MODE, viewport.getMouseConvention());
				viewer.Click("maxTrackballModeToolStripMenuItem");
				Assert.Equal(hkgViewportCLR.MouseConvention.MAX_TRACKBALL_MODE, viewport.getMouseConvention());

				// The +Z fly variant is chosen before fly mode itself, so fly mode starts with Z
				// as both the world up and the camera up.
				viewer.Click("flyModePosZToolStripMenuItem");
				viewer.Click("flyModeToolStripMenuItem");
				Assert.Equal(hkgViewportCLR.CameraNavigationMode.FLY_MODE, viewport.getNavigationMode());
				Assert.Equal(1f, viewport.getWorldUp().Z);
				Assert.Equal(1f, viewer.Camera.getUp().Z);

				// The first-person button makes the plugin create a controller whose up follows
				// the Z-up setting. Switching back to a trackball mode must clear it to null.
				viewer.Click("toolStripFirstPersonButton");
				object controller = PluginField(viewer, "m_firstPerson");
				Assert.NotNull(controller);
				Assert.Equal(1f, ((hkgVector3CLR)controller.GetType().GetField("m_up").GetValue(controller)).Z);
				viewer.Click("maxTrackballModeToolStripMenuItem");
				Assert.Null(PluginField(viewer, "m_firstPerson"));

				viewer.Click("leftHandedSystemToolStripMenuItem");
				Assert.Equal(hkgCameraCLR.HandednessMode.LEFT_HANDED_MODE, viewer.Camera.getHandednessMode());
			}
		}

		[Fact]
		public void OrthographicViewsLookAlongTheirAxisAndPerspectiveComesBack()
		{
			using (Viewer viewer = new Viewer())
			{
				// Each orthographic view looks along one axis, compared to 3 decimals: top along
				// -Y, left along +X, front along -Z.
				viewer.Click("camTopToolStripMenuItem");
				hkgCameraCLR camera = viewer.Camera;
				Assert.Equal(hkgCameraCLR.ProjectionMode.ORTHOGRAPHIC_PROJECTION, camera.getProjectionMode());
				Assert.Equal(-1f, camera.getDir().Y, 3);
				Assert.Equal(Options.CameraType.OrthoTop, viewer.Graphics.getCurrentViewportOptions().m_cameraType);

				viewer.Click("camLeftToolStripMenuItem");
				Assert.Equal(1f, camera.getDir().X, 3);
				viewer.Click("camFrontToolStripMenuItem");
				Assert.Equal(-1f, camera.getDir().Z, 3);

				// Perspective is set through setCameraMode, not a menu item, and the projection
				// must switch back on the same camera object.
				viewer.UI.setCameraMode(Options.CameraType.Perspective);
				Assert.Equal(hkgCameraCLR.ProjectionMode.PERSPECTIVE_PROJECTION, camera.getProjectionMode());
			}
		}

		[Fact]
		public void DoubleClickSelectsTheBoxUnderThePointerAndTheTweakerShowsIt()
		{
			using (Viewer viewer = TwoBoxes())
			{
				// 9, 1, 1 is the centre of the right box, which spans 8 to 10 in x and 0 to 2 in y
				// and z.
				Point centre = viewer.OnScreen(9, 1, 1);
				DoubleClick(viewer, centre);
				Assert.Equal("right", viewer.UI.getSelectedObject().getName());
				// The tweaker's private text box must start with the selected name and show its
				// min with whole numbers printed without decimals.
				TextBox tweaker = (TextBox)viewer.Plugins.GetTweaker(0).GetType().GetField("m_text").GetValue(viewer.Plugins.GetTweaker(0));
				Assert.StartsWith("right", tweaker.Text);
				Assert.Contains("min: 8 0 0", tweaker.Text);
			}
		}

		[Fact]
		public void SpacePickDragAndReleaseMoveTheBoxUnderThePointer()
		{
			using (Viewer viewer = TwoBoxes())
			{
				Point centre = viewer.OnScreen(9, 1, 1);
				viewer.Mouse("OnMouseMove", MouseButtons.None, centre.X, centre.Y);
				// Space with the pointer over a box grabs it, so the 20-pixel move left must pull
				// its min X below 8.
				Key(viewer, "OnKeyDown", Keys.Space);
				viewer.Mouse("OnMouseMove", MouseButtons.None, centre.X - 20, centre.Y);
				float moved = BoxMin(viewer, 1).X;
				Assert.True(moved < 8f, "the box did not follow the mouse: " + moved);
				// After Space is released, a further 20-pixel move must leave the box where it
				// was, and the left box must stay at -10 throughout.
				Key(viewer, "OnKeyUp", Keys.Space);
				viewer.Mouse("OnMouseMove", MouseButtons.None, centre.X - 40, centre.Y);
				Assert.Equal(moved, BoxMin(viewer, 1).X);
				Assert.Equal(-10f, BoxMin(viewer, 0).X);
			}
		}

		[Fact]
		public void ZoomFocusAndFollowAimAtTheSelectedBox()
		{
			using (Viewer viewer = TwoBoxes())
			{
				Point centre = viewer.OnScreen(-9, 1, 1);
				DoubleClick(viewer, centre);
				Rectangle area = viewer.Graphics.ClientRectangle;

				// Zoom Selected aims at the left box's centre, x -9, and frames only that box, so
				// the right box's far corner falls outside the control.
				viewer.Click("zoomSelectedToolStripMenuItem");
				Assert.Equal(-9f, viewer.Camera.getTo().X, 3);
				Assert.True(area.Contains(viewer.OnScreen(-10, 0, 0)) && area.Contains(viewer.OnScreen(-8, 2, 2)));
				Assert.False(area.Contains(viewer.OnScreen(10, 2, 2)));

				// The target is moved away first so that Focus Selected has to bring it back to
				// -9.
				viewer.Camera.setTo(hkgVector3CLR.make(0, 1, 1));
				viewer.Click("focusSelectedToolStripMenuItem");
				Assert.Equal(-9f, viewer.Camera.getTo().X, 3);

				viewer.Camera.setTo(hkgVector3CLR.make(1, 1, 1));
				viewer.Click("followCamToolStripMenuItem");
				viewer.Graphics.Refresh();
				// One refresh of follow mode moves the target a tenth of the way: from x 1 toward
				// -9 gives 1 + 0.1 × (-10) = 0.
				Assert.Equal(1f + 0.1f * (-9f - 1f), viewer.Camera.getTo().X, 3);
			}
		}

		[Fact]
		public void FitExtrapolatesEvenlySpacedPositionsToTheNextOne()
		{
			using (Viewer viewer = new Viewer())
			{
				// Three points one step (1, 2, -1) apart; the next one is expected at (3, 6, -3),
				// rounded to 3 places.
				ArrayList positions = new ArrayList { hkgVector3CLR.make(0, 0, 0), hkgVector3CLR.make(1, 2, -1), hkgVector3CLR.make(2, 4, -2) };
				hkgVector3CLR next = new hkgVector3CLR();
				viewer.Graphics.fit(positions, ref next);
				Assert.Equal(new[] { 3f, 6f, -3f }, new[] { (float)Math.Round(next.X, 3), (float)Math.Round(next.Y, 3), (float)Math.Round(next.Z, 3) });
			}
		}

		[Fact]
		public void RightClickOnAViewportSendsTheViewMenusChangesToThatViewportOnly()
		{
			using (Viewer viewer = new Viewer())
			{
				viewer.Click("fourViewportsToolStripMenuItem");
				Assert.Equal(4, viewer.Window.getNumViewports());

				Size size = viewer.Graphics.ClientSize;
				// Three quarters across and a quarter down is the top-right quarter, which is
				// expected to be viewport index 2.
				Point topRight = new Point(size.Width * 3 / 4, size.Height / 4);
				// A right press and release over that viewport opens the view menu and makes it
				// the current viewport.
				viewer.Mouse("OnMouseDown", MouseButtons.Right, topRight.X, topRight.Y);
				viewer.Mouse("OnMouseUp", MouseButtons.Right, topRight.X, topRight.Y);
				Assert.True(viewer.Get<ContextMenuStrip>("viewRenderMenuStrip").Visible);
				Assert.Equal(2, viewer.Window.getCurrentViewportIndex());

				// Wireframe, the CW culling item and shadows must change viewport 2 only, and the
				// culling item must select front-face culling.
				viewer.Click("wireframeToolStripMenuItem");
				viewer.Click("cWToolStripMenuItem");
				viewer.Click("shadowsToolStripMenuItem");
				for (int i = 0; i < 4; i++)
				{
					hkgViewportCLR viewport = viewer.Window.getViewport(i);
					bool wire = (viewport.getDesiredState() & hkgDisplayContextCLR.EnabledState.RENDER_ENGINE_WIREFRAME) != 0;
					bool cull = (viewport.getDesiredState() & hkgDisplayContextCLR.EnabledState.CULL_FACE) != 0;
					Assert.Equal(i == 2, wire);
					Assert.Equal(i == 2, cull);
					Assert.Equal(i == 2, viewer.Graphics.m_viewportOptions[i].m_shadowsEnabled);
				}
				Assert.Equal(hkgDisplayContextCLR.CullFaceMode.FRONT, viewer.Window.getViewport(2).getDesiredCullFaceMode());
				// The menu is hidden so it does not stay open into the next steps.
				viewer.Get<ContextMenuStrip>("viewRenderMenuStrip").Hide();

				viewer.UI.setNumViewports(2);
				Assert.Equal(2, viewer.Window.getNumViewports());
			}
		}

		[Fact]
		public void LightModesSwitchBetweenSceneLightsAndTheDefaultLight()
		{
			using (Viewer viewer = new Viewer())
			{
				hkgLightManagerCLR lights = viewer.Graphics.m_displayWorldHKG.getLightManager();
				// The floor line is a box, and the second line is a light named sun pointing down
				// the Y axis.
				viewer.UI.SetContentsFromFile(Viewer.Scene("floor -5 -0.5 -5 5 0 5", "light sun 0 -1 0"));
				// Using scene lights turns off the default light, leaving the sun with direction Y
				// -1 as the only active light. Saving must then write the light line back.
				viewer.Click("useSceneLightsToolStripMenuItem");
				Assert.True(lights.getUseSceneLights());
				Assert.True(viewer.Get<ToolStripMenuItem>("useSceneLightsToolStripMenuItem").Checked);
				Assert.False(viewer.Graphics.m_defaultLight.getDesiredEnabledState());
				Assert.Equal(1, lights.getActiveSetSize());
				Assert.Equal(-1f, lights.getActiveSetLight(0).getDirection().Y);
				string saved = Path.GetTempFileName();
				viewer.Plugins.SaveContentsToFile(saved, IPlugin.ExportFormat.TAGFILE, IPlugin.PlatformLayout.X64, false);
				Assert.Contains("light sun 0 -1 0", File.ReadAllText(saved));

				// Tracking the camera swaps the active set to the default light alone.
				viewer.Click("singleLightTrackCameraToolStripMenuItem");
				Assert.True(viewer.Graphics.m_defaultLightTrackCamera);
				Assert.Equal(1, lights.getActiveSetSize());
				Assert.Same(viewer.Graphics.m_defaultLight, lights.getActiveSetLight(0));
				viewer.Click("singleLightToolStripMenuItem");
				Assert.False(viewer.Graphics.m_defaultLightTrackCamera);

				// Open replaces the scene and its light: with no scene lights the single light stays.
				viewer.Plugins.SetContentsFromFile(Viewer.Scene("crate 0 0 0 1 1 1"), false, 0, 0, false);
				viewer.Click("useSceneLightsToolStripMenuItem");
				Assert.False(lights.getUseSceneLights());
				Assert.Equal(1, lights.getNumLights());
			}
		}

		[Fact]
		public void SetContentsFromMemoryReplacesTheScene()
		{
			using (Viewer viewer = TwoBoxes())
			{
				// The text is an ANSI copy in unmanaged memory that is freed right after the call,
				// so the call must finish reading it before returning. Loading it replaces both
				// boxes with the single one.
				IntPtr text = Marshal.StringToHGlobalAnsi("only 0 0 0 1 1 1\n");
				viewer.UI.SetContentsFromMemory(text, IntPtr.Zero, true, false);
				Marshal.FreeHGlobal(text);
				Assert.Equal(1, viewer.Graphics.m_displayWorldHKG.getNumDisplayObjects());
				Assert.Equal("only", viewer.Graphics.m_displayWorldHKG.getDisplayObject(0).getName());
			}
		}
	}
}
