/*
 * Loads each .dll in a folder and records, as a PluginAssembly in m_pluginAssemblies, every
 * assembly whose concrete types implement IPlugin or IDataEditor, matching interfaces by full
 * name. m_assembliesWithPlugins and m_assembliesWithTweakers hold positions into that list. The
 * first IBaseSystem type of such an assembly is created and initialized at load time, while other
 * types stay as Type objects until CreatePlugins or CreateTweakers instantiates them. StartPlugins
 * and StartTweakers hand instances their display context, tab, menu and console, and the other
 * methods forward host commands to the plugins in list order. Cleanup comes last and quits plugins
 * and data editors before their base systems.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Havok.Graphics;


namespace Havok.Tool
{
	/// Maintains a list of plugins gleamed from the set of .DLL files in a particular directory.
	/** First, create a Plugins object. Next, call Populate(path, progressReporter) on it, such
		as Populate("Plugins\", MainForm.updateProgress). This will populate a list of Assembly objects representing
		all of the .DLL files in the directory we specified. Those Assembly objects will be filtered to include only
		those Assemblies with objects in them that have the IPlugin or IBaseSPlugin interfaces. We'll iterate through
		all of those interfaces in the .DLLs looking for one that implements IBaseSystem, then instantiating it if it
		exists. Finally, the precise interface objects that implement IPlugin or IBaseSystem will be extracted and a count
		of IPlugins and IBaseSystems will be shown. If any IBaseSystem interfaces were found in a .DLL, they are immediately
		passed the baseSyncInfo and graphicsSystemInfo necessary to operate.

		At this point,we can iterate through the collection of m_pluginAssemblies and look for those that contain IPlugins.
		From this, we can create instances of each IPlugin into an array of IPlugin objects by using CreateInstance() with
		the type from the plugin object.

		Cleanup() should be called to release these plugin instances, or when destroying Plugins. */
	public class Plugins
	{
	/// <summary>
	/// All five lists start empty and are only appended to by Populate and the Create methods.
	/// </summary>
	public Plugins()
	{
		m_pluginAssemblies = new ArrayList();
		m_assembliesWithPlugins = new ArrayList();
		m_assembliesWithTweakers = new ArrayList();
		m_pluginInstances = new ArrayList();
		m_tweakerInstances = new ArrayList();
	}

	/// <summary>
	/// Runs at an undetermined time on the finalizer thread; if Cleanup already ran,
	/// m_pluginAssemblies is null and this call tears nothing down.
	/// </summary>
	~Plugins()
	{
		Cleanup();
	}

/// Given a path to a directory of files holding IPlugins, populate a Plugins object.
	public void PopulateAll( String path, toolProgressReportDelegate progress )
	{
		// Stored before the scan, so it is kept even when the folder cannot be read.
		m_lastPlugPath = path;

		try
		{
			// A missing folder throws here and is caught below, leaving all lists unchanged; an
			// exception escaping Populate skips that file only, and later files are still checked.
			string[] files = System.IO.Directory.GetFiles( path, "*.dll" );

			int iterationCount = 0;
			foreach ( string fileName in files )
			{
				if ( progress != null )
				{
					// Keeps only the part after the last backslash, e.g. "Plugins\\Foo.dll" gives
					// "Foo.dll"; with no backslash LastIndexOf returns -1 and the whole name is
					// used.
					int lastSlash = fileName.LastIndexOf( '\\' );
					string justFileName = fileName.Substring( lastSlash > 0 ? lastSlash+1 : 0);
					String progressString = "Checking DLL: " + justFileName;
					// The fraction is reported before the file is processed, so 4 files report 0,
					// 0.25, 0.5 and 0.75 and never 1.
					progress( progressString, (float)iterationCount / (float)files.Length );
				}

				try
				{
					Populate( fileName );
				}
				catch ( Exception ex )
				{
					System.Console.WriteLine( fileName );
					System.Console.WriteLine( ex.Message );
				}
				iterationCount += 1;
			}
		}
		// squish any failed searches, like not being able to find the directory specified.
		catch ( Exception ex )
		{
			System.Console.WriteLine( ex.Message );
		}
	}


	/// filter for use in the FindInterfaces call below
	///
	/** Basically, we give it some filter... G. In this case, the filter specifies that we only return
		classes that extend a particular interface (since there is not currently support in .NET for interface
		inheritance from multiple interfaces. This may be outdated as of version 2.0 of the .NET framework.) */
	public static Boolean MyInterfaceFilter( Type typeObj, Object criteriaObj )
	{
		// FindInterfaces calls this once per interface the type implements, inherited ones
		// included, and this compares full type names. Any interface with the same full name
		// matches, whichever assembly it was loaded from.
		if( typeObj.ToString() == criteriaObj.ToString() )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// Add an assembly to m_plugins, filtering for IPlugin sub interfaces, if any.
	/** This function takes the path of an assembly file.
		It then loads it and checks for IPlugin interfaces, keeping references which are later instantiated
		into IPlugin objects with CreateInstance(). */
	public void Populate( string assmName )
    {
		// The assembly is recorded only if at least one concrete type implements IPlugin or
		// IDataEditor; an assembly with only an IBaseSystem type is loaded but neither recorded
		// nor initialized.
		Assembly a;

		// load the assembly. may fail
		try
		{
			// A file that is not a loadable assembly is logged and skipped.
			a = Assembly.LoadFrom( assmName );
		}
		catch ( Exception ex )
		{
			System.Console.WriteLine( ex.Message );
			return;
		}

		if ( a == null )
		{
			return;
		}

		// get the base class interface versions as strings
		string baseInterfaceVersion = null;
		string baseSdkVersion = null;
		// The host's own interface and SDK version strings, compared below with those reported by
		// the plugin's base system.
		VersionCheck.getVersionInfo( ref baseInterfaceVersion, ref baseSdkVersion );

		// iterate over the assembly's types, seeking IPlugin subclasses.
		ArrayList pluginTypes = new ArrayList();
		// Starts empty so that a GetTypes failure leaves the loop below with no work, and the
		// assembly then goes unrecorded.
		Type[] typeObjs = new Type[0];

		try
		{
			typeObjs = a.GetTypes();
		}
		catch(Exception ex)
		{
			System.Console.WriteLine("Could not load assembly "+ assmName + ". Ignoring");
			System.Console.WriteLine("Error was : " + ex.Message);
		}

		// Only the first concrete IBaseSystem type found is kept. A later one is handled as an
		// ordinary plugin type if it also implements IPlugin or IDataEditor.
		Type baseSystemType = null;

		// create the "Filter Criteria" into
		TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );

		// now we have to make sure we have one type that implements the baseSystem interface, if we have one
		String iPluginFilterCriteria = "Havok.Tool.IPlugin";
		String iDataEditorFilterCriteria = "Havok.Tool.IDataEditor";
		String baseSystemTypeFilterCriteria = "Havok.Tool.IBaseSystem";

		// Set when the base system type itself implements IPlugin or IDataEditor, so its single
		// instance is reused instead of creating a second one.
		bool baseSystemIsPluginToo = false;
		bool baseSystemIsTweakerToo = false;
		bool hasIPlugins = false;

		// to store indices into pluginTypes
		ArrayList pluginInterfaceTypeIndices = new ArrayList();
		// Both lists hold positions in pluginTypes; a type implementing both interfaces has the
		// same position in each.
		ArrayList tweakerInterfaceTypeIndices = new ArrayList();

		// for each class in the .NET
		for ( int i=0; i < typeObjs.Length; i++ )
		{
			// if we have a class we can instantiate
			if ( typeObjs[i].IsAbstract == false )
			{
				// The IsAbstract test above also excludes interfaces, since they are abstract.
				Type[] baseTypeObjs = typeObjs[i].FindInterfaces(MyFilter, baseSystemTypeFilterCriteria );

				// look for basesystem implementor
				Boolean baseSystemImplementor = (baseTypeObjs.Length > 0 && baseSystemType == null );
				// True for one type at most per assembly, because baseSystemType is set on the
				// first match.
				if ( baseSystemImplementor )
				{
					baseSystemType = typeObjs[i];
				}

				// iterate over the two types, collecting them as we go.
				Type[] pluginTypeObjs = typeObjs[i].FindInterfaces(MyFilter, iPluginFilterCriteria );
				Type[] dataEditorTypeObjs = typeObjs[i].FindInterfaces(MyFilter, iDataEditorFilterCriteria );

				// if we have any, add them!
				if( pluginTypeObjs.Length > 0 || dataEditorTypeObjs.Length > 0 )
				{
					// Counts the base system type too, so an assembly whose only such type is the
					// base system still gets its base system created.
					hasIPlugins = true;

					// if this is the default base system, we have to handle it separately
					if ( baseSystemImplementor )
					{
						// i dont think this check is necessary, since we have maxType inheriting from IPlugin, and if we were only IPlugins,
						// then we'd find IPlugins in the ancestor tree in FindInterfaces
						baseSystemIsPluginToo = pluginTypeObjs.Length > 0;
						baseSystemIsTweakerToo = dataEditorTypeObjs.Length > 0;
					}
					// other interface supplier types can exist without impacting anything else.
					else
					{
						pluginTypes.Add( typeObjs[i] );

						if( pluginTypeObjs.Length > 0 )
						{
							// The position of the type just added, e.g. the third type added gets
							// 2.
							pluginInterfaceTypeIndices.Add( pluginTypes.Count-1 );
						}

						if( dataEditorTypeObjs.Length > 0 )
						{
							tweakerInterfaceTypeIndices.Add( pluginTypes.Count-1 );
						}
					}

				}
			}
		}

		// create the base system and run it.
		// ack, a special interface!
		IBaseSystem baseSystemInstance = null;
		// Creating the instance needs a public parameterless constructor.
		if ( hasIPlugins && baseSystemType != null)
		{
			// check the base class interface version
			baseSystemInstance = (IBaseSystem) Activator.CreateInstance( baseSystemType );
			string baseSystemInterfaceVersion = null;
			string baseSystemSdkVersion = null;
			baseSystemInstance.getVersionInfo( ref baseSystemInterfaceVersion, ref baseSystemSdkVersion );

			// A version mismatch only warns; loading carries on.
			if( baseSystemInterfaceVersion != baseInterfaceVersion || baseSystemSdkVersion != baseSdkVersion )
			{
				string warning = string.Format("Found interface version [{0}], sdk [{1}] in plugin [{2}] but main interface assm is [{3}], sdk [{4}]. Could lead to odd behavior or crashes.",
					baseSystemInterfaceVersion, baseSystemSdkVersion, assmName, baseInterfaceVersion, baseSdkVersion );

				// The modal box pauses the scan until dismissed, once per mismatched assembly.
				MessageBox.Show( warning, "Havok Plugin Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				System.Console.WriteLine( warning );
			}

			// this should really be in Start() but we have to wait for it even to be a plugin object.
			// for the above plugin checker to be able to sniff out the IPlugin interface needed.
			try
			{
				// Gives the base system the graphics layer's shared pointers, then registers it
				// with hkgSystemCLR. If either step throws, the whole assembly is skipped, and
				// none of its plugin types are ever created.
				baseSystemInstance.initBaseSystem(
										hkgBaseSystemCLR.getBaseSyncInfoAsStaticPtr(),
										hkgSystemCLR.getGraphicsInfoAsStaticPtr() );

				hkgSystemCLR.addSystemReference( baseSystemInstance );
			}
			catch(Exception ex)
			{
				System.Console.WriteLine( assmName );
				System.Console.WriteLine(ex.Message);
				return;
			}
		}

		// Built even for assemblies that are not kept; the test below decides.
		PluginAssembly pluginAssembly = new PluginAssembly();
		pluginAssembly.assm = a;
		pluginAssembly.baseSystem = baseSystemInstance;
		pluginAssembly.baseSystemIsPluginToo = baseSystemIsPluginToo;
		pluginAssembly.baseSystemIsTweakerToo = baseSystemIsTweakerToo;
		pluginAssembly.pluginTypes = pluginTypes;
		pluginAssembly.pluginInterfaceTypeIndices = pluginInterfaceTypeIndices;
		pluginAssembly.tweakerInterfaceTypeIndices = tweakerInterfaceTypeIndices;

		// if we found basesystems or INTERFACES (and the assembly loaded)
        if (pluginAssembly.baseSystem != null || (pluginAssembly.pluginTypes != null && pluginAssembly.pluginTypes.Count > 0) )
		{
			// The index lists below store this entry's position, so m_pluginAssemblies must not be
			// reordered or have items removed while they are used.
			m_pluginAssemblies.Add( pluginAssembly );

			// record indices or set boolean properties
			if( pluginAssembly.pluginInterfaceTypeIndices.Count > 0 || pluginAssembly.baseSystemIsPluginToo )
			{
				// Count-1 is the position of the entry added just above.
				m_assembliesWithPlugins.Add( m_pluginAssemblies.Count-1 );
			}

			// record indices or set boolean properties
			if( pluginAssembly.tweakerInterfaceTypeIndices.Count > 0 || pluginAssembly.baseSystemIsTweakerToo )
			{
				// add in the index, one before count, since we added prior
				m_assembliesWithTweakers.Add( m_pluginAssemblies.Count-1 );
			}
		}
	}

	/// This should pretty much just say... to the world "PluginHost: CLR: I'm gone. Either save or delete.".
	/** Inter-op like this is not fun at all, thanks to the infamous garbage collector, which is nondeterministic,
		causing those C-spoiled programmers like myself to experience some headaches. ;) */
	public void Cleanup ()
	{
		// Plugins and data editors go first because DeletePlugins and DeleteTweakers read
		// m_pluginAssemblies to recognize base-system instances, and those instances must quit as
		// plugins before quitBaseSystem.
		if ( m_pluginAssemblies != null )
		{
			DeletePlugins();
			DeleteTweakers();

			foreach( PluginAssembly pa in m_pluginAssemblies )
			{
				// assemblies holding only plugin types have no base system
				if ( pa.baseSystem == null )
				{
					continue;
				}

				// order is important, if the base system is also a plugin or tweaker,
				// then we better quit it first
				pa.baseSystem.quitBaseSystem();
				// Unregisters what Populate registered with addSystemReference.
				hkgSystemCLR.removeSystemReference( pa.baseSystem );

				// Base systems that double as a plugin or data editor were skipped by the Delete
				// methods, so they are disposed here, after quitBaseSystem; other base systems are
				// not disposed.
				if( pa.baseSystemIsPluginToo || pa.baseSystemIsTweakerToo )
				{
					Type baseType = pa.baseSystem.GetType();
					if ( typeof(System.IDisposable).IsAssignableFrom( baseType ) )
					{
						((IDisposable)pa.baseSystem).Dispose();
					}
				}
			}
		}

		// A null list makes any later call, including the finalizer's, skip the teardown.
		m_pluginAssemblies = null;
	}


	/// Create the UI for a parent form region, and create IPlugin instances
	public void StartPlugins( TabControl parentTabControl, MenuStrip menu, GraphicsControl graphicsControl, IConsole errorConsole, ToolStrip navigationToolBar )
	{
		// create a plugin instance for each plugin
		CreatePlugins();

		// set up the context for the world to live.
		SetDisplayContextOnPlugins( graphicsControl.m_displayWorldHKG, graphicsControl.m_windowHKG );

		// now world context should be set and we can set the parent too
		// which causes the plugin to initialize its tab items, which should be after the world is initialized.
		SetParentUIOnPlugins( parentTabControl, menu, errorConsole, navigationToolBar );

		// lastly, call init
		for( int i = 0; i < m_pluginInstances.Count; i++ )
		{
			// init runs only after every plugin has its display context and tab, so a plugin's
			// init can rely on both.
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			plugin.init();
		}
	}

	/// <summary>
	/// Unlike StartPlugins, this sets no display context, no navigation toolbar and calls no init.
	/// </summary>
	public void StartTweakers( TabControl parentTabControl, MenuStrip menu, IConsole errorConsole )
	{
		// create a Tweaker instance for each Tweaker
		CreateTweakers();

		// now we can set the parent too. This calls the init of IPluginUI
		SetParentUIOnTweakers( parentTabControl, menu, errorConsole );
	}


	/// instantiate the plugin objects the plugin interfaces point to. this is done (as above) to avoid nondeterministic garbage collection issues,
	/// letting us dispose of things in a determistic fashion
	public void CreatePlugins()
	{
		// Appends without clearing, so a second call before DeletePlugins adds a second set of
		// instances. Order is by assembly in load order, with an assembly's base system before its
		// other types.
		for( int i= 0; i < m_assembliesWithPlugins.Count; i++ )
		{
			int pluginAssemblyIndex = (int) m_assembliesWithPlugins[ i ];
			PluginAssembly pluginAssembly = (PluginAssembly) m_pluginAssemblies[ pluginAssemblyIndex ];

			if( pluginAssembly.baseSystemIsPluginToo )
			{
				// The same object that Populate created and initialized, not a new instance.
				m_pluginInstances.Add( (IPlugin) pluginAssembly.baseSystem );
			}

			for( int t=0; t < pluginAssembly.pluginInterfaceTypeIndices.Count; t++ )
			{
				int pluginTypesIndex = (int) pluginAssembly.pluginInterfaceTypeIndices[t];
				// One new instance per call via the type's public parameterless constructor.
				m_pluginInstances.Add( (IPlugin) Activator.CreateInstance( (Type) pluginAssembly.pluginTypes[pluginTypesIndex] ) );
			}
		}
	}

	/// instantiate the Tweaker objects the Tweaker interfaces point to. this is done (as above) to avoid nondeterministic garbage collection issues,
	/// letting us dispose of things in a determistic fashion
	public void CreateTweakers()
	{
		// Same pattern as CreatePlugins, using the data editor indices and the
		// baseSystemIsTweakerToo flag.
		for( int i= 0; i < m_assembliesWithTweakers.Count; i++ )
		{
			int pluginAssemblyIndex = (int) m_assembliesWithTweakers[ i ];
			PluginAssembly pluginAssembly = (PluginAssembly) m_pluginAssemblies[ pluginAssemblyIndex ];

			if( pluginAssembly.baseSystemIsTweakerToo )
			{
				m_tweakerInstances.Add( (IDataEditor) pluginAssembly.baseSystem );
			}

			for( int t=0; t < pluginAssembly.tweakerInterfaceTypeIndices.Count; t++ )
			{
				int pluginTypesIndex = (int) pluginAssembly.tweakerInterfaceTypeIndices[t];
				m_tweakerInstances.Add( (IDataEditor) Activator.CreateInstance( (Type) pluginAssembly.pluginTypes[pluginTypesIndex] ) );
			}
		}
	}


	/// get the number of plugins
	public int GetNumPlugins()
	{
		// Zero until CreatePlugins runs and again after DeletePlugins.
		return m_pluginInstances.Count;
	}

	/// get the number of tweakers
	public int GetNumTweakers()
	{
		return m_tweakerInstances.Count;
	}

	/// Get the i'th plugin instance
	public IPlugin GetPlugin( int i )
	{
		// i must lie in 0 to GetNumPlugins()-1, or ArrayList throws ArgumentOutOfRangeException.
		return (IPlugin) m_pluginInstances[i];
	}

	/// Get the i'th tweaker
	public IDataEditor GetTweaker( int i )
	{
		return (IDataEditor) m_tweakerInstances[i];
	}


	/// Set the data source of all plugins
	public void SetContentsFromMemory( IntPtr root, IntPtr vtableReg, bool copy, bool allowInstances )
	{
		// Each plugin gets the same pointers and flags, in list order.
		for( int i= 0; i < m_pluginInstances.Count; i++ )
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			plugin.setContentsFromMemory( root, vtableReg, copy, allowInstances );
		}
	}

	/// Set the data source of all plugins
	public void SetContentsFromFile( string path, bool dragIn, int x, int y, bool prompt )
	{
		for( int i= 0; i < m_pluginInstances.Count; i++ )
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			plugin.setContentsFromFile( path, dragIn, x, y, prompt );
		}
	}

	/// Serve the data source of all plugins
	public void ServeContentsToHost( String hostName, int port, Label connectionStatusLabel, Form form )
	{
		// Every plugin is given the same host, port, label and form.
		for( int i= 0; i < m_pluginInstances.Count; i++ )
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			plugin.serveContentsToHost( hostName, port, connectionStatusLabel, form );
		}
	}


	/// set the contents of all plugins from file
	public void SaveContentsToFile( String fileName, IPlugin.ExportFormat format, IPlugin.PlatformLayout layout, bool writeMeta )
	{
		// Each plugin is called with the same file name, in list order.
		for( int i= 0; i < m_pluginInstances.Count; i++ )
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			plugin.saveContentsToFile( fileName, format, layout, writeMeta );
		}
	}


	/// true as soon as one plugin reports that it is playing
	public bool IsPlaying()
	{
		bool isPlaying=false;

		for( int i= 0; i < m_pluginInstances.Count; i++ )
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			// Because || short-circuits, plugins after the first playing one are not asked; an
			// empty list gives false.
			isPlaying = isPlaying || plugin.isPlaying();
		}

		return isPlaying;
	}

	/// end drag drop in all plugins
	public void EndDragDropTargets()
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			// Every plugin is called, with no check for whether startDragDrop was called before.
			plugin.endDragDrop();
		}
	}

	/// begin drag drop in all plugins
	public void ShowDragDropTargets( string path )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			// Every plugin is offered the same path.
			plugin.startDragDrop( path );
		}
	}


	/// create the fancy first person controller camera
	public void CreateFirstPersonViewer( hkgVector3CLR pos, hkgVector3CLR dir, hkgVector3CLR up )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			// Every plugin receives the same three vectors.
			plugin.createFirstPersonController( pos, dir, up );
		}
	}

	// delete first person controller camera
	public void DeleteFirstPersonViewer()
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			plugin.deleteFirstPersonController();
		}
	}

	/// push data to plugins
	public void UpdateContentFromPackfile( byte[] data )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			// The same byte array is passed to every plugin, one after another.
			plugin.updateContentsFromPackfile( data );
		}
	}


	/// some more plugin interfaces for the filter.
	/// basically just casting the results of the IPluginDisplay test to non-null forms we're content with.
	public void SetDisplayContextOnPlugins( hkgDisplayWorldCLR displayWorld, hkgWindowCLR window )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			// see if the plugin instance is a display plugin, pathway one
			String iPluginDisplayFilterCriteria = "Havok.Tool.IPluginDisplay";
			TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
			// Display support is found by interface name through reflection, once per plugin on
			// every call.
			Type[] typeObjs = m_pluginInstances[i].GetType().FindInterfaces( MyFilter, iPluginDisplayFilterCriteria );

			if( typeObjs.Length > 0 )
			{
				IPluginDisplay pluginD = (IPluginDisplay) m_pluginInstances[i];
				// Each display plugin gets its own context wrapper, disposed as soon as setContext
				// returns.
				using ( hkgDisplayContextCLR context = window.getContext() )
				{
					pluginD.setContext( displayWorld, context, window );
				}
			}
		}
	}


	/// For example, to have a grid's display world item up front.
	public void FirePreWorldRender( hkgViewportCLR view )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			// see if the plugin instance is a display plugin, pathway one
			String iPluginDisplayFilterCriteria = "Havok.Tool.IPluginDisplay";
			TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
			// Runs before the world is drawn, and only for plugins implementing IPluginDisplay.
			Type[] typeObjs = m_pluginInstances[i].GetType().FindInterfaces( MyFilter, iPluginDisplayFilterCriteria );

			if( typeObjs.Length > 0 )
			{
				IPluginDisplay pluginD = (IPluginDisplay) m_pluginInstances[i];
				pluginD.preWorldRender( view );
			}
		}
	}


	/// For example, to have a grid's display world item in the back.
	public void FirePostWorldRender( hkgViewportCLR view )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			// see if the plugin instance is a display plugin, pathway one
			String iPluginDisplayFilterCriteria = "Havok.Tool.IPluginDisplay";
			TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
			// Runs after the world is drawn, and only for plugins implementing IPluginDisplay.
			Type[] typeObjs = m_pluginInstances[i].GetType().FindInterfaces( MyFilter, iPluginDisplayFilterCriteria );

			if( typeObjs.Length > 0 )
			{
				IPluginDisplay pluginD = (IPluginDisplay) m_pluginInstances[i];
				pluginD.postWorldRender( view );
			}
		}
	}


	/// This sets the owner on all UI plugins so they can call methods back on the owner, such as the render target scene for swatches.
	public void SetOwnerOnPlugins( IPluginOwner owner )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			// see if the plugin instance is a display plugin, pathway one
			String iPluginUIFilterCriteria = "Havok.Tool.IPluginUI";
			TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
			// Only plugin instances are checked here; data editors never receive an owner.
			Type[] typeObjs = m_pluginInstances[i].GetType().FindInterfaces( MyFilter, iPluginUIFilterCriteria );

			if( typeObjs.Length > 0 )
			{
				IPluginUI pluginUI = (IPluginUI) m_pluginInstances[i];
				pluginUI.setPluginOwner( owner );
			}
		}
	}


	/// Set the parent control used by this plugin for our main tab.
	public void SetParentUIOnPlugins( TabControl parentCtrl, MenuStrip parentMenu, IConsole errorConsole, ToolStrip navigationToolBar )
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			// see if the plugin instance is a display plugin, pathway one
			String iPluginUIFilterCriteria = "Havok.Tool.IPluginUI";
			TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
			Type[] typeObjs = m_pluginInstances[i].GetType().FindInterfaces( MyFilter, iPluginUIFilterCriteria );

			if( typeObjs.Length > 0 )
			{
				IPluginUI pluginUI = (IPluginUI) m_pluginInstances[i];
				String pluginName = pluginUI.getName();
				// Adds one tab per UI plugin, in plugin order, titled with the plugin's getName.
				TabPage tabPage = AddPlugTab( parentCtrl, pluginName );
				pluginUI.setParentControl( tabPage, errorConsole );
				pluginUI.setParentMenu( parentMenu );
				pluginUI.setNavigationToolBar( navigationToolBar );
			}
		}
	}

	/// Set the parent control used by this Tweaker for the Tweaker tab.
	public void SetParentUIOnTweakers( TabControl parentCtrl, MenuStrip parentMenu, IConsole errorConsole )
	{
		for( int i=0; i < m_tweakerInstances.Count; i++)
		{
			// see if the plugin instance is a display plugin, pathway one
			String iPluginUIFilterCriteria = "Havok.Tool.IPluginUI";
			TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
			// Data editors that do not implement IPluginUI get no tab or menu.
			Type[] typeObjs = m_tweakerInstances[i].GetType().FindInterfaces( MyFilter, iPluginUIFilterCriteria );

			// this will wait until they all call to act as plugins
			if( typeObjs.Length > 0 )
			{
				IPluginUI tweakerUI = (IPluginUI) m_tweakerInstances[i];
				String tweakerName = tweakerUI.getName();
				// Same as for plugins, but no navigation toolbar is given.
				TabPage tabPage = AddPlugTab( parentCtrl, tweakerName );
				tweakerUI.setParentControl( tabPage, errorConsole );
				tweakerUI.setParentMenu( parentMenu );
			}
		}
    }

	/// restore default properties. Used when toggling OpenGL mode and need to fix various properties
	public void RestorePluginDefaultProperties()
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			// see if the plugin instance is a display plugin, pathway one
			String iPluginUIFilterCriteria = "Havok.Tool.IPluginUI";
			TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
			// Only plugin instances are reset; data editors are not.
			Type[] typeObjs = m_pluginInstances[i].GetType().FindInterfaces( MyFilter, iPluginUIFilterCriteria );

			if( typeObjs.Length > 0 )
			{
				IPluginUI pluginUI = (IPluginUI) m_pluginInstances[i];
				pluginUI.restoreDefaultProperties();
			}
		}
	}


	/// delete all plugins, including potentially the base system. The base system should still have been kept alive by their TabPage
	public void DeletePlugins()
	{
		for( int i=0; i < m_pluginInstances.Count; i++)
		{
			// let the plugin remove any data it maintains
			IPlugin plugin = (IPlugin) m_pluginInstances[i];
			// quit is called on every plugin, including one that is also a base system.
			plugin.quit();

			// then see if this instance is also the base system.
			// if it is, we can skip out and have confidence the plugin will still live by virtue of its tabPage being pushed to the parent
			bool foundPluginInIPluginArray = false;
			// Reference comparison finds whether this instance is some assembly's base system;
			// Cleanup disposes those later, after quitBaseSystem.
			for( int j = 0; j < m_assembliesWithPlugins.Count; j++ )
			{
				int pluginAssmIndex = (int) m_assembliesWithPlugins[j];
				PluginAssembly pluginAssembly = (PluginAssembly) m_pluginAssemblies[ pluginAssmIndex ];
				if( pluginAssembly.baseSystemIsPluginToo &&
					pluginAssembly.baseSystem == plugin )
				{
					foundPluginInIPluginArray = true;
					break;
				}
			}

			if( !foundPluginInIPluginArray )
			{
				// see if the plugin instance is a display plugin, pathway one
				String iDisposableFilterCriteria = "System.IDisposable";
				TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
				// IDisposable is detected by interface name, the same way as the plugin
				// interfaces.
				Type[] typeObjs = m_pluginInstances[i].GetType().FindInterfaces( MyFilter, iDisposableFilterCriteria );

				if( typeObjs.Length > 0 )
				{
					IDisposable disposablePlugin = (IDisposable) m_pluginInstances[i];
					disposablePlugin.Dispose();
				}
			}
		}

		// Only instances are dropped; the assembly records stay, so CreatePlugins can build new
		// instances.
		m_pluginInstances.Clear();
	}

	/// delete all Tweakers, including potentially the base system.
	public void DeleteTweakers()
	{
		for( int i=0; i < m_tweakerInstances.Count; i++)
		{
			bool foundTweakerInIBaseTweakerArray = false;
			// just in case, would normally get deleted when the tabControl did
			IDataEditor tweaker = (IDataEditor) m_tweakerInstances[i];
			// Data editors get no quit call; clearing the data source is their only shutdown step
			// before Dispose.
			tweaker.setDataSource( null );

			// for maintained object collection of those assemblies that passed the basic check for possible 
			// IPluginBase extensions
			for( int j = 0; j < m_assembliesWithTweakers.Count; j++ )
			{
				int pluginAssmIndex = (int) m_assembliesWithTweakers[j];
				PluginAssembly tweakerAssembly = (PluginAssembly) m_pluginAssemblies[ pluginAssmIndex ];

				// Same base-system test as in DeletePlugins, using the data editor flag.
				if( tweakerAssembly.baseSystemIsTweakerToo &&
					tweakerAssembly.baseSystem == tweaker )
				{
					foundTweakerInIBaseTweakerArray = true;
					break;
				}
			}

			if( !foundTweakerInIBaseTweakerArray )
			{
				// see if the plugin instance is a display plugin, pathway one
				String iDisposableFilterCriteria = "System.IDisposable";
				TypeFilter MyFilter = new TypeFilter( MyInterfaceFilter );
				Type[] typeObjs = m_tweakerInstances[i].GetType().FindInterfaces( MyFilter, iDisposableFilterCriteria );

				if( typeObjs.Length > 0 )
				{
					IDisposable disposableTweaker = (IDisposable) m_tweakerInstances[i];
					disposableTweaker.Dispose();
				}
			}
		}

		// As with plugins, assembly records are kept and only instances are dropped.
		m_tweakerInstances.Clear();
	}


	// dynamic allocation of new tabs for plugs and edits.
	public TabPage AddPlugTab ( TabControl tabControl, string name )
	{
		// Every page gets the same position, size and TabIndex; the name becomes e.g. "Foo" to
		// "Foo_TabPage", and a repeated name adds a second tab.
		TabPage page = new TabPage();
		page.Location = new System.Drawing.Point(4, 22);
		page.Name = name + "_TabPage";
		page.Padding = new System.Windows.Forms.Padding(3);
		page.Size = new System.Drawing.Size(317, 520);
		page.TabIndex = 1;
		page.Text = name;
		page.UseVisualStyleBackColor = true;

		tabControl.Controls.Add(page);

		return page;
	}


	/// <summary>
	/// PluginAssembly records in load order; the next two lists hold int positions into this list.
	/// </summary>
	public ArrayList				m_pluginAssemblies;
	public ArrayList				m_assembliesWithPlugins;
	public ArrayList				m_assembliesWithTweakers;

	/// <summary>
	/// Plugin instances as IPlugin, in the order CreatePlugins added them.
	/// </summary>
	ArrayList						m_pluginInstances;
	/// <summary>
	/// Data editor instances as IDataEditor, in the order CreateTweakers added them.
	/// </summary>
	ArrayList						m_tweakerInstances;

	/// <summary>
	/// The folder last passed to PopulateAll.
	/// </summary>
	public string					m_lastPlugPath;
	}
}
