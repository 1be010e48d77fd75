namespace Havok.Tool.UI
{
	partial class SaveSceneForm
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
			this.filenameLabel = new System.Windows.Forms.Label();
			this.filenameTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.formatLabel = new System.Windows.Forms.Label();
			this.formatComboBox = new System.Windows.Forms.ComboBox();
			this.layoutLabel = new System.Windows.Forms.Label();
			this.layoutComboBox = new System.Windows.Forms.ComboBox();
			this.metaDataCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// filenameLabel
			// 
			this.filenameLabel.Location = new System.Drawing.Point(12, 15);
			this.filenameLabel.Name = "filenameLabel";
			this.filenameLabel.Size = new System.Drawing.Size(70, 20);
			this.filenameLabel.Text = "File name:";
			// 
			// filenameTextBox
			// 
			this.filenameTextBox.Location = new System.Drawing.Point(88, 12);
			this.filenameTextBox.Name = "filenameTextBox";
			this.filenameTextBox.Size = new System.Drawing.Size(260, 20);
			this.filenameTextBox.TextChanged += new System.EventHandler(this.filenameTextBox_TextChanged);
			// 
			// browseButton
			// 
			this.browseButton.Location = new System.Drawing.Point(354, 10);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(30, 23);
			this.browseButton.Text = "...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// formatLabel
			// 
			this.formatLabel.Location = new System.Drawing.Point(12, 45);
			this.formatLabel.Name = "formatLabel";
			this.formatLabel.Size = new System.Drawing.Size(70, 20);
			this.formatLabel.Text = "Format:";
			// 
			// formatComboBox
			// 
			this.formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.formatComboBox.Location = new System.Drawing.Point(88, 42);
			this.formatComboBox.Name = "formatComboBox";
			this.formatComboBox.Size = new System.Drawing.Size(296, 21);
			// 
			// layoutLabel
			// 
			this.layoutLabel.Location = new System.Drawing.Point(12, 75);
			this.layoutLabel.Name = "layoutLabel";
			this.layoutLabel.Size = new System.Drawing.Size(70, 20);
			this.layoutLabel.Text = "Layout:";
			// 
			// layoutComboBox
			// 
			this.layoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.layoutComboBox.Location = new System.Drawing.Point(88, 72);
			this.layoutComboBox.Name = "layoutComboBox";
			this.layoutComboBox.Size = new System.Drawing.Size(296, 21);
			// 
			// metaDataCheckBox
			// 
			this.metaDataCheckBox.Location = new System.Drawing.Point(88, 102);
			this.metaDataCheckBox.Name = "metaDataCheckBox";
			this.metaDataCheckBox.Size = new System.Drawing.Size(200, 20);
			this.metaDataCheckBox.Text = "Write metadata";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(228, 135);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "Save";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(309, 135);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// SaveSceneForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(396, 170);
			this.Controls.Add(this.filenameLabel);
			this.Controls.Add(this.filenameTextBox);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.formatLabel);
			this.Controls.Add(this.formatComboBox);
			this.Controls.Add(this.layoutLabel);
			this.Controls.Add(this.layoutComboBox);
			this.Controls.Add(this.metaDataCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveSceneForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Scene";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label filenameLabel;
		public System.Windows.Forms.TextBox filenameTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Label formatLabel;
		public System.Windows.Forms.ComboBox formatComboBox;
		private System.Windows.Forms.Label layoutLabel;
		public System.Windows.Forms.ComboBox layoutComboBox;
		public System.Windows.Forms.CheckBox metaDataCheckBox;
		public System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
	}
}
