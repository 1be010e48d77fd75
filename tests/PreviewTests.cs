/*
 * Tests Remote Preview in both directions: sending the current scene to another listener through
 * the server form, and receiving a scene on the viewer's own listener port. The message is a
 * 4-byte length followed by that many bytes of UTF-8 scene text. Connect drives the form like a
 * user and reopens it from the menu on each call.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Havok.Tool.UI;
using Xunit;

namespace Havok.Tool.Tests
{
	public class PreviewTests
	{
		/// <summary>
		/// The form is read from ToolUI's private field after the menu click has shown it.
		/// </summary>
		static ServerForm Connect(Viewer viewer, string host, string port)
		{
			viewer.Click("connectToolStripMenuItem");
			ServerForm form = viewer.Get<ServerForm>("m_serverForm");
			form.hostTextBox.Text = host;
			form.portTextBox.Text = port;
			form.connectButton.PerformClick();
			return form;
		}

		[Fact]
		public void ConnectSendsTheSizePrefixedSceneToTheOtherViewer()
		{
			using (Viewer viewer = new Viewer())
			{
				viewer.Plugins.SetContentsFromFile(Viewer.Scene("a 0 0 0 1 1 1"), false, 0, 0, false);
				// Port 0 lets the system choose a free port, and this listener plays the other
				// viewer.
				TcpListener other = new TcpListener(IPAddress.Loopback, 0);
				other.Start();
				try
				{
					ServerForm form = Connect(viewer, "localhost", "" + ((IPEndPoint)other.LocalEndpoint).Port);
					// Accept is called only after the click returns. This works because a
					// connection to a started listener completes in its backlog before it is
					// accepted.
					using (TcpClient client = other.AcceptTcpClient())
					{
						BinaryReader reader = new BinaryReader(client.GetStream());
						int size = reader.ReadInt32();
						Assert.StartsWith("a 0 0 0 1 1 1", Encoding.UTF8.GetString(reader.ReadBytes(size)));
					}
					// The status reports how many boxes were sent, here 1 for the one-line scene.
					Assert.StartsWith("Sent 1 boxes", form.statusLabel.Text);
				}
				finally
				{
					other.Stop();
				}
			}
		}

		[Fact]
		public void ConnectReportsBadInputRefusalAndOwnListenerOnTheForm()
		{
			using (Viewer viewer = new Viewer())
			{
				// Each case is a fresh Connect: a host of only spaces, a port that does not parse,
				// this viewer's own listener, and a port FreePort has just released so nothing
				// listens there.
				Assert.StartsWith("Enter the host", Connect(viewer, " ", "1").statusLabel.Text);
				Assert.StartsWith("The port must be a number", Connect(viewer, "localhost", "x").statusLabel.Text);
				Assert.StartsWith("That is this viewer's own listener", Connect(viewer, "127.0.0.1", "" + viewer.Port).statusLabel.Text);
				Assert.StartsWith("Could not send to localhost", Connect(viewer, "localhost", "" + Viewer.FreePort()).statusLabel.Text);
			}
		}

		[Fact]
		public void ListenerTurnsAReceivedSceneIntoDisplayObjects()
		{
			using (Viewer viewer = new Viewer())
			{
				// This peer connects but never writes; Pending shows its connection is queued, and
				// CheckForNewAssets must still return within 5 seconds.
				using (TcpClient silent = new TcpClient("localhost", viewer.Port))
				{
					Assert.True(viewer.Get<TcpListener>("m_tcpUpdateListener").Pending());
					Assert.True(Task.Run(() => viewer.UI.CheckForNewAssets()).Wait(5000), "a peer that sends nothing holds up the listener");
				}
				byte[] scene = Encoding.UTF8.GetBytes("a 0 0 0 1 1 1\nb 2 0 0 3 1 1\n");
				using (TcpClient client = new TcpClient("localhost", viewer.Port))
				{
					Stream stream = client.GetStream();
					// The length prefix comes first, then the scene bytes.
					stream.Write(BitConverter.GetBytes(scene.Length), 0, 4);
					stream.Write(scene, 0, scene.Length);
				}
				// The scene may arrive after the first check, so this polls up to 50 times 20 ms,
				// about one second, and stops as soon as any object appears.
				for (int i = 0; i < 50 && viewer.Graphics.m_displayWorldHKG.getNumDisplayObjects() == 0; i++)
				{
					Thread.Sleep(20);
					viewer.UI.CheckForNewAssets();
				}
				Assert.Equal(2, viewer.Graphics.m_displayWorldHKG.getNumDisplayObjects());
			}
		}
	}
}
