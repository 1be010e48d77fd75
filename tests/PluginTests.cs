/*
 * Tests scene open, add, save and plugin discovery, checking results through the names and boxes
 * in the graphics control's display world. Scenes are text files with one box per line: a name,
 * then min x y z, then max x y z. Plugins.SetContentsFromFile is expected to replace the scene and
 * ToolUI.SetContentsFromFile to add to it. Bad lines must be reported to the console and skipped,
 * and a scan must go on past an assembly whose base system throws.
 */
using System;
using System.IO;
using Havok.Graphics;
using Xunit;

namespace Havok.Tool.Tests
{
	/// A base system whose constructor throws, as a broken plugin assembly's may.
	public class BrokenBaseSystem : IBaseSystem, IDataEditor
	{
		/// <summary>
		/// Any attempt to create this type throws, so its empty members exist only to satisfy the
		/// two interfaces.
		/// </summary>
		public BrokenBaseSystem() { throw new InvalidOperationException("broken base system"); }
		public void getVersionInfo(ref string interfaceVersion, ref string sdkVersion) { }
		public void initBaseSystem(IntPtr baseSyncInfo, IntPtr graphicsInfo) { }
		public void quitBaseSystem() { }
		public void setDataSource(IDataSource source) { }
		public void editData(HavokReflectedObject data, string name) { }
	}

	public class PluginTests
	{
		/// <summary>
		/// Names come back in display world order, so each assertion checks count and order
		/// together.
		/// </summary>
		static string[] Names(hkgDisplayWorldCLR world)
		{
			string[] names = new string[world.getNumDisplayObjects()];
			for (int i = 0; i < names.Length; i++)
				names[i] = world.getDisplayObject(i).getName();
			return names;
		}

		[Fact]
		public void OpenReplacesTheSceneAndAddAddsToIt()
		{
			using (Viewer viewer = new Viewer())
			{
				string twoBoxes = Viewer.Scene("a 0 0 0 1 1 1", "b 2 0 0 3 1 1");
				viewer.Plugins.SetContentsFromFile(twoBoxes, false, 0, 0, false);
				// Opening the same two-box file twice must leave two objects, not four, because
				// open replaces the scene.
				viewer.Plugins.SetContentsFromFile(twoBoxes, false, 0, 0, false);
				Assert.Equal(new[] { "a", "b" }, Names(viewer.Graphics.m_displayWorldHKG));

				viewer.UI.SetContentsFromFile(Viewer.Scene("c 5 5 5 6 6 6"));
				Assert.Equal(new[] { "a", "b", "c" }, Names(viewer.Graphics.m_displayWorldHKG));
			}
		}

		[Fact]
		public void SaveWritesTheMetadataLineAndOpensAgain()
		{
			using (Viewer viewer = new Viewer())
			{
				// Negative and fractional values check that numbers survive the save and reload
				// unchanged.
				viewer.Plugins.SetContentsFromFile(Viewer.Scene("a 0 0 0 1 1 1", "b -2 0.5 0 3 1 1.25"), false, 0, 0, false);
				string saved = Path.GetTempFileName();
				viewer.Plugins.SaveContentsToFile(saved, IPlugin.ExportFormat.XML_PACKFILE, IPlugin.PlatformLayout.X64, true);
				Assert.StartsWith("# format XML_PACKFILE, layout X64", File.ReadAllText(saved));

				// Reading the file back must give only a and b, so the loader has to skip the
				// leading metadata line.
				viewer.Plugins.SetContentsFromFile(saved, false, 0, 0, false);
				hkgDisplayWorldCLR world = viewer.Graphics.m_displayWorldHKG;
				Assert.Equal(new[] { "a", "b" }, Names(world));
				hkgVector3CLR min = new hkgVector3CLR(), max = new hkgVector3CLR();
				world.getDisplayObject(1).getAABB(ref min, ref max);
				// Index 1 is b, because boxes keep their order from the file.
				Assert.Equal(new[] { -2f, 0.5f, 0f, 3f, 1f, 1.25f }, new[] { min.X, min.Y, min.Z, max.X, max.Y, max.Z });
			}
		}

		[Fact]
		public void ScanGoesOnPastAnAssemblyWhoseBaseSystemThrows()
		{
			// A fresh folder per run keeps stray DLLs from earlier runs out of the scan.
			string folder = Path.Combine(Path.GetTempPath(), "havok-tool-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			// Empty placeholders are created first so the listing order is known before contents
			// are chosen. files[0] then gets this test assembly with the throwing base system and
			// files[1] the box plugin, so the broken one is scanned first.
			File.WriteAllText(Path.Combine(folder, "a.dll"), "");
			File.WriteAllText(Path.Combine(folder, "b.dll"), "");
			string[] files = Directory.GetFiles(folder, "*.dll");  // the order the scan takes
			File.Copy(typeof(BrokenBaseSystem).Assembly.Location, files[0], true);
			File.Copy(Path.Combine("tools", "BoxPlugin.dll"), files[1], true);

			Plugins plugins = new Plugins();
			plugins.PopulateAll(folder, null);
			plugins.CreatePlugins();
			// The broken assembly yields no plugin and the box plugin yields one, so a count of 1
			// holds only if the scan continued past the throw.
			Assert.Equal(1, plugins.GetNumPlugins());
		}

		[Fact]
		public void MalformedLineIsReportedAsAnErrorAndSkipped()
		{
			using (Viewer viewer = new Viewer())
			{
				// The middle line has too few numbers and one that does not parse.
				viewer.Plugins.SetContentsFromFile(Viewer.Scene("a 0 0 0 1 1 1", "broken 1 2 x", "b 2 0 0 3 1 1"), false, 0, 0, false);
				Assert.Equal(new[] { "a", "b" }, Names(viewer.Graphics.m_displayWorldHKG));
				// ConsoleHas matches substrings, so the prefix and the offending line may appear
				// in one message or in two.
				Assert.True(viewer.ConsoleHas("[Error]"));
				Assert.True(viewer.ConsoleHas("broken 1 2 x"));
			}
		}
	}
}
