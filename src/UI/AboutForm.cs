/*
 * Help > About: ToolUI appends the loaded plugins and their types, the OS and the CLR versions
 * to textBoxDescription. OK closes it.
 */
using System.Windows.Forms;

namespace Havok.Tool.UI
{
	public partial class AboutForm : Form
	{
		public AboutForm()
		{
			InitializeComponent();
			textBoxDescription.Text = "Scene Viewer " + typeof(AboutForm).Assembly.GetName().Version + "\r\n";
		}
	}
}
