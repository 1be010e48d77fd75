/*
 * Checks the main window as Viewer builds it: ToolUI is among the form's controls, the plugin adds
 * a Boxes menu and a Boxes tab among more than three menus, and the console reports the listener
 * port set in the registry.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Havok.Tool.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowShowsToolUIWithMenusPluginTabAndListenerLine()
		{
			using (Viewer viewer = new Viewer())
			{
				Assert.Contains(viewer.UI, viewer.Form.Controls.Cast<Control>());
				MenuStrip menu = viewer.Get<MenuStrip>("mainMenu");
				string[] menus = menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
				Assert.Contains("Boxes", menus);
				Assert.True(menus.Length > 3);
				Assert.Contains("Boxes", viewer.Get<TabControl>("tabControl").TabPages.Cast<TabPage>().Select(t => t.Text));
				Assert.True(viewer.ConsoleHas("Listening for Remote Preview connections on port " + viewer.Port));
			}
		}
	}
}
