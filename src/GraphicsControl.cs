/*
 * Hosts a 3D viewport inside a Windows Forms control and drives a renderer from the hkg wrapper
 * types. The constructor calls AttachToWindow, which picks a renderer (from its argument or the
 * registry), falls back when the platform refuses it, saves the result, and sets up the default
 * light, camera, viewport state and font. Each paint draws every viewport in turn: follow camera,
 * light tracking, plugin hooks, shadows, the world, optional overlays, grid and axis marker, then
 * swaps buffers and advances the frame. Each invalidation steps plugins by the time since the
 * previous one. Picking, mouse-to-world and the camera fit methods all act on the current
 * viewport.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Havok.Graphics;
using Havok.Tool;

namespace Havok.Tool
{
    /// <summary>
    /// Most members fetch wrappers from m_windowHKG or m_displayWorldHKG, lock the display context
    /// when they change render state, and dispose every wrapper they fetched before returning.
    /// OnPaint calls m_plugins and m_toolUI without a null check, so both must be assigned before
    /// the first paint that clears the buffers.
    /// </summary>
    public class GraphicsControl : UserControl
    {
        /// <summary>
        /// Passed to both world render calls in OnPaint: the main pass and the edged-face overlay
        /// pass.
        /// </summary>
        public bool m_frustumCullEnabled = true;
        /// <summary>
        /// Starts true and only becomes false after clearBuffers succeeds in OnPaint. While it is
        /// true, OnInvalidated does not step plugins, so no plugin steps before the first good
        /// frame or while the device is lost.
        /// </summary>
        public bool m_invalidOrUnknownDevice = true;

        /// <summary>
        /// Per-viewport display toggles. OnPaint reads the entry whose index matches the viewport
        /// being drawn. The grid is on by default and every other overlay and shadows start off.
        /// </summary>
        public class ViewportOptions
        {
            public bool m_shadowsEnabled;
            public bool m_gridEnabled = true;
            public bool m_displayEdgedFaces;
            public bool m_displayNormals;
            public bool m_displayTangents;
            public bool m_displayBiTangents;
            public enum CameraType
            {
                Perspective = 0,
                OrthoUser = 1,
                OrthoFront,
                OrthoBack,
                OrthoLeft,
                OrthoRight,
                OrthoTop,
                OrthoBottom
            };

            public ViewportOptions()
            {
            }

            /// <summary>
            /// Defaults to Perspective, the enum's zero value, because the field has no
            /// initializer.
            /// </summary>
            public CameraType m_cameraType;
        }

        /// <summary>
        /// Both splash callbacks may be null. AttachToWindow hides the splash before a
        /// renderer-fallback warning box and shows it again afterwards.
        /// </summary>
        public MethodInvoker    m_hideSplashMethod = null;
        public MethodInvoker    m_showSplashMethod = null;
        /// <summary>
        /// OnPaint calls reflectViewportSettings on this when the current viewport index changes,
        /// and getSelectedObject on it while the follow camera is active.
        /// </summary>
        public ToolUI           m_toolUI = null;

        // Graphics library members
        public bool             m_constantUpdateKeysDown;
        /// <summary>
        /// Null before AttachToWindow runs and again after Cleanup. OnPaint returns at once while
        /// it is null.
        /// </summary>
        public hkgWindowCLR		m_windowHKG = null;
		public hkgDisplayWorldCLR m_displayWorldHKG = null;
		public hkgLightCLR m_defaultLight = null;
        /// <summary>
        /// Holds four entries, one per viewport index. OnPaint and getCurrentViewportOptions index
        /// it directly with the window's viewport indices, so those indices must stay below four.
        /// </summary>
        public ViewportOptions[] m_viewportOptions;
        /// <summary>
        /// Last current-viewport index seen by OnPaint. It starts at 0, so the UI is refreshed the
        /// first time another viewport becomes current.
        /// </summary>
        public int              m_currentViewportSettings;
        public Plugins          m_plugins = null;
        /// <summary>
        /// Measures the time between invalidations. OnInvalidated reads it and then restarts it.
        /// </summary>
        public Stopwatch        m_pluginStepTimer = null;
        /// <summary>
        /// Last step, in seconds, handed to the plugins. It starts at 0.008 and changes only when
        /// plugins were stepped.
        /// </summary>
        public float            m_lastStep;
        public bool				m_defaultLightTrackCamera;
        public bool             m_followCamActive;
        /// <summary>
        /// Fraction of the remaining distance to the selected object's box centre that the follow
        /// camera's target covers each frame.
        /// </summary>
        public float            m_followCamSmoothness;

        /// <summary>
        /// World size of one grid cell. drawGrid always spans 100 cells across, with a brighter
        /// line every 10 cells.
        /// </summary>
        public float            m_gridCellSize;
        public enum GridOrientation
        {
            GRID_XY = 0,
            GRID_XZ,
            GRID_YZ
        };
        public GridOrientation  m_gridOrientation;

        /// <summary>
        /// Loaded from the built-in font in AttachToWindow and released in Cleanup.
        /// </summary>
        public hkgFontCLR m_displayFont = null;

        // Constructor
        public GraphicsControl(string renderer, System.IntPtr baseSystem, MethodInvoker showSplashMethod, MethodInvoker hideSplashMethod)
        {
            // The splash callbacks are stored before AttachToWindow runs, because that call can
            // already show a warning box and needs them.
            m_hideSplashMethod = hideSplashMethod;
            m_showSplashMethod = showSplashMethod;

            // Opaque stops Windows Forms painting the background under the renderer's output.
            // ResizeRedraw makes every resize trigger a full repaint.
            this.SetStyle(ControlStyles.Opaque | ControlStyles.ResizeRedraw, true);
            // Reading Handle creates the native window handle if it does not exist yet, so the
            // renderer always gets a real window to attach to.
            // The step timer exists before the handle, since creating the handle can already
            // invalidate the control.
            m_lastStep               = 0.008f;
            m_pluginStepTimer        = Stopwatch.StartNew();  
            AttachToWindow(this.Handle, this, renderer, baseSystem);

            m_followCamActive       = false;
            m_followCamSmoothness   = 0.1f;

            // One options object for each of the four viewport slots, all holding the defaults.
            m_viewportOptions = new ViewportOptions[4];
            m_viewportOptions[0] = new ViewportOptions();
            m_viewportOptions[1] = new ViewportOptions();
            m_viewportOptions[2] = new ViewportOptions();
            m_viewportOptions[3] = new ViewportOptions();

            m_gridCellSize          = 1.0f;
            m_gridOrientation       = GridOrientation.GRID_XY;
        }

        /// <summary>
        /// Any key press sets m_constantUpdateKeysDown.
        /// </summary>
        protected void eventKeyDown(object sender, KeyEventArgs e)
        {
            m_constantUpdateKeysDown = true;
        }

        protected void eventKeyUp(object sender, KeyEventArgs e)
        {
            // On key up, the flag stays true while the keyboard wrapper still reports other keys
            // held down.
            m_constantUpdateKeysDown = (m_windowHKG.getKeyboard().numKeysPressed() > 0);
        }

        /// <summary>
        /// Maps a renderer name to a renderer by a case-insensitive prefix and suffix match. For
        /// example, "d3d9s" gives D3D9, "D3D10" gives D3D11, "oglLS" gives OPENGLLS, "opengles2"
        /// gives OPENGLES2 and "opengl" gives OPENGL. A "d3d" or "direct" name with any other
        /// ending, and any unmatched name, falls through to D3D11. A null argument throws on
        /// ToLower, so callers check for null first.
        /// </summary>
        protected hkgSystemCLR.Renderer stringToRenderer(string str)
        {
            string strLower = str.ToLower();

            if (strLower.StartsWith("d3d") || strLower.StartsWith("direct"))
            {
                if (strLower.EndsWith("11") || strLower.EndsWith("10"))
                {
                    return hkgSystemCLR.Renderer.D3D11;
                }
                else if (strLower.EndsWith("9s") || strLower.EndsWith("9"))
                {
                    return hkgSystemCLR.Renderer.D3D9;
                }
            }
            else if(strLower.StartsWith("ogl") || strLower.StartsWith("opengl"))
            {
                if (strLower.EndsWith("es2"))
                {
                    return hkgSystemCLR.Renderer.OPENGLES2;
                }
                else if (strLower.EndsWith("ls"))
                {
                    return hkgSystemCLR.Renderer.OPENGLLS;
                }
                return hkgSystemCLR.Renderer.OPENGL;
            }
            return hkgSystemCLR.Renderer.D3D11;
        }

        protected void AttachToWindow(System.IntPtr hostWindowHandle, Control hostWindowCtrl, string renderer, System.IntPtr baseSystem)
        {
            hkgSystemCLR.Renderer config;
            bool msaaWindow = true;

            string subKey;
            // A pointer size above four bytes means a 64-bit process, which reads its settings
            // from its own registry subkey.
            bool is64 = IntPtr.Size > 4;
            if (is64)
            {
                subKey = "ManagedTools_x64";
            }
            else
            {
                subKey = "ManagedTools";
            }
            string regKey = "HKEY_CURRENT_USER\\Software\\Havok\\"+subKey;
            bool rendererChanged = false;

            // Recorded before init runs. Both fallback checks below apply only when this call is
            // the one that starts the base system.
            bool isHkgBaseSystemInitialized = hkgBaseSystemCLR.isInitialized();

            // Only an empty or null renderer argument makes the method read the registry. An
            // explicit name skips the registry, and MSAA then stays on.
            if (renderer == null || renderer.Length == 0)
            {
                string defaultRenderer = "d3d9s";
                // Registry.GetValue returns the default when the value is missing from an existing
                // key, and null when the key itself does not exist. A missing 64-bit key therefore
                // leaves the renderer null, while MSAA keeps its default of on.
                renderer    = (string)Microsoft.Win32.Registry.GetValue(regKey, "Renderer", defaultRenderer);
                msaaWindow  = (((string)Microsoft.Win32.Registry.GetValue(regKey, "MSAA", "True") ?? "True") == "True");
                if (is64)
                {
                    // If the 64-bit key gave no name, the 32-bit key is tried. regKey keeps
                    // pointing at that key, so any later write-back goes there too.
                    if (renderer == null || renderer.Length == 0)
                    {
                        regKey = @"HKEY_CURRENT_USER\Software\Havok\ManagedTools";
                        renderer    = (string)Microsoft.Win32.Registry.GetValue(regKey, "Renderer", defaultRenderer);
                        msaaWindow  = (((string)Microsoft.Win32.Registry.GetValue(regKey, "MSAA", "True") ?? "True") == "True");
                    }
                }
            }

            // When no name was found anywhere, rendererChanged is set so the renderer finally
            // chosen gets written to the registry.
            rendererChanged = ( renderer == null || renderer.Length == 0 );

            
            hkgSystemCLR.Renderer rendererType = renderer != null ? stringToRenderer(renderer) : hkgSystemCLR.Renderer.D3D11;
            // init returns the renderer it actually started. A mismatch with the requested type
            // means the platform refused the request.
            config      = hkgSystemCLR.init( rendererType, baseSystem );
            // The warning only appears on a fresh start with a named renderer that the platform
            // rejected. The reason text is a hint chosen by the requested type.
            if (!isHkgBaseSystemInitialized && renderer != null && config != (stringToRenderer( renderer )))
            {
                rendererChanged = true;
                string wantedRenderer   = hkgSystemCLR.getRendererAsString( rendererType );
                string gotRenderer      = hkgSystemCLR.getRendererAsString( config );
                string reasonString     = "\nNo reason given.";
                if (rendererType == hkgSystemCLR.Renderer.D3D9)
                    reasonString = "\nProbably missing d3dx9_43.dll in the dll search path or Havok Content Tools bin dir.";
                else if (rendererType == hkgSystemCLR.Renderer.OPENGLLS)
                    reasonString = "\nProbably missing Cg 2.0 (Cg.dll and CgGL.dll) in the dll search path or Havok Content Tools bin dir.";
                else if (rendererType == hkgSystemCLR.Renderer.D3D11)
                    reasonString = "\nProbably no working DirectX install, or just not running in older than XP SP3?";

                // The splash is hidden around the modal warning box and shown again after it is
                // dismissed.
                if (m_hideSplashMethod != null)
                {
                    m_hideSplashMethod();
                }
                string s = "Tried to initialize the " + wantedRenderer + " but your platform does not support it. " + reasonString + "\nReverting to the " + gotRenderer + " renderer.";

                MessageBox.Show(s, "Havok Graphics Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (m_showSplashMethod != null)
                {
                    m_showSplashMethod();
                }
            }

            // The window uses multisampling unless the registry said otherwise. The same flag is
            // reused if the window is recreated below.
            m_windowHKG = new hkgWindowCLR( hostWindowHandle, msaaWindow ? hkgWindowCLR.WindowCreateFlags.MULTI_SAMPLE : hkgWindowCLR.WindowCreateFlags.DEFAULT);
            
            // Every renderer type except OPENGL counts as shader-based. OPENGL is the fallback
            // when shader support is too old.
            bool isShaderRenderer = (   config == hkgSystemCLR.Renderer.D3D11 ||
                                        config == hkgSystemCLR.Renderer.D3D9 ||
                                        config == hkgSystemCLR.Renderer.OPENGLLS ||
                                        config == hkgSystemCLR.Renderer.OPENGLES2);
            if (!isHkgBaseSystemInitialized && isShaderRenderer)
            {
                // A vertex or pixel shader major version below 2 tears everything down in order:
                // window, then system. It then restarts on OPENGL with a new window. config is not
                // updated here, but the registry write below reads the renderer that is actually
                // current.
                if ((m_windowHKG.vertexShaderMajorVersion() < 2 || m_windowHKG.pixelShaderMajorVersion() < 2)) 
                {
                    // Done with current window, destroy it and start over with fallback renderer
                    rendererChanged = true;
                    System.Console.WriteLine("HKG: You requested a shader driven renderer but the platform does nor support Shader Model 2 or higher. Reverting to fixed function.");
                    MessageBox.Show("Tried to initialize a shader driven renderer but your platform does not support Shader Model 2 or higher. Reverting to fixed function renderer", "Havok Graphics Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_windowHKG.Dispose();

                    hkgSystemCLR.quit();
                    hkgSystemCLR.init( hkgSystemCLR.Renderer.OPENGL, baseSystem );
                    m_windowHKG = new hkgWindowCLR( hostWindowHandle, msaaWindow ? hkgWindowCLR.WindowCreateFlags.MULTI_SAMPLE : hkgWindowCLR.WindowCreateFlags.DEFAULT );
                }
            }

            // Saving the renderer actually in use means the next start asks for it directly and
            // does not repeat the fallback and its warning.
            if ( rendererChanged )
            {
                Microsoft.Win32.Registry.SetValue(regKey, "Renderer", hkgSystemCLR.getRendererAsString( hkgSystemCLR.getCurrentRenderer() ) );
            }

            // Context is valid from here
            hkgDisplayContextCLR context = m_windowHKG.getContext();
            // Every step from here to the unlock uses the display context, which must stay locked
            // for the whole setup.
            context.lockContext();

			m_windowHKG.setWantDrawHavokLogo(false);

            if (hostWindowCtrl != null)
            {
                // Mouse and keyboard input from the host control is forwarded to the window for
                // all three mouse buttons. The extra key handlers keep m_constantUpdateKeysDown
                // current.
                m_windowHKG.hookUpEvents(hostWindowCtrl);
                m_windowHKG.setMouseButtonEventMask(hkgMouseCLR.Button.LEFT | hkgMouseCLR.Button.RIGHT | hkgMouseCLR.Button.MIDDLE);

                // Register for additional keyboard events
                hostWindowCtrl.KeyDown += new KeyEventHandler(eventKeyDown);
                hostWindowCtrl.KeyUp += new KeyEventHandler(eventKeyUp);
            }
            m_displayWorldHKG = new hkgDisplayWorldCLR( context, true);

			m_displayWorldHKG.setMutableObjectsUpdatedPerFrame(-1);

            hkgLightManagerCLR lightManager = m_displayWorldHKG.getLightManager();
            // The default light is directional, placed at (0,3,10) and pointing along normalised
            // (0,-1,-1), which is about (0,-0.707,-0.707). Its diffuse and specular are white. It
            // is added before any scene lights, and SetSceneLighting relies on this by treating
            // light index 0 as the default.
            m_defaultLight = new hkgLightCLR();
            m_defaultLight.setType(hkgLightCLR.LightType.DIRECTIONAL);
			hkgVector3CLR lightPos = new hkgVector3CLR();
			lightPos.set( 0, 3, 10 );
			m_defaultLight.setPosition( lightPos );
			hkgVector3CLR lightDir = new hkgVector3CLR();
			lightDir.set( 0, -1, -1 );
			lightDir.normalize();
			m_defaultLight.setDirection( lightDir );
			hkgVector3CLR lightColor = new hkgVector3CLR();
			lightColor.set( 1, 1, 1 );
            m_defaultLight.setDiffuse(lightColor);
            m_defaultLight.setSpecular(lightColor);
            m_defaultLight.setDesiredEnabledState(true);
            lightManager.addLight(m_defaultLight);

            hkgVector3CLR sceneAmbient = new hkgVector3CLR();
            // A dim grey scene ambient of 0.1 per channel.
            sceneAmbient.set(0.1f, 0.1f, 0.1f);
            lightManager.addSceneAmbient(sceneAmbient);

            hkgVector3CLR activeLightSpot = new hkgVector3CLR();
            activeLightSpot.setZero();
            // The active light set is computed around the origin after the lights change.
            // SetSceneLighting repeats the same call.
            lightManager.computeActiveSet( activeLightSpot );

            // The starting camera sits at (10,10,10), looks at the origin and has Z as up. The
            // viewport's world up is also set to Z, and NormaliseCameraUp later snaps the camera
            // up to that axis.
            hkgViewportCLR  viewport        = m_windowHKG.getCurrentViewport();
            hkgCameraCLR    currentCamera   = viewport.getCamera();
            hkgVector3CLR v = new hkgVector3CLR();
            v.set( 10, 10, 10 );
            currentCamera.setFrom( v );
            v.set( 0, 0, 0 );
            currentCamera.setTo( v );
            v.set( 0, 0, 1 );
            currentCamera.setUp( v );
            viewport.setWorldUp(v);
            currentCamera.computeModelView(false);
            // Like every wrapper fetched in this method, the camera is disposed once it is no
            // longer needed. Later methods fetch fresh wrappers from the viewport.
            currentCamera.Dispose();

            // The default desired state enables lighting, 2D textures, depth read and write, and
            // blending, and culls back faces with counter-clockwise winding.
            viewport.setDesiredState(  hkgDisplayContextCLR.EnabledState.LIGHTING | 
                                       hkgDisplayContextCLR.EnabledState.TEXTURE_2D |
                                       hkgDisplayContextCLR.EnabledState.DEPTH_READ |
                                       hkgDisplayContextCLR.EnabledState.DEPTH_WRITE |
                                       hkgDisplayContextCLR.EnabledState.BLEND );
            viewport.setDesiredCullFaceMode( hkgDisplayContextCLR.CullFaceMode.CULL_BACK_CCW );
            m_windowHKG.setWantViewportBorders( false );
            m_displayFont = new hkgFontCLR();
            m_displayFont.loadFromBuiltin(context, false);

            // The first viewport gets centre-of-interest navigation and the edit mouse convention.
            viewport.setNavigationMode( hkgViewportCLR.CameraNavigationMode.CENTER_OF_INTEREST_MODE);
            viewport.setMouseConvention(hkgViewportCLR.MouseConvention.EDIT_MODE);
            viewport.Dispose();

            lightManager.Dispose();

            context.unlockContext();
            context.Dispose();
        }

        /// <summary>
        /// Hardware skinning is forwarded to the display world. It takes no context lock, unlike
        /// the state setters below.
        /// </summary>
        public void EnableHardwareSkinning(bool enabled)
        {
            m_displayWorldHKG.setHardwareSkinning(enabled);
        }
        



        /// <summary>
        /// Read-modify-write of the current viewport's desired state under the context lock.
        /// Turning a flag on ORs its bits in, and turning it off ANDs with their complement, so
        /// other flags are left alone. Other viewports are not affected.
        /// </summary>
        public void SetState( hkgDisplayContextCLR.EnabledState es, bool on )
        {
            hkgDisplayContextCLR context = m_windowHKG.getContext();
            context.lockContext();

            hkgViewportCLR viewport = m_windowHKG.getCurrentViewport();

            hkgDisplayContextCLR.EnabledState currentDesiredState = viewport.getDesiredState();
            if (on)
            {
                currentDesiredState |= es;
            }
            else
            {
                currentDesiredState &= ~es;
            }

            viewport.setDesiredState( currentDesiredState );
            viewport.Dispose();

            context.unlockContext();
            context.Dispose();
        }

        /// <summary>
        /// Toggles MATERIAL_OVERRIDE on the current viewport and, at the same time, sets the
        /// context's override material to its default override, or clears it with null. This keeps
        /// the flag and the material in step.
        /// </summary>
        public void SetForcedMaterial( bool on )
        {
            hkgDisplayContextCLR context = m_windowHKG.getContext();
            context.lockContext();

            hkgViewportCLR viewport = m_windowHKG.getCurrentViewport();

            hkgDisplayContextCLR.EnabledState currentDesiredState = viewport.getDesiredState();
            hkgDisplayContextCLR.EnabledState forcedState = hkgDisplayContextCLR.EnabledState.MATERIAL_OVERRIDE;
            if (on)
            {
                currentDesiredState |= forcedState;
                context.setMaterialOverride( context.getDefaultMaterialOverride() );
            }
            else
            {
                currentDesiredState &= ~forcedState;
                context.setMaterialOverride( null );
            }

            viewport.setDesiredState( currentDesiredState );
            viewport.Dispose();

            context.unlockContext();
            context.Dispose();
        }

        /// <summary>
        /// Changes the cull mode of the current viewport only, under the context lock.
        /// </summary>
        public void SetCullMode( hkgDisplayContextCLR.CullFaceMode cm )
        {
            hkgDisplayContextCLR context = m_windowHKG.getContext();
            context.lockContext();

            hkgViewportCLR viewport = m_windowHKG.getCurrentViewport();
            viewport.setDesiredCullFaceMode( cm );
            viewport.Dispose();

            context.unlockContext();
            context.Dispose();
        }

        /// <summary>
        /// Draws an axis gizmo of 17 line segments at unit length, scaled by scale. AXIS_DATA holds
        /// six floats per segment, which are two endpoints. Each axis has a shaft from the origin
        /// to 1, two arrowhead strokes back to 0.85, and then two strokes (X) or three strokes (Y
        /// and Z) of a label beyond 1.0.
        /// </summary>
        private void drawAxis(hkgDisplayContextCLR ctx, float scale)
        {
            // A single set byte that shifts right by 8 bits for each axis: 0xff0000, then
            // 0x00ff00, then 0x0000ff. Each axis therefore gets a different channel, and ORing
            // 0xff000000 sets the top byte as well.
            uint	color		= 0xff0000;
            float[]	AXIS_DATA	= {0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 
									   1.0f, 0.0f, 0.0f, 0.85f, 0.1f, 0.0f, 
                                       1.0f, 0.0f, 0.0f, 0.85f, -0.1f, 0.0f, 
                                       1.1f, 0.1f, 0.0f, 1.2f, -0.1f, 0.0f,
                                       1.2f, 0.1f, 0.0f, 1.1f, -0.1f, 0.0f,
                                       0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 
								       0.0f, 1.0f, 0.0f, 0.1f, 0.85f, 0.0f,
                                       0.0f, 1.0f, 0.0f, -0.1f, 0.85f, 0.0f,
                                       0.1f, 1.1f, 0.0f, 0.0f, 1.15f, 0.0f,
                                       0.1f, 1.2f, 0.0f, 0.0f, 1.15f, 0.0f,
                                       0.0f, 1.15f, 0.0f, -0.1f, 1.15f, 0.0f,
                                       0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 
								       0.0f, 0.0f, 1.0f, 0.1f, 0.0f, 0.85f,
                                       0.0f, 0.0f, 1.0f, -0.1f, 0.0f, 0.85f,
                                       0.1f, 0.0f, 1.1f, 0.1f, 0.0f, 1.2f,
                                       0.1f, 0.0f, 1.2f, -0.1f, 0.0f, 1.1f,
                                       -0.1f, 0.0f, 1.1f, -0.1f, 0.0f, 1.2f};
            
            // In a LINE_LIST every two positions form one separate segment, so each loop pass
            // emits exactly one segment. The colour is set before each position.
            ctx.beginGroup(hkgDisplayContextCLR.ImmGroup.LINE_LIST);

            int i = 0; 

            hkgVector3CLR p	= new hkgVector3CLR();
            hkgVector3CLR p2 = new hkgVector3CLR();

            // The counts 5, 6 and 6 must match the segments in AXIS_DATA. Together they consume
            // all 102 floats, with i finishing at 102.
            for (int j = 0; j < 5; ++j) 
            {
                ctx.setCurrentColorPacked(color | 0xff000000);
                p2.set(AXIS_DATA[i++], AXIS_DATA[i++], AXIS_DATA[i++]);
                p.setMult(p2, scale);
                ctx.setCurrentPosition(p);
                p2.set(AXIS_DATA[i++], AXIS_DATA[i++], AXIS_DATA[i++]);
                p.setMult(p2, scale);
                ctx.setCurrentColorPacked(color | 0xff000000);
                ctx.setCurrentPosition(p);
            }   
            color >>= 8;
            for (int j = 0; j < 6; ++j) 
            {
                ctx.setCurrentColorPacked(color | 0xff000000);
                p2.set(AXIS_DATA[i++], AXIS_DATA[i++], AXIS_DATA[i++]);
                p.setMult(p2, scale);
                ctx.setCurrentPosition(p);
                ctx.setCurrentColorPacked(color | 0xff000000);
                p2.set(AXIS_DATA[i++], AXIS_DATA[i++], AXIS_DATA[i++]);
                p.setMult(p2, scale);
                ctx.setCurrentPosition(p);
            }
            color >>= 8;
            for (int j = 0; j < 6; ++j) 
            {
                ctx.setCurrentColorPacked(color | 0xff000000);
                p2.set(AXIS_DATA[i++], AXIS_DATA[i++], AXIS_DATA[i++]);
                p.setMult(p2, scale);
                ctx.setCurrentPosition(p);
                ctx.setCurrentColorPacked(color | 0xff000000);
                p2.set(AXIS_DATA[i++], AXIS_DATA[i++], AXIS_DATA[i++]);
                p.setMult(p2, scale);
                ctx.setCurrentPosition(p);
            }
            
			ctx.endGroup(false);
		}

        protected override void OnPaint(PaintEventArgs e)
        {
            // Skips drawing if the base system is in an error state or Cleanup has already run.
            if (hkgBaseSystemCLR.inErrorState() || m_windowHKG == null) return;
            hkgDisplayContextCLR currentContext = m_windowHKG.getContext();
            currentContext.lockContext();
            // During an interactive viewport resize, the window does its own resize drawing in
            // place of the full scene.
            if (!m_windowHKG.inViewportResize())
            {
                // When the user switches viewports, the UI is told to refresh so it shows that
                // viewport's settings.
                if (m_currentViewportSettings != m_windowHKG.getCurrentViewportIndex())
                {
                    m_currentViewportSettings = m_windowHKG.getCurrentViewportIndex();
                    m_toolUI.reflectViewportSettings();
                }
                // clearBuffers returning false is treated as an invalid device. The else branch
                // marks it and invalidates again, so painting retries while plugin stepping is
                // held back.
                if (m_windowHKG.clearBuffers())
                {
                    m_invalidOrUnknownDevice = false;
                    for (int viewportIndex = 0; viewportIndex < m_windowHKG.getNumViewports(); viewportIndex++)
                    {
                        hkgViewportCLR vp = m_windowHKG.getViewport(viewportIndex);
                        vp.setAsCurrent(currentContext);
                        // The options are indexed by the viewport's position in the window, so
                        // each viewport keeps its own overlay toggles.
                        ViewportOptions viewOps = m_viewportOptions[viewportIndex];

                        hkgLightManagerCLR lightManager = m_displayWorldHKG.getLightManager();
                        hkgCameraCLR camera = vp.getCamera();

                        // follow selected object
                        if (m_followCamActive)
                        {
                            // The follow camera keeps the vector from the target to the eye, so
                            // view direction and distance stay the same. It moves the target
                            // toward the selected object's box centre by m_followCamSmoothness of
                            // the gap, then places the eye at the new target plus that vector. For
                            // example, with the target at (0,0,0), the centre at (10,0,0) and a
                            // smoothness of 0.1, the target goes to (1,0,0), then (1.9,0,0) on the
                            // next frame.
                            hkgDisplayObjectCLR displayObject = m_toolUI.getSelectedObject();
                            if (displayObject != null)
                            {
                                hkgVector3CLR from = camera.getFrom();
                                from.sub(camera.getTo());
                                hkgVector3CLR to = new hkgVector3CLR();
                                hkgVector3CLR aabbMin = new hkgVector3CLR();
                                hkgVector3CLR aabbMax = new hkgVector3CLR();
                                displayObject.getAABB(ref aabbMin, ref aabbMax);
                                // Box centre is min plus half of (max minus min).
                                to.setSub(aabbMax, aabbMin);
                                to.setMult(to, 0.5f);
                                to.setAdd(to, aabbMin);
                                to.sub(camera.getTo());
                                to.mult(m_followCamSmoothness);
                                to.add(camera.getTo());
                                camera.setTo(to);
                                from.add(to);
                                camera.setFrom(from);
                                camera.computeModelView(false);
                                camera.setAsCurrent(currentContext);
                            }
                        }

                        // move to light to camera view
                        if(m_defaultLightTrackCamera)
                        {
							// The light direction is the camera direction minus 0.1 times up and
							// 0.1 times right, so the light shines along the view, tilted
							// slightly. For example, a dir of (0,0,-1), up of (0,1,0) and right of
							// (1,0,0) give (-0.1,-0.1,-1). The result is not normalised here.
							hkgVector3CLR up  = new hkgVector3CLR();
							camera.getUp( ref up );
							hkgVector3CLR vertOffset = new hkgVector3CLR();
							vertOffset.setMult( up, -0.1f );

							hkgVector3CLR right = new hkgVector3CLR();
							camera.getRight( ref right );
							hkgVector3CLR horizOffset = new hkgVector3CLR();
							horizOffset.setMult( right, -0.1f );

							hkgVector3CLR dir = new hkgVector3CLR();
							camera.getDir( ref dir );
							hkgVector3CLR dirPlusVOffset = new hkgVector3CLR();
							dirPlusVOffset.setAdd( dir, vertOffset);
							hkgVector3CLR newLightDir = new hkgVector3CLR();
							newLightDir.setAdd( dirPlusVOffset, horizOffset);

							m_defaultLight.setDirection( newLightDir );
                        }

                        // Plugins get a hook for each viewport before its world renders, and a
                        // matching one after the overlays at FirePostWorldRender.
                        m_plugins.FirePreWorldRender(vp);

                        if (viewOps.m_shadowsEnabled && lightManager.getActiveSetSize() > 0)
                        {
                            // Get the world shadow bounds
                            hkgAabbCLR shadowWorldBounds = new hkgAabbCLR();
                            // Shadows need at least one active light, and they use only the first
                            // one. A fixed shadow frustum camera is fitted to the world's shadow
                            // bounds for the current camera and handed to the window before the
                            // world renders.
                            m_displayWorldHKG.getShadowWorldBounds(shadowWorldBounds, camera);

                            hkgLightCLR renderLight = lightManager.getActiveSetLight(0);

                            hkgCameraCLR lightCamera = hkgCameraCLR.createFixedShadowFrustumCamera(renderLight, shadowWorldBounds, true, 0, 0);
                            m_windowHKG.setShadowMapMode(hkgWindowCLR.ShadowMapMode.AUTODETECT, lightCamera);
                            renderLight.Dispose(); 
                            lightCamera.Dispose(); 
                            shadowWorldBounds.Dispose(); 
                        }
                        try
                        {
                            // An exception from the main render is logged and swallowed. The
                            // overlays, the buffer swap and the frame advance below still run for
                            // this frame.
                            m_displayWorldHKG.render(currentContext, m_frustumCullEnabled, viewOps.m_shadowsEnabled, false);
                        }
                        catch (System.Exception)
                        {
                            System.Console.WriteLine("HKG: m_displayWorldHKG.render() failed with an exception!");
                        }

                        //
                        // Draw normals, tangents and/or bitangents if enabled
                        //
                        currentContext.setCurrentMaterial(null, null);
                        // Tangent-space lines are drawn for each display object, using the current
                        // material, which was cleared just above.
                        if (viewOps.m_displayNormals || viewOps.m_displayTangents || viewOps.m_displayBiTangents)
                        {
                            for (int i = 0; i < m_displayWorldHKG.getNumDisplayObjects(); i++)
                            {
                                hkgDisplayObjectCLR disp = m_displayWorldHKG.getDisplayObject(i);
                                disp.drawTangentSpace(viewOps.m_displayNormals, viewOps.m_displayTangents, viewOps.m_displayBiTangents, currentContext);
                                disp.Dispose();
                            }
                        }

                        //
                        // Draw edged faces if enabled
                        //
                        if (viewOps.m_displayEdgedFaces)
                        {
                            // The edged-face overlay is skipped when the context is already in
                            // wireframe, because the faces already show their edges.
                            hkgDisplayContextCLR.EnabledState curEnabledState = currentContext.getEnabledState();
                            hkgDisplayContextCLR.EnabledState isWireframe = curEnabledState & hkgDisplayContextCLR.EnabledState.WIREFRAME_ENABLED;
                            if (isWireframe == 0)
                            {
                                // The colour mode, blend mode and enabled state are saved first so
                                // they can be restored after the overlay pass.
                                hkgDisplayContextCLR.ColorMode curColorMode = currentContext.getColorMode();
                                hkgDisplayContextCLR.BlendMode curBlendMode = currentContext.getBlendMode();

                                // Wireframe overlay
                                currentContext.setWireframeState(true);
                                // The overlay pass draws wireframe with depth test but no depth
                                // write, with no lighting or textures, and blends white at alpha
                                // 0.1. The edges therefore show faintly over the shaded faces
                                // without changing depth.
                                currentContext.setDepthReadState(true);
                                currentContext.setDepthWriteState(false);
                                currentContext.setLightingState(false);
                                currentContext.setTexture2DState(false);
                                currentContext.setBlendState(true);
                                hkgVector4CLR color = new hkgVector4CLR();
                                color.set(1.0f, 1.0f, 1.0f, 0.1f);
                                hkgMaterialCLR tmpMaterial = new hkgMaterialCLR();
                                tmpMaterial.setDiffuseColor(color);
								currentContext.setCurrentMaterial(tmpMaterial, null);
                                tmpMaterial.Dispose();
                                
								currentContext.setColorMode(hkgDisplayContextCLR.ColorMode.MATERIAL_COLOR);

                                hkgVector3CLR camPos	= camera.getFrom();
								hkgVector3CLR camTo		= camera.getTo();

								// move cam a tiny bit closer to reduce z-buffer fighting with rendered wireframe
								hkgVector3CLR interpFromTo = new hkgVector3CLR();
								hkgVector3CLR visOffset = new hkgVector3CLR();
								// The eye moves 0.1% of the way toward the target for the overlay
								// pass. For example, an eye at (10,0,0) looking at the origin
								// moves to (9.99,0,0). The eye position is restored once the pass
								// is done.
								interpFromTo.setSub(camTo,camPos);
								visOffset.setMult(interpFromTo, 0.001f);
								visOffset.add(camPos);
								camera.setFrom(visOffset);
                                
                                camera.computeModelView(false);

                                camera.setAsCurrent(currentContext);
                                
                                // The overlay pass renders without shadows.
                                m_displayWorldHKG.render(currentContext, m_frustumCullEnabled, false, false);
                                currentContext.setColorMode(curColorMode);
                                currentContext.matchState(curEnabledState, currentContext.getCullfaceMode(), curBlendMode);
                                camera.setFrom(camPos);
                                camera.computeModelView(false);
                                camera.setAsCurrent(currentContext);
                            }
                        }

                        //
                        // Draw grid
                        //
                        if (viewOps.m_gridEnabled)
                        {
                            // drawGrid locks the context again and restores the context state it
                            // changed.
                            drawGrid(ref currentContext, ref camera);
                        }

						hkgDisplayContextCLR.EnabledState curEnabledState2 = currentContext.getEnabledState();
						// Every enabled-state flag is cleared so the axis marker draws with no
						// depth test, lighting or texturing. The saved state is matched again
						// after the marker.
						currentContext.matchState( 0, currentContext.getCullfaceMode(), currentContext.getBlendMode() );
						//
						// Draw axis marker
						// Large enough to be easy on the eye @ the picked item, but a fixed size on screen
						hkgMatrix4CLR m			= new hkgMatrix4CLR();
						m.setIdentity();
						hkgVector3CLR markerPos	= new hkgVector3CLR();
						// A fixed screen point (40,40) is unprojected at depth 0.2 into the world.
						// The marker is placed at that world point, and its distance from the eye
						// sets the scale, so the marker keeps a constant on-screen size whatever
						// the zoom.
						camera.unProject(40, 40, 0.2f, vp.getWidth(), vp.getHeight(), ref markerPos );
                        hkgVector3CLR pivot			= new hkgVector3CLR();
                        pivot.setSub( camera.getFrom(), markerPos);
						float pivotDepth			= pivot.len();
						float vertAxisScale		= camera.computeIconVerticalDrawSize( pivotDepth, 32, vp.getHeight() );
                            
						currentContext.pushMatrix();
						// Writing the point into m03, m13 and m23 makes m a pure translation to
						// that point.
						m.m03	= markerPos.X;
						m.m13	= markerPos.Y;
						m.m23	= markerPos.Z;
						currentContext.multMatrix(m);
                        drawAxis( currentContext, vertAxisScale );
                        currentContext.popMatrix();
                        currentContext.matchState( curEnabledState2, currentContext.getCullfaceMode(), currentContext.getBlendMode() );

                        m_plugins.FirePostWorldRender(vp);

                        vp.Dispose();
                        lightManager.Dispose();
                        camera.Dispose();
                    }
                    // Once every viewport is drawn, post effects, input stepping and the buffer
                    // swap each run once per frame.
                    m_windowHKG.applyPostEffects();
                    m_windowHKG.stepInput();
                    m_windowHKG.swapBuffers();

                    // The world and each viewport's camera are advanced to the same frame number
                    // that the context returns.
                    int nextFrame = currentContext.advanceFrame();
                    if (m_displayWorldHKG != null)
                    {
                        m_displayWorldHKG.advanceToFrame(nextFrame, true, m_windowHKG);
                    }

                    for (int viewportIndex = 0; viewportIndex < m_windowHKG.getNumViewports(); viewportIndex++)
                    {
                        hkgViewportCLR vp = m_windowHKG.getViewport(viewportIndex);
                        hkgCameraCLR camera = vp.getCamera();
                        camera.advanceToFrame(nextFrame);
                        camera.Dispose();
                        vp.Dispose();
                    }
                }
                else
                {
                    m_invalidOrUnknownDevice = true;
                    Invalidate();
                }
            }
            else
            {
                m_windowHKG.doViewportResizeDraw();
            }
            currentContext.unlockContext();
            currentContext.Dispose();
        }
        /// <summary>
        /// Picks in the current viewport under the mouse. It returns null with depth -1 when
        /// nothing is hit. Otherwise depth is the projected screen depth of the hit point. Mouse
        /// coordinates are shifted by the viewport's lower-left corner so they are local to the
        /// viewport.
        /// </summary>
        public PickInfo pick(ref float depth)
        {
            hkgViewportCLR vp = m_windowHKG.getCurrentViewport();
            hkgCameraCLR camera = vp.getCamera();

            int xMin = 0;
            int yMin = 0;
            vp.getLowerLeftCoord(ref xMin, ref yMin);

            hkgViewportPickDataCLR vpPick = new hkgViewportPickDataCLR();
            int mouseX = m_windowHKG.getMouse().getPosX() - xMin;
            int mouseY = m_windowHKG.getMouse().getPosY() - yMin;
            PickInfo returnInfo = null;

            depth = -1.0f;
            if (vp.pick(mouseX, mouseY, m_displayWorldHKG, vpPick))
            {
                hkgVector3CLR selectedPoint = vpPick.getClosestObjectWorldPos();
                hkgVector3CLR screenDepthAccess = new hkgVector3CLR();
                camera.project(selectedPoint[0], selectedPoint[1], selectedPoint[2], vp.getWidth(), vp.getHeight(), ref screenDepthAccess);
                depth = screenDepthAccess[2];

                returnInfo = new PickInfo();
                // The returned object is a display-object wrapper that is not disposed here, so
                // the caller owns it.
                returnInfo.m_object = m_displayWorldHKG.getDisplayObject(vpPick.getClosestObjectIndex());

                // m_faceSetIndex becomes one flat index across the object's geometries. It counts
                // the face sets in every material face set of the geometries before the hit one,
                // plus those of the earlier material face sets in the hit geometry, plus the
                // sub-index. For example, earlier geometry totals of 5 and 4, with a sub-index of
                // 2, give 11.
                returnInfo.m_faceSetIndex = 0;
                hkgGeometryCLR closestGeom = null; 
                returnInfo.m_geomIndex = vpPick.getClosestGeometryIndex();

                // For objects with skin LODs the first geometry is used and no earlier geometries
                // are counted, while m_geomIndex still holds the index reported by the pick.
                if ((returnInfo.m_object.getStatusFlags() & hkgDisplayObjectCLR.StatusFlags.HAS_SKIN_LODS) == hkgDisplayObjectCLR.StatusFlags.HAS_SKIN_LODS)
                {
                    closestGeom = returnInfo.m_object.getGeometry(0);
                }
                else
                {
                    closestGeom = returnInfo.m_object.getGeometry(vpPick.getClosestGeometryIndex());
                    for (int geomIndex = 0; geomIndex < vpPick.getClosestGeometryIndex(); geomIndex++)
                    {
                        hkgGeometryCLR tmpGeom = returnInfo.m_object.getGeometry(geomIndex);
                        int numMFaceSets = tmpGeom.getNumMaterialFaceSets();
                        for (int matFaceSetIndex = 0; matFaceSetIndex < numMFaceSets; matFaceSetIndex++)
                        {
                            hkgMaterialFaceSetCLR currentMat = tmpGeom.getMaterialFaceSet(matFaceSetIndex);
                            returnInfo.m_faceSetIndex += currentMat.getNumFaceSets();
                            currentMat.Dispose();
                        }
                        tmpGeom.Dispose();
                    }
                }

                // Face-level hit data is read from the first object, geometry and face entry of
                // the pick result.
                hkgFaceSetPickDataCLR localFacePickData = vpPick.getObjectPickData(0).getGeomPickData(0).getFacePickData(0);
                for (int matFaceSetIndex = 0; matFaceSetIndex < localFacePickData.getMatFaceSetIndex(); matFaceSetIndex++)
                {
                    hkgMaterialFaceSetCLR currentMat = closestGeom.getMaterialFaceSet(matFaceSetIndex);
                    returnInfo.m_faceSetIndex += currentMat.getNumFaceSets();
                    currentMat.Dispose();
                }
                hkgMaterialFaceSetCLR selectedMat = closestGeom.getMaterialFaceSet(localFacePickData.getMatFaceSetIndex());
                returnInfo.m_faceSetIndex += localFacePickData.getMatFaceSetSubIndex();

                returnInfo.m_facePrimIndex = localFacePickData.getPrimIndex();
                returnInfo.m_faceIndex = localFacePickData.getPrimTriIndex();

                int hitV0 = 0;
                int hitV1 = 0;
                int hitV2 = 0;

                localFacePickData.getVertexIndices(ref hitV0, ref hitV1, ref hitV2);
                returnInfo.m_vertexIndices[0] = hitV0;
                returnInfo.m_vertexIndices[1] = hitV1;
                returnInfo.m_vertexIndices[2] = hitV2;

                returnInfo.m_localPos = vpPick.getClosestGeometryLocalPos();
                // No closest-vertex search is done, so -1 is returned.
                returnInfo.m_closestVert = -1;


                closestGeom.Dispose();
                selectedMat.Dispose();
                localFacePickData.Dispose();
            }
            vpPick.Dispose();
            vp.Dispose();
            camera.Dispose();

            return returnInfo;
        }

        /// <summary>
        /// Unprojects the current mouse position at the given depth in the current viewport. The
        /// depth that pick outputs is a projected depth, so passing it in gives the world point at
        /// the picked depth under the present mouse position.
        /// </summary>
        public hkgVector3CLR getMouseInWorld(float depth)
        {
            hkgViewportCLR vp = m_windowHKG.getCurrentViewport();
            hkgCameraCLR camera = vp.getCamera();

            int xMin = 0;
            int yMin = 0;
            vp.getLowerLeftCoord(ref xMin, ref yMin);

            int mouseX = m_windowHKG.getMouse().getPosX() - xMin;
            int mouseY = m_windowHKG.getMouse().getPosY() - yMin;

            hkgVector3CLR worldPos = new hkgVector3CLR();
            camera.unProject(mouseX, mouseY, depth, vp.getWidth(), vp.getHeight(), ref worldPos);

            vp.Dispose();
            camera.Dispose();

            return worldPos;
        }

        /// <summary>
        /// Clamps the current camera's far plane to between 20 and 200 times dl, and its near plane
        /// to between 0.001 and 0.01 times dl. For example, with dl = 10, a far of 50 becomes 200,
        /// a far of 5000 becomes 2000, and a near of 1 becomes 0.1. Values already inside the range
        /// are kept. The projection is not recomputed here, so callers call computeProjection
        /// afterwards.
        /// </summary>
        public void SetNearFarClipping( float dl )
        {
            hkgViewportCLR  vp          = m_windowHKG.getCurrentViewport();
            hkgCameraCLR    camera      = vp.getCamera();

            float currentFar = camera.getFar();
            if( currentFar < dl * 20 )
            {
                camera.setFar( dl * 20 );
            }
            else if( currentFar > dl * 200 )
            {
                camera.setFar( dl * 200 );
            }

            float currentNear = camera.getNear();

            if( currentNear < dl * 0.001f )
                camera.setNear( dl * 0.001f );
            else if( currentNear > dl * 0.01f )
                camera.setNear( dl * 0.01f );

            vp.Dispose();
            camera.Dispose();
        }
        /// <summary>
        /// Builds the union of all display objects' boxes, computing any that are missing, and fits
        /// the camera to it. With no objects the camera is left unchanged. Starting min at MaxValue
        /// and max at MinValue lets the first box replace both.
        /// </summary>
        public void FitCameraToWorld()
        {
            int numDisplayObjects = m_displayWorldHKG.getNumDisplayObjects();
            if (numDisplayObjects < 1) return;

            hkgVector3CLR minP = new hkgVector3CLR();
            hkgVector3CLR maxP = new hkgVector3CLR();
            hkgVector3CLR aabbMin = new hkgVector3CLR();
            hkgVector3CLR aabbMax = new hkgVector3CLR();
            minP.set(float.MaxValue, float.MaxValue, float.MaxValue);
            maxP.set(float.MinValue, float.MinValue, float.MinValue);

            for (int i = 0; i < numDisplayObjects; i++)
            {
                hkgDisplayObjectCLR displayObject = m_displayWorldHKG.getDisplayObject(i);
                if (!displayObject.hasAABB())
                {
                    displayObject.computeAABB();
                }
                displayObject.getAABB(ref aabbMin, ref aabbMax);
                for (int j = 0; j < 3; j++)
                {
                    if (aabbMin[j] < minP[j])
                    {
                        minP[j] = aabbMin[j];
                    }
                    if (aabbMax[j] > maxP[j])
                    {
                        maxP[j] = aabbMax[j];
                    }
                }
                displayObject.Dispose();
            }

            FitCameraToAABB(minP, maxP);
        }

        public void FitCameraToObject(hkgDisplayObjectCLR obj)
        {
            // A null object falls back to fitting the whole world.
            if (obj == null) { FitCameraToWorld(); return; }

            hkgVector3CLR minP = new hkgVector3CLR();
            hkgVector3CLR maxP = new hkgVector3CLR();
            minP.set(float.MaxValue, float.MaxValue, float.MaxValue);
            maxP.set(float.MinValue, float.MinValue, float.MinValue);

            if (!obj.hasAABB())
            {
                obj.computeAABB();
            }
            obj.getAABB(ref minP, ref maxP);
            FitCameraToAABB(minP, maxP);
        }

        /// <summary>
        /// Snaps the camera's up to the viewport's world up, or to its opposite when the current up
        /// points away from it (dot product not above zero). For example, an up of (0.2,0,0.9)
        /// against a world up of Z becomes (0,0,1), and an upside-down camera gets (0,0,-1). It
        /// does not recompute the model view, so callers do that.
        /// </summary>
        public void NormaliseCameraUp()
        {
            hkgViewportCLR vp       = m_windowHKG.getCurrentViewport();
            hkgCameraCLR   camera   = vp.getCamera();
            hkgVector3CLR worldUp   = vp.getWorldUp();
            if (camera.getUp().dot(vp.getWorldUp()) > 0)
            {
                camera.setUp(worldUp);
            }
            else
            {
                worldUp.mult(-1);
                camera.setUp(worldUp);
            }
            vp.Dispose();
            camera.Dispose();
        }
        /// <summary>
        /// Aims the camera at the object's box centre while keeping the eye where it is. The near
        /// and far planes are then scaled from the eye-to-centre distance, and the model view and
        /// projection are recomputed.
        /// </summary>
        public void FocusCameraOnObject(hkgDisplayObjectCLR obj)
        {
            if (obj == null) { FitCameraToWorld(); return; }
            hkgViewportCLR vp = m_windowHKG.getCurrentViewport();
            hkgCameraCLR camera = vp.getCamera();
            if (!obj.hasAABB())
            {
                obj.computeAABB();
            }
            hkgVector3CLR minAABB = new hkgVector3CLR();
            hkgVector3CLR maxAABB = new hkgVector3CLR();
            
            obj.getAABB(ref minAABB, ref maxAABB);
            hkgVector3CLR aabbCenter = new hkgVector3CLR();
            aabbCenter.setSub(maxAABB, minAABB);
            aabbCenter.setMult(aabbCenter, 0.5f);
            aabbCenter.setAdd(aabbCenter, minAABB);
            camera.setTo(aabbCenter);

            hkgVector3CLR from = camera.getFrom();
            hkgVector3CLR sizeAABB = new hkgVector3CLR();
            sizeAABB.setSub(aabbCenter, from);
            float distanceToCenter = sizeAABB.len();
            SetNearFarClipping(distanceToCenter);

            NormaliseCameraUp();
            camera.computeModelView(false);
            camera.computeProjection();
            vp.Dispose();
            camera.Dispose();
        }

        /// <summary>
        /// Sets a 45 degree field of view and backs the eye away from the box centre along the
        /// current view direction, so the viewing angle is kept. The distance is the box diagonal
        /// divided by 2·tan(22.5°)·aspect, times 1.5. The clip planes then follow that distance.
        /// </summary>
        public void FitCameraToAABB(hkgVector3CLR minP, hkgVector3CLR maxP)
        {
            hkgViewportCLR vp = m_windowHKG.getCurrentViewport();
            hkgCameraCLR   camera = vp.getCamera();
            
            camera.setFOV( 45f );
            // compute distance to fit in aabb
            float hFOV = (float)Math.PI/4.0f;
            // 2·tan(π/8) ≈ 0.828. For example, a diagonal of 10 with an aspect of 1.5 gives 10 /
            // 1.243 ≈ 8.05, and then 12.07 after the 1.5 factor.
            float xtanheta = 2 * (float)Math.Tan( hFOV/2.0 );

            hkgVector3CLR aabbSize = new hkgVector3CLR();
            aabbSize.setSub( maxP, minP );
            float aabbDiag = aabbSize.len();
            float dist = aabbDiag/ ( xtanheta * camera.getAspect() );
            dist *= 1.5f;
            hkgVector3CLR aabbCenter = new hkgVector3CLR();
            aabbCenter.setSub( maxP, minP );
            aabbCenter.setMult( aabbCenter, 0.5f );
            aabbCenter.setAdd( aabbCenter, minP );

            hkgVector3CLR cameraPos = camera.getDir();
            cameraPos.setMult(cameraPos, dist );
            // The eye is the centre minus the view direction times dist. A zero-size box gives
            // dist 0, which puts the eye on the target and brings both clip planes to 0.
            cameraPos.setSub(aabbCenter, cameraPos);

            camera.setTo(aabbCenter);
            camera.setFrom(cameraPos);

            SetNearFarClipping(dist);

            NormaliseCameraUp();
            camera.computeModelView(false);
            camera.computeProjection();
            vp.Dispose();
            camera.Dispose();
        }

        // Grid drawing
        public void _gridLine( float x0, float y0, float x1, float y1, float oX, float oY, float gridEdgeLength,
                               ref hkgDisplayContextCLR context, int localXaxis, int localYaxis, ref hkgVector3CLR p, ref hkgVector4CLR color0, ref hkgVector4CLR color1, float alpha )
        {
            color0.set( 1, 1, 1, alpha );
            color1.set( 1, 1, 1, alpha );

            p.setZero();
            p[localXaxis] = x0 + oX;
            p[localYaxis] = y0 + oY;
            context.setCurrentColor4( color0 );
            context.setCurrentPosition( p );

            p[localXaxis] = x1 + oX;
            p[localYaxis] = y1 + oY;
            context.setCurrentColor4( color1 );
            context.setCurrentPosition( p );
        }
        /// <summary>
        /// Draws a grid of 100 by 100 cells centred on the origin in the plane chosen by
        /// m_gridOrientation. Context state is forced to depth read and standard blending only,
        /// without depth write or lighting, and the saved state is restored afterwards.
        /// </summary>
        public void drawGrid( ref hkgDisplayContextCLR context, ref hkgCameraCLR camera )
        {
            context.lockContext();
        
            int localXaxis  = 0;
            int localYaxis  = 0;

            // Calculate the local grid axies indices from the
            // orientation
            switch (m_gridOrientation)
            {
                case GridOrientation.GRID_XY:
                    localXaxis  = 0;
                    localYaxis  = 1;
                    break;
                case GridOrientation.GRID_XZ:
                    localXaxis  = 0;
                    localYaxis  = 2;
                    break;
                case GridOrientation.GRID_YZ:
                    localXaxis  = 1;
                    localYaxis  = 2;
                    break;
            }

            float gridDim   = 100.0f * m_gridCellSize;
            float offsetX   = 0.0f;
            float offsetY   = 0.0f;

            hkgDisplayContextCLR.EnabledState origEnabled = context.getEnabledState();
            hkgDisplayContextCLR.CullFaceMode origCull = context.getCullfaceMode();
            hkgDisplayContextCLR.BlendMode    origBlend = context.getBlendMode();

            context.matchState(hkgDisplayContextCLR.EnabledState.DEPTH_READ | hkgDisplayContextCLR.EnabledState.BLEND,
                               hkgDisplayContextCLR.CullFaceMode.CULL_BACK_CCW,
                               hkgDisplayContextCLR.BlendMode.STANDARD);

            context.beginGroup( hkgDisplayContextCLR.ImmGroup.LINE_LIST );

            hkgVector3CLR p = new hkgVector3CLR();
            hkgVector4CLR c0 = new hkgVector4CLR();
            hkgVector4CLR c1 = new hkgVector4CLR();

            // This produces 101 lines across each direction, at offsets from -gridDim/2 to
            // +gridDim/2. Each line is drawn as two halves running out from zero. Every tenth
            // line, including both edges and the centre line, has alpha 1, and the rest have 0.15.
            // For example, a cell size of 1 gives lines from -50 to 50, with bright ones at -50,
            // -40, …, 50.
            for ( int i = 0; i <= 100; i ++ )
            {
                float offset    = -0.5f * gridDim + i * m_gridCellSize;
                float alpha     = ((i%10)==0) ? 1.0f : 0.15f;

                _gridLine( offset, 0, offset, 0.5f * gridDim,    offsetX, offsetY, gridDim, 
                            ref context, localXaxis, localYaxis, ref p, ref c0, ref c1, alpha );
                _gridLine( offset, 0, offset, -0.5f * gridDim,   offsetX, offsetY, gridDim,
                            ref context, localXaxis, localYaxis, ref p, ref c0, ref c1, alpha );
            }
            for ( int i = 0; i <= 100; i ++ )
            {
                float offset    = -0.5f * gridDim + i * m_gridCellSize;
                float alpha     = ((i%10)==0) ? 1.0f : 0.15f;

                _gridLine( 0, offset, 0.5f * gridDim, offset,   offsetX, offsetY, gridDim, 
                            ref context, localXaxis, localYaxis, ref p, ref c0, ref c1, alpha );
                _gridLine( 0, offset, -0.5f * gridDim, offset,  offsetX, offsetY, gridDim, 
                            ref context, localXaxis, localYaxis, ref p, ref c0, ref c1, alpha );
            }

            context.endGroup(false);

            context.matchState(origEnabled,
                               origCull,
                               origBlend );

            context.unlockContext();
        }

        /// <summary>
        /// Switches between the default light and the scene's own lights under the context lock.
        /// Index 0 is treated as the default light and all higher indices as scene lights; one
        /// group is enabled and the other disabled. The active set is then recomputed around the
        /// origin.
        /// </summary>
        public void SetSceneLighting( bool useSceneLights )
        {
            hkgDisplayContextCLR context = m_windowHKG.getContext();
            context.lockContext();

            // The light manager contains all of the information about our lights
            hkgLightManagerCLR lightManager = m_displayWorldHKG.getLightManager();

            lightManager.setUseSceneLights(useSceneLights);
            int numLights = lightManager.getNumLights();
            if (useSceneLights == false)
            {
                // Enable the default (index = 0) light
                lightManager.enable(0);

                // Disable all the other non-default lights
                for (int i = 1; i < numLights; i++)
                {
                    lightManager.disable(i);
                }
            }
            else
            {
                // Disable the default (index = 0) light
                lightManager.disable(0);

                // Enable all the other non-default lights
                for (int i = 1; i < numLights; i++)
                {
                    lightManager.enable(i);
                }
            }
            hkgVector3CLR activeLightSpot = new hkgVector3CLR();
            activeLightSpot.setZero();
            lightManager.computeActiveSet( activeLightSpot );

            lightManager.Dispose();

            context.unlockContext();
            context.Dispose();
        }

        /// <summary>
        /// True only when there are lights beyond index 0, the default light.
        /// </summary>
        public bool SceneHasLighting()
        {
            hkgLightManagerCLR lightManager = m_displayWorldHKG.getLightManager();
            int numLights = lightManager.getNumLights();
            lightManager.Dispose();
            return ( numLights > 1 );
        }

        public void SetCameraLightTracking(bool trackCam)
        {
            m_defaultLightTrackCamera = trackCam;
        }

        /// <summary>
        /// Disposes the font, the default light, the world and the window, then nulls them so
        /// OnPaint returns early. The null check on the world makes a second call do nothing.
        /// </summary>
        public void Cleanup()
        {
            if (m_displayWorldHKG != null)
            {
                m_displayFont.Dispose();
                m_defaultLight.Dispose();

                m_displayWorldHKG.Dispose();
                m_windowHKG.Dispose();

                m_displayFont       = null;
                m_defaultLight      = null;

                m_displayWorldHKG   = null;
                m_windowHKG         = null;
            }
        }

        public ViewportOptions getCurrentViewportOptions()
        {
            // Uses the window's current viewport index to look up the same options entry that
            // OnPaint uses for that viewport.
            return m_viewportOptions[m_windowHKG.getCurrentViewportIndex()];
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // Converts the Stopwatch ticks into seconds since the last invalidation. For example,
            // 33,000 ticks at a Frequency of 1,000,000 gives 0.033.
            float step = (float)m_pluginStepTimer.ElapsedTicks / (float)Stopwatch.Frequency;

            // Plugins step only when the base system is not in error and the device is valid. The
            // timer restarts either way, so time spent while drawing cannot happen is dropped and
            // never added to a later step.
            if (!hkgBaseSystemCLR.inErrorState() && !m_invalidOrUnknownDevice)
            {
                if (m_plugins != null)
                {
                    m_lastStep = step;
                    for (int i = 0; i < m_plugins.GetNumPlugins(); i++)
                    {
                        m_plugins.GetPlugin(i).step( step );
                    }
                }
            }
            m_pluginStepTimer.Reset();
            m_pluginStepTimer.Start();
            base.OnInvalidated(e);
        }

        /// <summary>
        /// Fits a straight line per axis through the positions against the sample times t = i − (n
        /// − 1), so the last sample is at t = 0 and earlier ones are negative. It writes into next
        /// the intercept term plus the slope. Each element must be a hkgVector3CLR or the cast
        /// throws. An empty list gives zero, because the 1e-8 terms keep every division finite.
        /// </summary>
        public void fit(ArrayList positions, ref hkgVector3CLR next)
        {
            int positionsLen = positions.Count;

            hkgVector3CLR p0 = new hkgVector3CLR();  p0.setZero();
            hkgVector3CLR p1 = new hkgVector3CLR();  p1.setZero();

            hkgVector3CLR index   = new hkgVector3CLR();
            hkgVector3CLR weights = new hkgVector3CLR();
            hkgVector3CLR w_norm  = new hkgVector3CLR();

            
            // p0 sums the sample times, equal in all three components, and p1 sums the positions.
            for ( int i=0; i < positionsLen; i++ )
            {
                hkgVector3CLR pos = (hkgVector3CLR) positions[i];
                float ix = -( (positionsLen-1) - i );
                index.set( ix, ix, ix);
                p0.add( index ); 
                p1.add( pos );
            }
            
            // Compute normalising constant
            hkgVector3CLR div = new hkgVector3CLR();  div.setZero();
            hkgVector3CLR x   = new hkgVector3CLR();  x.setZero();
            // w_norm becomes the mean sample time. The weights below are each time minus that
            // mean.
            w_norm.set( p0.X, p0.Y, p0.Z );
            
            w_norm.mult( 1.0f/(positionsLen+1e-8f) );
            for ( int i=0; i < positionsLen; i++ )
            {
                hkgVector3CLR pos = (hkgVector3CLR) positions[i];
                float ix = -( (positionsLen-1) - i );
                index.set( ix, ix, ix);
                weights.setSub( index, w_norm );
                // div collects the squared weights and x collects the weight-times-position sums.
                // Dividing them gives the least-squares slope per axis. For example, x positions
                // of 0, 1 and 2 give weights of −1, 0 and 1, a div of 2, and a slope of (0 + 0 +
                // 2) / 2 = 1.
                div.X += ( weights.X*weights.X );
                div.Y += ( weights.Y*weights.Y );
                div.Z += ( weights.Z*weights.Z );
                x.X += ( weights.X*pos.X );
                x.Y += ( weights.Y*pos.Y );
                x.Z += ( weights.Z*pos.Z );

            }
            
            // Compute x
            x.X /= (div.X + 1e-8f);  
            // With a single position every weight is 0, so the slope comes out as 0 / 1e-8 = 0 and
            // the result is close to that position.
            x.Y /= (div.Y + 1e-8f);  
            x.Z /= (div.Z + 1e-8f);  
            
            // Compute next
            hkgVector3CLR next_tmp = new hkgVector3CLR();
            // Per axis, subtracts p0 times the slope from the position sum and divides by the
            // count. The slope is then added back to give next.
            next_tmp.X = ( p1.X - p0.X*x.X )/(positionsLen+1e-8f);  
            next_tmp.Y = ( p1.Y - p0.Y*x.Y )/(positionsLen+1e-8f);  
            next_tmp.Z = ( p1.Z - p0.Z*x.Z )/(positionsLen+1e-8f);
            
            next.setAdd(next_tmp, x);
        }

    }

}
