/*
 * Saves and loads the viewer's preferences in the current user's registry, under the same key
 * that ToolUI uses for ListenPort and Renderer, one sub key per folder. Values are stored as
 * strings; loadValue gives back the stored string, or the default when there is none.
 */
using Microsoft.Win32;

namespace Havok.Tool.UI
{
	public static class ToolUISettings
	{
		private static string s_folder = "";

		private static string folderKeyPath()
		{
			string hkroot = (System.IntPtr.Size > 4) ? "ManagedTools_x64" : "ManagedTools";
			return "Software\\Havok\\" + hkroot + "\\" + s_folder;
		}

		/// Chooses the sub key that the calls below read and write.
		public static void setFolder(string folder)
		{
			s_folder = folder;
		}

		public static void saveValue(string key, object value)
		{
			using (RegistryKey folderKey = Registry.CurrentUser.CreateSubKey(folderKeyPath()))
			{
				folderKey.SetValue(key, value.ToString());
			}
		}

		public static object loadValue(string key, object defaultValue)
		{
			using (RegistryKey folderKey = Registry.CurrentUser.OpenSubKey(folderKeyPath()))
			{
				return folderKey == null ? defaultValue : folderKey.GetValue(key, defaultValue);
			}
		}

		/// Removes every value saved in the current folder.
		public static void deleteCurrentFolder()
		{
			Registry.CurrentUser.DeleteSubKeyTree(folderKeyPath(), false);
		}
	}
}
