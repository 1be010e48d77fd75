/*
 * The start: a main window hosting ToolUI. The renderer comes from the first argument, else
 * ToolUI's own registry choice applies. Closing the window disposes ToolUI, which saves the
 * preferences and releases the plugins, the renderer and the preview listener.
 */
using System;
using System.Windows.Forms;

namespace Havok.Tool
{
	public class MainForm : Form
	{
		public ToolUI m_toolUI;

		public MainForm(string renderer)
		{
			Text = "Scene Viewer";
			ClientSize = new System.Drawing.Size(1024, 700);
			m_toolUI = new ToolUI(renderer, IntPtr.Zero);
			m_toolUI.Dock = DockStyle.Fill;
			Controls.Add(m_toolUI);
			Shown += delegate { m_toolUI.CloseSplashScreen(); };
		}
	}

	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			using (MainForm form = new MainForm(args.Length > 0 ? args[0] : null))
			{
				Application.Run(form);
			}
		}
	}
}
