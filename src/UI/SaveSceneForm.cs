/*
 * File > Save: a file name (typed or browsed), the format, chosen from the save filter, the
 * platform layout and whether to write metadata. OK stays off while the name is empty, so an
 * empty name is never saved.
 */
using System;
using System.Windows.Forms;

namespace Havok.Tool.UI
{
	public partial class SaveSceneForm : Form
	{
		/// One entry per IPlugin.ExportFormat, in the enum's order.
		public static readonly string s_saveFilter = "Binary Packfiles (*.hkx)|*.hkx|Tagfiles (*.hkt)|*.hkt|XML Packfiles (*.xml)|*.xml";

		public SaveSceneForm()
		{
			InitializeComponent();
			string[] filterParts = s_saveFilter.Split('|');
			for (int i = 0; i < filterParts.Length; i += 2)
			{
				formatComboBox.Items.Add(filterParts[i]);
			}
			formatComboBox.SelectedIndex = 0;
			layoutComboBox.Items.AddRange(Enum.GetNames(typeof(IPlugin.PlatformLayout)));
			layoutComboBox.SelectedIndex = 0;
			okButton.Enabled = false;
		}

		public IPlugin.ExportFormat getFormat()
		{
			return (IPlugin.ExportFormat)formatComboBox.SelectedIndex;
		}

		public IPlugin.PlatformLayout getLayout()
		{
			return (IPlugin.PlatformLayout)layoutComboBox.SelectedIndex;
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.Filter = s_saveFilter;
				saveFileDialog.FilterIndex = formatComboBox.SelectedIndex + 1;
				saveFileDialog.FileName = filenameTextBox.Text;
				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					filenameTextBox.Text = saveFileDialog.FileName;
					formatComboBox.SelectedIndex = saveFileDialog.FilterIndex - 1;
				}
			}
		}

		private void filenameTextBox_TextChanged(object sender, EventArgs e)
		{
			okButton.Enabled = filenameTextBox.Text.Trim().Length > 0;
		}
	}
}
