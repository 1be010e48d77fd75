/*
 * The contract between the viewer and its plugins: the interfaces Plugins matches by full name,
 * the console they write to, and the small data types handed between them.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Havok.Graphics;

namespace Havok.Tool
{
	/// Reports a step of a long task: what is being done and how far along (0 to 1).
	public delegate void toolProgressReportDelegate(string message, float progress);

	/// Where the viewer and the plugins write their messages.
	public interface IConsole
	{
		enum MessageType { MSG_SYSTEM, MSG_INFO, MSG_WARNING, MSG_ERROR }

		void addMessage(MessageType type, string message);
	}

	/// The host handed to UI plugins by SetOwnerOnPlugins.
	public interface IPluginOwner
	{
	}

	/// Created once per plugin assembly and version-checked against VersionCheck.
	public interface IBaseSystem
	{
		void getVersionInfo(ref string interfaceVersion, ref string sdkVersion);
		void initBaseSystem(IntPtr baseSyncInfo, IntPtr graphicsInfo);
		void quitBaseSystem();
	}

	/// A plugin that holds scene contents and takes the viewer's scene commands.
	public interface IPlugin
	{
		enum ExportFormat { BINARY_PACKFILE, TAGFILE, XML_PACKFILE }
		enum PlatformLayout { HOST, X86, X64 }

		void init();
		void quit();
		void step(float seconds);
		bool isPlaying();
		void setContentsFromFile(string path, bool dragIn, int x, int y, bool prompt);
		void setContentsFromMemory(IntPtr root, IntPtr vtableReg, bool copy, bool allowInstances);
		void updateContentsFromPackfile(byte[] data);
		void saveContentsToFile(string fileName, ExportFormat format, PlatformLayout layout, bool writeMeta);
		void serveContentsToHost(string hostName, int port, Label connectionStatusLabel, Form form);
		void startDragDrop(string path);
		void endDragDrop();
		void createFirstPersonController(hkgVector3CLR pos, hkgVector3CLR dir, hkgVector3CLR up);
		void deleteFirstPersonController();
	}

	/// A plugin with a tab, a menu and a place on the navigation toolbar.
	public interface IPluginUI
	{
		string getName();
		void setParentControl(TabPage tabPage, IConsole console);
		void setParentMenu(MenuStrip menu);
		void setNavigationToolBar(ToolStrip toolBar);
		void setPluginOwner(IPluginOwner owner);
		void restoreDefaultProperties();
	}

	/// A plugin that puts display objects in the world and follows picking.
	public interface IPluginDisplay
	{
		void setContext(hkgDisplayWorldCLR world, hkgDisplayContextCLR context, hkgWindowCLR window);
		void preWorldRender(hkgViewportCLR viewport);
		void postWorldRender(hkgViewportCLR viewport);
		void objectPicked(PickInfo info, hkgVector3CLR worldPos);
		void objectMoved(hkgVector3CLR worldPos);
		void objectReleased();
		hkgDisplayObjectCLR getSelectedDisplayObject();
	}

	/// A plugin that hands out the data behind a picked object.
	public interface IDataSource
	{
		void getDataAndClassForObject(PickInfo info, ref HavokReflectedObject result);
	}

	/// A data editor (tweaker) that shows the data of the picked object.
	public interface IDataEditor
	{
		void setDataSource(IDataSource source);
		void editData(HavokReflectedObject data, string name);
	}

	/// An object's data and its class, as a data source hands them out; zero when there are none.
	public struct HavokReflectedObject
	{
		public IntPtr instance;
		public IntPtr klass;
	}

	/// What GraphicsControl.pick found under the mouse.
	public class PickInfo
	{
		public hkgDisplayObjectCLR m_object;
		public int m_geomIndex;
		public int m_faceSetIndex;
		public int m_facePrimIndex;
		public int m_faceIndex;
		public int[] m_vertexIndices = new int[3];
		public hkgVector3CLR m_localPos;
		public int m_closestVert;
	}

	/// One loaded plugin assembly, as Plugins.Populate records it.
	public class PluginAssembly
	{
		public Assembly assm;
		public IBaseSystem baseSystem;
		public bool baseSystemIsPluginToo;
		public bool baseSystemIsTweakerToo;
		public ArrayList pluginTypes;
		public ArrayList pluginInterfaceTypeIndices;
		public ArrayList tweakerInterfaceTypeIndices;
	}

	/// The interface and SDK versions that plugins' base systems must report.
	public static class VersionCheck
	{
		public const string InterfaceVersion = "1.0";
		public const string SdkVersion = "1.0";

		public static void getVersionInfo(ref string interfaceVersion, ref string sdkVersion)
		{
			interfaceVersion = InterfaceVersion;
			sdkVersion = SdkVersion;
		}
	}
}
