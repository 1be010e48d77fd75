namespace Havok.Tool.UI
{
	partial class ServerForm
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
			this.hostLabel = new System.Windows.Forms.Label();
			this.hostTextBox = new System.Windows.Forms.TextBox();
			this.portLabel = new System.Windows.Forms.Label();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.connectButton = new System.Windows.Forms.Button();
			this.statusLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// hostLabel
			// 
			this.hostLabel.Location = new System.Drawing.Point(12, 15);
			this.hostLabel.Name = "hostLabel";
			this.hostLabel.Size = new System.Drawing.Size(40, 20);
			this.hostLabel.Text = "Host:";
			// 
			// hostTextBox
			// 
			this.hostTextBox.Location = new System.Drawing.Point(58, 12);
			this.hostTextBox.Name = "hostTextBox";
			this.hostTextBox.Size = new System.Drawing.Size(160, 20);
			this.hostTextBox.Text = "localhost";
			// 
			// portLabel
			// 
			this.portLabel.Location = new System.Drawing.Point(228, 15);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(35, 20);
			this.portLabel.Text = "Port:";
			// 
			// portTextBox
			// 
			this.portTextBox.Location = new System.Drawing.Point(268, 12);
			this.portTextBox.Name = "portTextBox";
			this.portTextBox.Size = new System.Drawing.Size(60, 20);
			this.portTextBox.Text = "25010";
			// 
			// connectButton
			// 
			this.connectButton.Location = new System.Drawing.Point(338, 10);
			this.connectButton.Name = "connectButton";
			this.connectButton.Size = new System.Drawing.Size(75, 23);
			this.connectButton.Text = "Connect";
			this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
			// 
			// statusLabel
			// 
			this.statusLabel.Location = new System.Drawing.Point(12, 45);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(401, 36);
			this.statusLabel.Text = "Not connected.";
			// 
			// ServerForm
			// 
			this.AcceptButton = this.connectButton;
			this.ClientSize = new System.Drawing.Size(425, 90);
			this.Controls.Add(this.hostLabel);
			this.Controls.Add(this.hostTextBox);
			this.Controls.Add(this.portLabel);
			this.Controls.Add(this.portTextBox);
			this.Controls.Add(this.connectButton);
			this.Controls.Add(this.statusLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ServerForm";
			this.ShowInTaskbar = false;
			this.Text = "Connect";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServerForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label hostLabel;
		public System.Windows.Forms.TextBox hostTextBox;
		private System.Windows.Forms.Label portLabel;
		public System.Windows.Forms.TextBox portTextBox;
		public System.Windows.Forms.Button connectButton;
		public System.Windows.Forms.Label statusLabel;
	}
}
