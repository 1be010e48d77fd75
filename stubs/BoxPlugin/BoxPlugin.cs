/*
 * Stand-in for the outside tool plugins that the viewer loads from its tools/ folder. It does
 * real work on a plain text scene, one box a line: "name minX minY minZ maxX maxY maxZ", or one
 * directional light a line: "light name dirX dirY dirZ" (lines starting with # are comments).
 * Each box becomes a display object in the viewer's world, each light a scene light of its light
 * manager; a picked box can be dragged; the Tweaker tab shows the box handed to it by a
 * double-click.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Havok.Graphics;

namespace Havok.Tool.BoxPlugin
{
	public class BoxBaseSystem : IBaseSystem
	{
		public void getVersionInfo(ref string interfaceVersion, ref string sdkVersion)
		{
			// Constants, so these are the versions this plugin was built against.
			interfaceVersion = VersionCheck.InterfaceVersion;
			sdkVersion = VersionCheck.SdkVersion;
		}

		public void initBaseSystem(IntPtr baseSyncInfo, IntPtr graphicsInfo) { }
		public void quitBaseSystem() { }
	}

	public class Box
	{
		public string m_name;
		public hkgDisplayObjectCLR m_object;
	}

	public class SceneLight
	{
		public string m_name;
		public hkgLightCLR m_light;
	}

	/// The camera hand-over of first-person mode: where it starts, where it looks and which way is up.
	public class FirstPersonController
	{
		public hkgVector3CLR m_position, m_direction, m_up;
	}

	public class BoxScenePlugin : IPlugin, IPluginUI, IPluginDisplay, IDataSource, IDisposable
	{
		readonly List<Box> m_boxes = new List<Box>();
		readonly List<SceneLight> m_lights = new List<SceneLight>();
		hkgDisplayWorldCLR m_world;
		IConsole m_console;
		ListBox m_boxList;
		Box m_selected;
		Box m_dragged;
		hkgVector3CLR m_dragOffset;
		GCHandle m_handedInstance, m_handedClass;
		public FirstPersonController m_firstPerson;
		public IPluginOwner m_owner;

		public void init() { }
		public void quit() { clearScene(); }
		public void step(float seconds) { }
		public bool isPlaying() { return false; }
		public void startDragDrop(string path) { }
		public void endDragDrop() { }

		/// Open replaces the scene; Add and a dropped file (dragIn) add to it.
		public void setContentsFromFile(string path, bool dragIn, int x, int y, bool prompt)
		{
			string text;
			try
			{
				text = File.ReadAllText(path);
			}
			catch (Exception ex)
			{
				report(IConsole.MessageType.MSG_ERROR, "Could not read " + path + ": " + ex.Message);
				return;
			}
			if (!dragIn)
			{
				clearScene();
			}
			readScene(text, path);
		}

		/// root points at the scene text, zero-terminated.
		public void setContentsFromMemory(IntPtr root, IntPtr vtableReg, bool copy, bool allowInstances)
		{
			clearScene();
			readScene(Marshal.PtrToStringAnsi(root), "memory");
		}

		public void updateContentsFromPackfile(byte[] data)
		{
			clearScene();
			readScene(Encoding.UTF8.GetString(data), "remote preview");
		}

		public void saveContentsToFile(string fileName, IPlugin.ExportFormat format, IPlugin.PlatformLayout layout, bool writeMeta)
		{
			string text = (writeMeta ? "# format " + format + ", layout " + layout + "\n" : "") + sceneText();
			File.WriteAllText(fileName, text);
			report(IConsole.MessageType.MSG_INFO, "Saved " + m_boxes.Count + " boxes to " + fileName);
		}

		/// Sends the scene as a preview listener reads it: a 4-byte size, then the scene text.
		public void serveContentsToHost(string hostName, int port, Label connectionStatusLabel, Form form)
		{
			byte[] data = Encoding.UTF8.GetBytes(sceneText());
			try
			{
				using (TcpClient client = new TcpClient(hostName, port))
				using (NetworkStream stream = client.GetStream())
				{
					stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
					stream.Write(data, 0, data.Length);
				}
				connectionStatusLabel.Text = "Sent " + m_boxes.Count + " boxes to " + hostName + ":" + port + ".";
			}
			catch (Exception ex)
			{
				connectionStatusLabel.Text = "Could not send to " + hostName + ":" + port + ": " + ex.Message;
			}
		}

		public void createFirstPersonController(hkgVector3CLR pos, hkgVector3CLR dir, hkgVector3CLR up)
		{
			m_firstPerson = new FirstPersonController { m_position = pos, m_direction = dir, m_up = up };
		}

		public void deleteFirstPersonController()
		{
			m_firstPerson = null;
		}

		void readScene(string text, string source)
		{
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				bool isLight = parts.Length == 5 && parts[0] == "light";
				int first = isLight ? 2 : 1;
				float[] v = new float[6];
				bool ok = isLight || parts.Length == 7;
				for (int j = 0; ok && j + first < parts.Length; j++)
				{
					ok = float.TryParse(parts[j + first], NumberStyles.Float, CultureInfo.InvariantCulture, out v[j]);
				}
				if (!ok)
				{
					report(IConsole.MessageType.MSG_ERROR, source + " line " + (i + 1) + ": expected 'name minX minY minZ maxX maxY maxZ' or 'light name dirX dirY dirZ', skipped: " + line);
					continue;
				}
				if (isLight)
				{
					SceneLight light = new SceneLight { m_name = parts[1], m_light = new hkgLightCLR() };
					hkgVector3CLR dir = new hkgVector3CLR();
					dir.set(v[0], v[1], v[2]);
					light.m_light.setType(hkgLightCLR.LightType.DIRECTIONAL);
					light.m_light.setDirection(dir);
					m_lights.Add(light);
					m_world.getLightManager().addLight(light.m_light);
					continue;
				}
				hkgVector3CLR min = new hkgVector3CLR(), max = new hkgVector3CLR();
				min.set(Math.Min(v[0], v[3]), Math.Min(v[1], v[4]), Math.Min(v[2], v[5]));
				max.set(Math.Max(v[0], v[3]), Math.Max(v[1], v[4]), Math.Max(v[2], v[5]));
				Box box = new Box { m_name = parts[0], m_object = new hkgDisplayObjectCLR(parts[0], min, max) };
				m_boxes.Add(box);
				m_world.addDisplayObject(box.m_object);
			}
			refreshList();
		}

		string sceneText()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Box box in m_boxes)
			{
				hkgVector3CLR min = new hkgVector3CLR(), max = new hkgVector3CLR();
				box.m_object.getAABB(ref min, ref max);
				sb.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6}\n", box.m_name, min.X, min.Y, min.Z, max.X, max.Y, max.Z);
			}
			foreach (SceneLight light in m_lights)
			{
				hkgVector3CLR dir = light.m_light.getDirection();
				sb.AppendFormat(CultureInfo.InvariantCulture, "light {0} {1} {2} {3}\n", light.m_name, dir.X, dir.Y, dir.Z);
			}
			return sb.ToString();
		}

		void clearScene()
		{
			foreach (Box box in m_boxes)
			{
				m_world.removeDisplayObject(box.m_object);
			}
			m_boxes.Clear();
			foreach (SceneLight light in m_lights)
			{
				m_world.getLightManager().removeLight(light.m_light);
			}
			m_lights.Clear();
			m_selected = null;
			m_dragged = null;
			refreshList();
		}

		void refreshList()
		{
			if (m_boxList != null)
			{
				m_boxList.Items.Clear();
				m_boxes.ForEach(b => m_boxList.Items.Add(b.m_name));
			}
		}

		void report(IConsole.MessageType type, string message)
		{
			if (m_console != null)
			{
				m_console.addMessage(type, "Boxes: " + message);
			}
		}

		Box findBox(hkgDisplayObjectCLR obj)
		{
			return m_boxes.Find(b => b.m_object == obj);
		}

		// IPluginUI
		public string getName() { return "Boxes"; }

		public void setParentControl(TabPage tabPage, IConsole console)
		{
			m_console = console;
			m_boxList = new ListBox();
			m_boxList.Dock = DockStyle.Fill;
			tabPage.Controls.Add(m_boxList);
			refreshList();
		}

		public void setParentMenu(MenuStrip menu)
		{
			ToolStripMenuItem boxesMenu = new ToolStripMenuItem("Boxes");
			boxesMenu.DropDownItems.Add("Clear scene", null, delegate { clearScene(); });
			menu.Items.Add(boxesMenu);
		}

		public void setNavigationToolBar(ToolStrip toolBar) { }
		public void setPluginOwner(IPluginOwner owner) { m_owner = owner; }
		public void restoreDefaultProperties() { }

		// IPluginDisplay
		public void setContext(hkgDisplayWorldCLR world, hkgDisplayContextCLR context, hkgWindowCLR window)
		{
			m_world = world;
		}

		public void preWorldRender(hkgViewportCLR viewport) { }
		public void postWorldRender(hkgViewportCLR viewport) { }

		/// Starts dragging the picked box, keeping the grab point under the mouse.
		public void objectPicked(PickInfo info, hkgVector3CLR worldPos)
		{
			m_dragged = findBox(info.m_object);
			if (m_dragged != null)
			{
				m_selected = m_dragged;
				hkgVector3CLR min = new hkgVector3CLR(), max = new hkgVector3CLR();
				m_dragged.m_object.getAABB(ref min, ref max);
				m_dragOffset.setSub(min, worldPos);
			}
		}

		public void objectMoved(hkgVector3CLR worldPos)
		{
			if (m_dragged == null)
			{
				return;
			}
			hkgVector3CLR min = new hkgVector3CLR(), max = new hkgVector3CLR();
			m_dragged.m_object.getAABB(ref min, ref max);
			hkgVector3CLR newMin = new hkgVector3CLR();
			newMin.setAdd(worldPos, m_dragOffset);
			max.sub(min);
			max.add(newMin);
			m_dragged.m_object.setAABB(newMin, max);
		}

		public void objectReleased()
		{
			m_dragged = null;
		}

		public hkgDisplayObjectCLR getSelectedDisplayObject()
		{
			return m_selected == null ? null : m_selected.m_object;
		}

		// IDataSource: the box itself and its type, as GC handles the tweaker resolves.
		public void getDataAndClassForObject(PickInfo info, ref HavokReflectedObject result)
		{
			Box box = findBox(info.m_object);
			if (box == null)
			{
				return;
			}
			m_selected = box;
			freeHandles();
			m_handedInstance = GCHandle.Alloc(box);
			m_handedClass = GCHandle.Alloc(typeof(Box));
			result.instance = GCHandle.ToIntPtr(m_handedInstance);
			result.klass = GCHandle.ToIntPtr(m_handedClass);
		}

		void freeHandles()
		{
			if (m_handedInstance.IsAllocated) m_handedInstance.Free();
			if (m_handedClass.IsAllocated) m_handedClass.Free();
		}

		public void Dispose()
		{
			freeHandles();
		}
	}

	/// The data editor: shows the name and box of the object it is handed.
	public class BoxTweaker : IDataEditor, IPluginUI
	{
		public TextBox m_text;

		public void setDataSource(IDataSource source) { }

		public void editData(HavokReflectedObject data, string name)
		{
			Box box = (Box)GCHandle.FromIntPtr(data.instance).Target;
			hkgVector3CLR min = new hkgVector3CLR(), max = new hkgVector3CLR();
			box.m_object.getAABB(ref min, ref max);
			m_text.Text = string.Format(CultureInfo.InvariantCulture, "{0}\r\nmin: {1} {2} {3}\r\nmax: {4} {5} {6}",
				name, min.X, min.Y, min.Z, max.X, max.Y, max.Z);
		}

		public string getName() { return "Tweaker"; }

		public void setParentControl(TabPage tabPage, IConsole console)
		{
			m_text = new TextBox();
			m_text.Multiline = true;
			m_text.ReadOnly = true;
			m_text.Dock = DockStyle.Fill;
			tabPage.Controls.Add(m_text);
		}

		public void setParentMenu(MenuStrip menu) { }
		public void setNavigationToolBar(ToolStrip toolBar) { }
		public void setPluginOwner(IPluginOwner owner) { }
		public void restoreDefaultProperties() { }
	}
}
