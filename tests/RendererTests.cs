/*
 * Checks View All together with picking. With the camera at z 100 looking away from the boxes,
 * View All must turn it so that every corner of both boxes projects inside the control. A mouse
 * move to the right box's centre followed by pick must then return that box with a depth between 0
 * and 1.
 */
using System.Drawing;
using System.Windows.Forms;
using Havok.Graphics;
using Xunit;

namespace Havok.Tool.Tests
{
	public class RendererTests
	{
		[Fact]
		public void ViewAllPutsBothBoxesInViewAndPickAtACentreReturnsThatBox()
		{
			using (Viewer viewer = new Viewer())
			{
				viewer.UI.SetContentsFromFile(Viewer.Scene("left -10 0 0 -8 2 2", "right 8 0 0 10 2 2"));
				viewer.Camera.setFrom(hkgVector3CLR.make(0, 0, 100));
				viewer.Camera.setTo(hkgVector3CLR.make(0, 0, 200));
				viewer.Click("viewAllToolStripMenuItem");

				Rectangle area = viewer.Graphics.ClientRectangle;
				foreach (float x in new float[] { -10, -8, 8, 10 })
					foreach (float yz in new float[] { 0, 2 })
						Assert.True(area.Contains(viewer.OnScreen(x, yz, yz)), "corner " + x + " " + yz + " out of view");

				Point centre = viewer.OnScreen(9, 1, 1);
				viewer.Mouse("OnMouseMove", MouseButtons.None, centre.X, centre.Y);
				float depth = 0;
				PickInfo info = viewer.Graphics.pick(ref depth);
				Assert.Equal("right", info.m_object.getName());
				Assert.InRange(depth, 0f, 1f);
			}
		}
	}
}
