/*
 * The console window: the viewer and the plugins write to it through IConsole, each line led by
 * its message type. Closing it by hand only hides it, so the toolbar button can show it again.
 */
using System.Windows.Forms;

namespace Havok.Tool
{
	public partial class ErrorConsoleForm : Form, IConsole
	{
		private static readonly string[] s_prefixes = { "[System] ", "[Info] ", "[Warning] ", "[Error] " };

		public ErrorConsoleForm()
		{
			InitializeComponent();
		}

		public void addMessage(IConsole.MessageType type, string message)
		{
			messageListBox.Items.Add(s_prefixes[(int)type] + message);
			messageListBox.TopIndex = messageListBox.Items.Count - 1;
		}

		private void ErrorConsoleForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
