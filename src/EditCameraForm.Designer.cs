namespace Havok.Tool
{
	partial class EditCameraForm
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
			this.fromLabel = new System.Windows.Forms.Label();
			this.fromTextBox = new System.Windows.Forms.TextBox();
			this.toLabel = new System.Windows.Forms.Label();
			this.toTextBox = new System.Windows.Forms.TextBox();
			this.upLabel = new System.Windows.Forms.Label();
			this.upTextBox = new System.Windows.Forms.TextBox();
			this.fovLabel = new System.Windows.Forms.Label();
			this.fovTextBox = new System.Windows.Forms.TextBox();
			this.nearLabel = new System.Windows.Forms.Label();
			this.nearTextBox = new System.Windows.Forms.TextBox();
			this.farLabel = new System.Windows.Forms.Label();
			this.farTextBox = new System.Windows.Forms.TextBox();
			this.errorLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fromLabel
			// 
			this.fromLabel.Location = new System.Drawing.Point(12, 15);
			this.fromLabel.Name = "fromLabel";
			this.fromLabel.Size = new System.Drawing.Size(90, 20);
			this.fromLabel.Text = "Eye (x y z):";
			// 
			// fromTextBox
			// 
			this.fromTextBox.Location = new System.Drawing.Point(108, 12);
			this.fromTextBox.Name = "fromTextBox";
			this.fromTextBox.Size = new System.Drawing.Size(200, 20);
			// 
			// toLabel
			// 
			this.toLabel.Location = new System.Drawing.Point(12, 43);
			this.toLabel.Name = "toLabel";
			this.toLabel.Size = new System.Drawing.Size(90, 20);
			this.toLabel.Text = "Target (x y z):";
			// 
			// toTextBox
			// 
			this.toTextBox.Location = new System.Drawing.Point(108, 40);
			this.toTextBox.Name = "toTextBox";
			this.toTextBox.Size = new System.Drawing.Size(200, 20);
			// 
			// upLabel
			// 
			this.upLabel.Location = new System.Drawing.Point(12, 71);
			this.upLabel.Name = "upLabel";
			this.upLabel.Size = new System.Drawing.Size(90, 20);
			this.upLabel.Text = "Up (x y z):";
			// 
			// upTextBox
			// 
			this.upTextBox.Location = new System.Drawing.Point(108, 68);
			this.upTextBox.Name = "upTextBox";
			this.upTextBox.Size = new System.Drawing.Size(200, 20);
			// 
			// fovLabel
			// 
			this.fovLabel.Location = new System.Drawing.Point(12, 99);
			this.fovLabel.Name = "fovLabel";
			this.fovLabel.Size = new System.Drawing.Size(90, 20);
			this.fovLabel.Text = "Field of view:";
			// 
			// fovTextBox
			// 
			this.fovTextBox.Location = new System.Drawing.Point(108, 96);
			this.fovTextBox.Name = "fovTextBox";
			this.fovTextBox.Size = new System.Drawing.Size(200, 20);
			// 
			// nearLabel
			// 
			this.nearLabel.Location = new System.Drawing.Point(12, 127);
			this.nearLabel.Name = "nearLabel";
			this.nearLabel.Size = new System.Drawing.Size(90, 20);
			this.nearLabel.Text = "Near plane:";
			// 
			// nearTextBox
			// 
			this.nearTextBox.Location = new System.Drawing.Point(108, 124);
			this.nearTextBox.Name = "nearTextBox";
			this.nearTextBox.Size = new System.Drawing.Size(200, 20);
			// 
			// farLabel
			// 
			this.farLabel.Location = new System.Drawing.Point(12, 155);
			this.farLabel.Name = "farLabel";
			this.farLabel.Size = new System.Drawing.Size(90, 20);
			this.farLabel.Text = "Far plane:";
			// 
			// farTextBox
			// 
			this.farTextBox.Location = new System.Drawing.Point(108, 152);
			this.farTextBox.Name = "farTextBox";
			this.farTextBox.Size = new System.Drawing.Size(200, 20);
			// 
			// errorLabel
			// 
			this.errorLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.errorLabel.Location = new System.Drawing.Point(12, 180);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new System.Drawing.Size(296, 20);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(152, 205);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(233, 205);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// EditCameraForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.Controls.Add(this.fromLabel);
			this.Controls.Add(this.fromTextBox);
			this.Controls.Add(this.toLabel);
			this.Controls.Add(this.toTextBox);
			this.Controls.Add(this.upLabel);
			this.Controls.Add(this.upTextBox);
			this.Controls.Add(this.fovLabel);
			this.Controls.Add(this.fovTextBox);
			this.Controls.Add(this.nearLabel);
			this.Controls.Add(this.nearTextBox);
			this.Controls.Add(this.farLabel);
			this.Controls.Add(this.farTextBox);
			this.Controls.Add(this.errorLabel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditCameraForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Camera";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label fromLabel;
		public System.Windows.Forms.TextBox fromTextBox;
		private System.Windows.Forms.Label toLabel;
		public System.Windows.Forms.TextBox toTextBox;
		private System.Windows.Forms.Label upLabel;
		public System.Windows.Forms.TextBox upTextBox;
		private System.Windows.Forms.Label fovLabel;
		public System.Windows.Forms.TextBox fovTextBox;
		private System.Windows.Forms.Label nearLabel;
		public System.Windows.Forms.TextBox nearTextBox;
		private System.Windows.Forms.Label farLabel;
		public System.Windows.Forms.TextBox farTextBox;
		public System.Windows.Forms.Label errorLabel;
		public System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
	}
}
