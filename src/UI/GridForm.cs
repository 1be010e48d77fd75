/*
 * Shows a GraphicsControl's grid settings and writes every change straight back, with no confirm
 * or cancel step. The enabled flag lives in the current viewport's options; orientation and cell
 * size are fields on the GraphicsControl itself, so they hold for every viewport. Load copies the
 * current values into the controls, and each change handler copies one value back.
 */
using System;
using System.Windows.Forms;

namespace Havok.Tool.UI
{
	/// Form for settings for grid options.
	/** Contains the ability to change the gridCellSize, grid orientation between xy, xz, yz, and grid visibility. */
	public partial class GridForm : Form
	{
		/// constructor
		public GridForm( GraphicsControl graphicsControl )
		{
			InitializeComponent();

			m_graphicsControl = graphicsControl;
		}


		/// <summary>
		/// Setting Checked and Value here can raise the change handlers, which write the same
		/// settings back; a cell size outside the NumericUpDown's Minimum or Maximum makes the
		/// Value setter throw.
		/// </summary>
		private void GridForm_Load(object sender, EventArgs e)
		{
			gridEnabledCheckBox.Checked = m_graphicsControl.getCurrentViewportOptions().m_gridEnabled;
			gridXYradioButton.Checked = m_graphicsControl.m_gridOrientation == GraphicsControl.GridOrientation.GRID_XY;
			gridXZradioButton.Checked = m_graphicsControl.m_gridOrientation == GraphicsControl.GridOrientation.GRID_XZ;
			gridYZradioButton.Checked = m_graphicsControl.m_gridOrientation == GraphicsControl.GridOrientation.GRID_YZ;
			// The float passes through decimal and back through Decimal.ToSingle, so the
			// written-back value may differ slightly.
			gridCellSizeNumericUpDown.Value = System.Convert.ToDecimal( m_graphicsControl.m_gridCellSize );
		}


		/// change the visibility of the grid
		private void gridEnabledCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			m_graphicsControl.getCurrentViewportOptions().m_gridEnabled = gridEnabledCheckBox.Checked;
		}


		/// change the orientation of the grid in the view
		private void gridXYradioButton_CheckedChanged(object sender, EventArgs e)
		{
			// The button being unchecked also raises CheckedChanged, so only the newly checked one
			// writes the orientation.
			if( gridXYradioButton.Checked )
			{
				m_graphicsControl.m_gridOrientation = GraphicsControl.GridOrientation.GRID_XY;
			}
		}


		/// change the orientation of the grid in the view
		private void gridXZradioButton_CheckedChanged(object sender, EventArgs e)
		{
			if( gridXZradioButton.Checked )
			{
				m_graphicsControl.m_gridOrientation = GraphicsControl.GridOrientation.GRID_XZ;
			}
		}


        /// change the orientation of the grid in the view
        private void gridYZradioButton_CheckedChanged(object sender, EventArgs e)
		{
			if( gridYZradioButton.Checked )
			{
				m_graphicsControl.m_gridOrientation = GraphicsControl.GridOrientation.GRID_YZ;
			}
		}

	 
		/// change the size of the grid
		private void gridCellSizeNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			// Converts the control's decimal to float, e.g. 0.5 gives 0.5f.
			m_graphicsControl.m_gridCellSize = Decimal.ToSingle( gridCellSizeNumericUpDown.Value );
		}


		private GraphicsControl m_graphicsControl;
	}
}
