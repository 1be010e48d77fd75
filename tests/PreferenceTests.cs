/*
 * Checks that view preferences survive a restart. The first viewer changes them by menu clicks and
 * saves them when Dispose closes its form. The second viewer, created with keepPreferences, must
 * start with them, and Restore Defaults must then reset them.
 */
using System.Windows.Forms;
using Havok.Graphics;
using Xunit;

namespace Havok.Tool.Tests
{
	public class PreferenceTests
	{
		static bool Wireframe(Viewer viewer, int viewport)
		{
			return (viewer.Window.getViewport(viewport).getDesiredState() & hkgDisplayContextCLR.EnabledState.RENDER_ENGINE_WIREFRAME) != 0;
		}

		static bool Textured(Viewer viewer)
		{
			// Textured means the override-material bit is clear, so turning textures off is
			// expected to set that bit.
			return (viewer.Window.getViewport(0).getDesiredState() & hkgDisplayContextCLR.EnabledState.RENDER_WITH_OVERRIDE_MATERIAL) == 0;
		}

		[Fact]
		public void PreferencesSavedAtCloseComeBackAtStartAndRestoreDefaultsResetsThem()
		{
			using (Viewer first = new Viewer())
			{
				first.Click("wireframeToolStripMenuItem");
				first.Click("texturesToolStripMenuItem");
				first.Click("fourViewportsToolStripMenuItem");
				first.Click("leftHandedSystemToolStripMenuItem");
			}
			// keepPreferences skips deleting the settings folder, so this viewer loads what the
			// first one saved.
			using (Viewer second = new Viewer(keepPreferences: true))
			{
				Assert.Equal(4, second.Window.getNumViewports());
				Assert.True(Wireframe(second, 0));
				Assert.False(Textured(second));
				Assert.True(second.Get<ToolStripMenuItem>("fourViewportsToolStripMenuItem").Checked);
				Assert.True(second.Get<ToolStripMenuItem>("leftHandedSystemToolStripMenuItem").Checked);

				second.Click("restoreDefaultsToolStripMenuItem");
				Assert.Equal(1, second.Window.getNumViewports());
				Assert.False(Wireframe(second, 0));
				Assert.True(Textured(second));
				Assert.False(second.Get<ToolStripMenuItem>("leftHandedSystemToolStripMenuItem").Checked);
			}
		}
	}
}
