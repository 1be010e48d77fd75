using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Havok.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Havok.Tool.Tests
{
	/// The main window as Program builds it, started from the tests' folder (tools/ holds the
	/// plugin stand-in), with a registry of its own (the current user's lies under the HOME that
	/// test.runsettings gives the test host) and a free listen port.
	public sealed class Viewer : IDisposable
	{
		public static readonly string PortKey = "HKEY_CURRENT_USER\\Software\\Havok\\" + (IntPtr.Size > 4 ? "ManagedTools_x64" : "ManagedTools");

		static Viewer()
		{
			string registry = Path.Combine(Path.GetTempPath(), "havok-tool-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
			Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(Viewer).Assembly.Location));
		}

		public readonly MainForm Form;
		public readonly int Port;

		/// keepPreferences: start with what an earlier viewer saved instead of the defaults.
		public Viewer(bool keepPreferences = false)
		{
			if (!keepPreferences)
			{
				Havok.Tool.UI.ToolUISettings.setFolder("ToolUI");
				Havok.Tool.UI.ToolUISettings.deleteCurrentFolder();
			}
			Port = FreePort();
			Microsoft.Win32.Registry.SetValue(PortKey, "ListenPort", "" + Port);
			Form = new MainForm(null);
			Form.Show();  // Shown closes the splash and loads the preferences
			Application.DoEvents();
		}

		public static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public ToolUI UI { get { return Form.m_toolUI; } }
		public GraphicsControl Graphics { get { return Get<GraphicsControl>("m_graphicsCtrl"); } }
		public Plugins Plugins { get { return Get<Plugins>("m_plugins"); } }
		public ErrorConsoleForm Console { get { return Get<ErrorConsoleForm>("m_errorConsole"); } }
		public hkgWindowCLR Window { get { return Graphics.m_windowHKG; } }
		public hkgCameraCLR Camera { get { return Window.getCurrentViewport().getCamera(); } }

		public T Get<T>(string field)
		{
			return (T)typeof(ToolUI).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(UI);
		}

		public void Click(string item)
		{
			Get<ToolStripItem>(item).PerformClick();
		}

		public bool ConsoleHas(string text)
		{
			foreach (object line in Console.messageListBox.Items)
				if (line.ToString().Contains(text))
					return true;
			return false;
		}

		/// Sends a mouse event to the viewport control as Windows Forms would.
		public void Mouse(string handler, MouseButtons buttons, int x, int y, int clicks = 1)
		{
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Graphics, new object[] { new MouseEventArgs(buttons, clicks, x, y, 0) });
		}

		/// The window point where a world point shows in the current viewport.
		public System.Drawing.Point OnScreen(float x, float y, float z)
		{
			hkgViewportCLR vp = Window.getCurrentViewport();
			hkgVector3CLR p = new hkgVector3CLR();
			vp.getCamera().project(x, y, z, vp.getWidth(), vp.getHeight(), ref p);
			int left = 0, bottom = 0;
			vp.getLowerLeftCoord(ref left, ref bottom);
			return new System.Drawing.Point(left + (int)p.X, Graphics.Height - (bottom + (int)p.Y));
		}

		public static string Scene(params string[] lines)
		{
			string path = Path.GetTempFileName();
			File.WriteAllLines(path, lines);
			return path;
		}

		public void Dispose()
		{
			Form.Close();
			Form.Dispose();
		}
	}
}
