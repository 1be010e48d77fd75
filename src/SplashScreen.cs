/*
 * The splash window shown while ToolUI starts: a message and a progress bar, fed through a
 * toolProgressReportDelegate. It closes when the main window is up.
 */
using System;
using System.Windows.Forms;

namespace Havok.Tool
{
	public partial class SplashScreen : Form
	{
		public SplashScreen()
		{
			InitializeComponent();
		}

		public void start()
		{
			Show();
			titleLabel.Refresh();  // under Mono the form's Refresh paints no child; it comes last to flush
			Refresh();
		}

		/// progress runs from 0 to 1.
		public void setMessageAndProgress(string message, float progress)
		{
			messageLabel.Text = message;
			progressBar.Value = (int)(Math.Max(0.0f, Math.Min(1.0f, progress)) * progressBar.Maximum);
			messageLabel.Refresh();
			Refresh();
		}

		public void showSplash()
		{
			Show();
		}

		public void hideSplash()
		{
			Hide();
		}

		public void end(float fadeSeconds)
		{
			Close();
		}
	}
}
