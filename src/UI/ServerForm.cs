/*
 * Network > Connect: has the plugins send their contents to another viewer's preview listener.
 * A missing host or a port that isn't a number is reported on the form, and so is this viewer's
 * own listener (m_ownListener), to which nothing is sent. Closing the form by hand only hides it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Havok.Tool.UI
{
	public partial class ServerForm : Form
	{
		public TcpListener m_ownListener;
		private Plugins m_plugins;

		public ServerForm(Plugins plugins)
		{
			InitializeComponent();
			m_plugins = plugins;
		}

		private void connectButton_Click(object sender, EventArgs e)
		{
			string host = hostTextBox.Text.Trim();
			int port;
			if (host.Length == 0)
			{
				statusLabel.Text = "Enter the host name of the viewer to send to.";
				return;
			}
			if (!int.TryParse(portTextBox.Text.Trim(), out port) || port < 1 || port > 65535)
			{
				statusLabel.Text = "The port must be a number from 1 to 65535.";
				return;
			}
			if (m_ownListener != null && port == ((IPEndPoint)m_ownListener.LocalEndpoint).Port && isThisMachine(host))
			{
				statusLabel.Text = "That is this viewer's own listener: give the port of another viewer.";
				return;
			}
			statusLabel.Text = "Sending to " + host + ":" + port + "...";
			m_plugins.ServeContentsToHost(host, port, statusLabel, this);
		}

		private static bool isThisMachine(string host)
		{
			IPAddress address;
			if (IPAddress.TryParse(host, out address))
			{
				return IPAddress.IsLoopback(address);
			}
			return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase);
		}

		private void ServerForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
