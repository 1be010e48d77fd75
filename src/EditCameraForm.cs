/*
 * View > Edit camera: shows the current viewport's camera (eye, target, up, field of view, near
 * and far planes) and applies the edited values to it on OK. A value that isn't a number keeps
 * the form open with a note.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Havok.Graphics;

namespace Havok.Tool
{
	public partial class EditCameraForm : Form
	{
		private GraphicsControl m_graphicsControl;

		public EditCameraForm()
		{
			InitializeComponent();
		}

		public void SetGraphicsControl(GraphicsControl graphicsControl)
		{
			m_graphicsControl = graphicsControl;
			using (hkgViewportCLR viewport = graphicsControl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR camera = viewport.getCamera())
			{
				fromTextBox.Text = format(camera.getFrom());
				toTextBox.Text = format(camera.getTo());
				upTextBox.Text = format(camera.getUp());
				fovTextBox.Text = camera.getFOV().ToString(CultureInfo.InvariantCulture);
				nearTextBox.Text = camera.getNear().ToString(CultureInfo.InvariantCulture);
				farTextBox.Text = camera.getFar().ToString(CultureInfo.InvariantCulture);
			}
		}

		private static string format(hkgVector3CLR v)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", v.X, v.Y, v.Z);
		}

		private static bool parseFloats(TextBox textBox, float[] values)
		{
			string[] parts = textBox.Text.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != values.Length)
			{
				return false;
			}
			for (int i = 0; i < parts.Length; i++)
			{
				if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
				{
					return false;
				}
			}
			return true;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			float[] from = new float[3], to = new float[3], up = new float[3];
			float[] fov = new float[1], near = new float[1], far = new float[1];
			if (!(parseFloats(fromTextBox, from) && parseFloats(toTextBox, to) && parseFloats(upTextBox, up) &&
				parseFloats(fovTextBox, fov) && parseFloats(nearTextBox, near) && parseFloats(farTextBox, far)))
			{
				errorLabel.Text = "Vectors need three numbers (x y z), the others one.";
				return;
			}

			using (hkgViewportCLR viewport = m_graphicsControl.m_windowHKG.getCurrentViewport())
			using (hkgCameraCLR camera = viewport.getCamera())
			{
				hkgVector3CLR v = new hkgVector3CLR();
				v.set(from[0], from[1], from[2]);
				camera.setFrom(v);
				v.set(to[0], to[1], to[2]);
				camera.setTo(v);
				v.set(up[0], up[1], up[2]);
				camera.setUp(v);
				camera.setFOV(fov[0]);
				camera.setNear(near[0]);
				camera.setFar(far[0]);
				camera.computeModelView(false);
				camera.computeProjection();
			}
			m_graphicsControl.Invalidate();
			DialogResult = DialogResult.OK;  // set only now: under Mono a modal form closes once it is set
		}
	}
}
