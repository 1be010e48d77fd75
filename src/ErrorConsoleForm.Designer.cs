namespace Havok.Tool
{
	partial class ErrorConsoleForm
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
			this.messageListBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// messageListBox
			// 
			this.messageListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messageListBox.HorizontalScrollbar = true;
			this.messageListBox.Name = "messageListBox";
			// 
			// ErrorConsoleForm
			// 
			this.ClientSize = new System.Drawing.Size(600, 250);
			this.Controls.Add(this.messageListBox);
			this.Name = "ErrorConsoleForm";
			this.ShowInTaskbar = false;
			this.Text = "Console";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ErrorConsoleForm_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion

		public System.Windows.Forms.ListBox messageListBox;
	}
}
