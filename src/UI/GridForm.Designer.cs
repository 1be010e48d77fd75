namespace Havok.Tool.UI
{
	partial class GridForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridForm));
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.gridXYradioButton = new System.Windows.Forms.RadioButton();
			this.gridXZradioButton = new System.Windows.Forms.RadioButton();
			this.gridYZradioButton = new System.Windows.Forms.RadioButton();
			this.label7 = new System.Windows.Forms.Label();
			this.gridCellSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.gridEnabledCheckBox = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCellSizeNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.gridXYradioButton);
			this.groupBox4.Controls.Add(this.gridXZradioButton);
			this.groupBox4.Controls.Add(this.gridYZradioButton);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// gridXYradioButton
			// 
			resources.ApplyResources(this.gridXYradioButton, "gridXYradioButton");
			this.gridXYradioButton.Checked = true;
			this.gridXYradioButton.Name = "gridXYradioButton";
			this.gridXYradioButton.TabStop = true;
			this.gridXYradioButton.UseVisualStyleBackColor = true;
			this.gridXYradioButton.CheckedChanged += new System.EventHandler(this.gridXYradioButton_CheckedChanged);
			// 
			// gridXZradioButton
			// 
			resources.ApplyResources(this.gridXZradioButton, "gridXZradioButton");
			this.gridXZradioButton.Name = "gridXZradioButton";
			this.gridXZradioButton.TabStop = true;
			this.gridXZradioButton.UseVisualStyleBackColor = true;
			this.gridXZradioButton.CheckedChanged += new System.EventHandler(this.gridXZradioButton_CheckedChanged);
			// 
			// gridYZradioButton
			// 
			resources.ApplyResources(this.gridYZradioButton, "gridYZradioButton");
			this.gridYZradioButton.Name = "gridYZradioButton";
			this.gridYZradioButton.TabStop = true;
			this.gridYZradioButton.UseVisualStyleBackColor = true;
			this.gridYZradioButton.CheckedChanged += new System.EventHandler(this.gridYZradioButton_CheckedChanged);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.toolTip2.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			// 
			// gridCellSizeNumericUpDown
			// 
			this.gridCellSizeNumericUpDown.DecimalPlaces = 2;
			this.gridCellSizeNumericUpDown.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			resources.ApplyResources(this.gridCellSizeNumericUpDown, "gridCellSizeNumericUpDown");
			this.gridCellSizeNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			131072});
			this.gridCellSizeNumericUpDown.Name = "gridCellSizeNumericUpDown";
			this.toolTip1.SetToolTip(this.gridCellSizeNumericUpDown, resources.GetString("gridCellSizeNumericUpDown.ToolTip"));
			this.gridCellSizeNumericUpDown.Value = new decimal(new int[] {
			10,
			0,
			0,
			65536});
			this.gridCellSizeNumericUpDown.ValueChanged += new System.EventHandler(this.gridCellSizeNumericUpDown_ValueChanged);
			// 
			// gridEnabledCheckBox
			// 
			resources.ApplyResources(this.gridEnabledCheckBox, "gridEnabledCheckBox");
			this.gridEnabledCheckBox.Checked = true;
			this.gridEnabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.gridEnabledCheckBox.Name = "gridEnabledCheckBox";
			this.gridEnabledCheckBox.UseVisualStyleBackColor = true;
			this.gridEnabledCheckBox.CheckedChanged += new System.EventHandler(this.gridEnabledCheckBox_CheckedChanged);
			// 
			// GridForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.gridCellSizeNumericUpDown);
			this.Controls.Add(this.gridEnabledCheckBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GridForm";
			this.Load += new System.EventHandler(this.GridForm_Load);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCellSizeNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton gridXYradioButton;
		private System.Windows.Forms.RadioButton gridXZradioButton;
		private System.Windows.Forms.RadioButton gridYZradioButton;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown gridCellSizeNumericUpDown;
		private System.Windows.Forms.CheckBox gridEnabledCheckBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolTip toolTip2;
	}
}
