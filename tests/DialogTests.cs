/*
 * Drives three dialogs and the grid form through their controls: the save dialog's format and
 * layout pickers and its OK gating, the error console's type prefixes, the camera editor's
 * parsing, and the grid form's push of settings into the graphics control. The camera test runs
 * inside a modal ShowDialog, so its input comes from the Shown handler and then one timer tick on
 * the dialog's message loop: bad input first, a captured state, then good input that closes the
 * dialog with OK. The grid test reaches private controls by reflection, so renaming those fields
 * breaks it.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Havok.Graphics;
using Havok.Tool.UI;
using Xunit;

namespace Havok.Tool.Tests
{
	public class DialogTests
	{
		[Fact]
		public void SaveSceneFormMapsEachFilterEntryToItsFormatAndNeedsAName()
		{
			using (SaveSceneForm form = new SaveSceneForm())
			{
				// StartsWith lets each entry carry more text after its name, and the index order
				// here must match the order of the combo box items.
				string[] expected = { "Binary Packfiles", "Tagfiles", "XML Packfiles" };
				IPlugin.ExportFormat[] formats = { IPlugin.ExportFormat.BINARY_PACKFILE, IPlugin.ExportFormat.TAGFILE, IPlugin.ExportFormat.XML_PACKFILE };
				for (int i = 0; i < formats.Length; i++)
				{
					form.formatComboBox.SelectedIndex = i;
					Assert.StartsWith(expected[i], form.formatComboBox.Text);
					Assert.Equal(formats[i], form.getFormat());
				}
				// Only index 2 of the layout combo is checked, and it must map to X64.
				form.layoutComboBox.SelectedIndex = 2;
				Assert.Equal(IPlugin.PlatformLayout.X64, form.getLayout());

				// An empty name keeps OK disabled, any non-blank name enables it whatever its
				// extension, and a name of only spaces counts as empty again.
				Assert.False(form.okButton.Enabled);
				form.filenameTextBox.Text = "scene.txt";
				Assert.True(form.okButton.Enabled);
				form.filenameTextBox.Text = "  ";
				Assert.False(form.okButton.Enabled);
			}
		}

		[Fact]
		public void ErrorConsoleKeepsEachMessageWithItsType()
		{
			using (ErrorConsoleForm console = new ErrorConsoleForm())
			{
				console.addMessage(IConsole.MessageType.MSG_SYSTEM, "one");
				console.addMessage(IConsole.MessageType.MSG_WARNING, "two");
				console.addMessage(IConsole.MessageType.MSG_ERROR, "three");
				// Each item is the bracketed type name, a space, then the text, and items keep the
				// order they were added in.
				Assert.Equal(new object[] { "[System] one", "[Warning] two", "[Error] three" }, console.messageListBox.Items.Cast<object>());
			}
		}

		[Fact]
		public void EditCameraFormAppliesEditedValuesAndKeepsTheCameraOnBadInput()
		{
			using (Viewer viewer = new Viewer())
			using (EditCameraForm form = new EditCameraForm())
			using (Timer afterBadInput = new Timer { Interval = 50 })
			{
				// The form must know the graphics control before it is shown, because that is how
				// OK reaches the viewer's camera.
				form.SetGraphicsControl(viewer.Graphics);
				// Starts at 1, the X that the bad input tries to set. The NotEqual check therefore
				// fails both when the tick never runs and when the failed OK has already moved the
				// camera.
				float fromAfterBadInput = 1f;
				string note = null;
				form.Shown += delegate
				{
					// Spaces and commas are both used as separators, and the non-number field of
					// view makes the whole OK fail.
					form.fromTextBox.Text = "1 2 3";
					form.toTextBox.Text = "4, 5, 6";
					form.fovTextBox.Text = "x";
					form.okButton.PerformClick();
					afterBadInput.Start();
				};
				afterBadInput.Tick += delegate  // runs only while the dialog stays open
				{
					// Stopping first makes the tick run once, so the second OK is clicked only one
					// time.
					afterBadInput.Stop();
					fromAfterBadInput = viewer.Camera.getFrom().X;
					note = form.errorLabel.Text;
					// Only the field of view is corrected and a far value added, while from and to
					// keep their text, so the second OK applies 1 2 3 and 4 5 6.
					form.fovTextBox.Text = "30";
					form.farTextBox.Text = "500";
					form.okButton.PerformClick();
				};
				// ShowDialog returns only after the good OK closes the dialog, so every check
				// below sees both rounds.
				Assert.Equal(DialogResult.OK, form.ShowDialog(viewer.Form));
				Assert.NotEqual(1f, fromAfterBadInput);
				Assert.NotEmpty(note);

				hkgCameraCLR camera = viewer.Camera;
				Assert.Equal(new[] { 1f, 2f, 3f, 4f, 5f, 6f }, new[] { camera.getFrom().X, camera.getFrom().Y, camera.getFrom().Z, camera.getTo().X, camera.getTo().Y, camera.getTo().Z });
				Assert.Equal(30f, camera.getFOV());
				Assert.Equal(500f, camera.getFar());
			}
		}

		[Fact]
		public void GridFormSettingsReachGraphicsControl()
		{
			using (Viewer viewer = new Viewer())
			{
				// The form is the one held in ToolUI's private field, so it is already wired to
				// the viewer's graphics control.
				GridForm form = viewer.Get<GridForm>("m_gridForm");
				form.Show();
				T control<T>(string name) { return (T)typeof(GridForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }
				control<CheckBox>("gridEnabledCheckBox").Checked = false;
				control<RadioButton>("gridYZradioButton").Checked = true;
				control<NumericUpDown>("gridCellSizeNumericUpDown").Value = 2.5m;
				// Each change must reach the graphics control at once, with no OK or apply step in
				// between.
				Assert.False(viewer.Graphics.getCurrentViewportOptions().m_gridEnabled);
				Assert.Equal(GraphicsControl.GridOrientation.GRID_YZ, viewer.Graphics.m_gridOrientation);
				Assert.Equal(2.5f, viewer.Graphics.m_gridCellSize);
				form.Hide();
			}
		}
	}
}
