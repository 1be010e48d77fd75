namespace Havok.Tool
{
	partial class SplashScreen
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.messageLabel = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.titleLabel.Location = new System.Drawing.Point(12, 20);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(376, 30);
			this.titleLabel.Text = "Scene Viewer";
			// 
			// messageLabel
			// 
			this.messageLabel.Location = new System.Drawing.Point(12, 70);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(376, 20);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 95);
			this.progressBar.Maximum = 100;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(376, 18);
			// 
			// SplashScreen
			// 
			this.ClientSize = new System.Drawing.Size(400, 130);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.ProgressBar progressBar;
	}
}
