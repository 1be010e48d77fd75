/*
 * Stand-in for the renderer wrapper's scene types (Havok.Graphics): lights and their manager,
 * materials, fonts, display objects with a box, one geometry and one face set each, the display
 * world that lists them, and the pick data that a ray against the boxes fills. Nothing is drawn.
 */
using System;
using System.Collections.Generic;

namespace Havok.Graphics
{
	public class hkgLightCLR : IDisposable
	{
		public enum LightType { DIRECTIONAL, POINT, SPOT }
		hkgVector3CLR m_position, m_direction;
		bool m_enabled;

		public void setType(LightType t) { }
		public void setPosition(hkgVector3CLR v) { m_position = v; }
		public hkgVector3CLR getPosition() { return m_position; }
		public void setDirection(hkgVector3CLR v) { m_direction = v; }
		public hkgVector3CLR getDirection() { return m_direction; }
		/// <summary>
		/// Diffuse and specular colours are dropped in this stub, while a real light keeps them for
		/// lighting.
		/// </summary>
		public void setDiffuse(hkgVector3CLR v) { }
		public void setSpecular(hkgVector3CLR v) { }
		public void setDesiredEnabledState(bool on) { m_enabled = on; }
		public bool getDesiredEnabledState() { return m_enabled; }
		public void Dispose() { }
	}

	public class hkgLightManagerCLR : IDisposable
	{
		readonly List<hkgLightCLR> m_lights = new List<hkgLightCLR>();
		readonly List<hkgLightCLR> m_activeSet = new List<hkgLightCLR>();
		bool m_useSceneLights;

		public void addLight(hkgLightCLR light) { m_lights.Add(light); }
		public void removeLight(hkgLightCLR light) { m_lights.Remove(light); }
		public int getNumLights() { return m_lights.Count; }
		public void enable(int i) { m_lights[i].setDesiredEnabledState(true); }
		public void disable(int i) { m_lights[i].setDesiredEnabledState(false); }
		public void addSceneAmbient(hkgVector3CLR v) { }
		public void setUseSceneLights(bool on) { m_useSceneLights = on; }
		public bool getUseSceneLights() { return m_useSceneLights; }

		/// The enabled lights make up the active set.
		public void computeActiveSet(hkgVector3CLR where)
		{
			m_activeSet.Clear();
			m_activeSet.AddRange(m_lights.FindAll(l => l.getDesiredEnabledState()));
		}
		public int getActiveSetSize() { return m_activeSet.Count; }
		public hkgLightCLR getActiveSetLight(int i) { return m_activeSet[i]; }
		public void Dispose() { }
	}

	public class hkgMaterialCLR : IDisposable
	{
		public void setDiffuseColor(hkgVector4CLR c) { }
		public void Dispose() { }
	}

	public class hkgFontCLR : IDisposable
	{
		public bool loadFromBuiltin(hkgDisplayContextCLR context, bool b) { return true; }
		public void Dispose() { }
	}

	public class hkgMaterialFaceSetCLR : IDisposable
	{
		public int getNumFaceSets() { return 1; }
		public void Dispose() { }
	}

	public class hkgGeometryCLR : IDisposable
	{
		public int getNumMaterialFaceSets() { return 1; }
		public hkgMaterialFaceSetCLR getMaterialFaceSet(int i) { return new hkgMaterialFaceSetCLR(); }
		public void Dispose() { }
	}

	/// A named box; wrappers are shared, so Dispose leaves the object usable.
	public class hkgDisplayObjectCLR : IDisposable
	{
		[Flags]
		public enum StatusFlags { NONE = 0, HAS_SKIN_LODS = 1 }

		string m_name;
		hkgVector3CLR m_min, m_max;

		public hkgDisplayObjectCLR(string name, hkgVector3CLR min, hkgVector3CLR max)
		{
			m_name = name;
			setAABB(min, max);
		}

		public string getName() { return m_name; }
		public void setAABB(hkgVector3CLR min, hkgVector3CLR max) { m_min = min; m_max = max; }
		public void getAABB(ref hkgVector3CLR min, ref hkgVector3CLR max) { min = m_min; max = m_max; }
		public bool hasAABB() { return true; }
		public void computeAABB() { }
		public StatusFlags getStatusFlags() { return StatusFlags.NONE; }
		public hkgGeometryCLR getGeometry(int i) { return new hkgGeometryCLR(); }
		public void drawTangentSpace(bool normals, bool tangents, bool bitangents, hkgDisplayContextCLR context) { }
		public void Dispose() { }

		/// Distance along the ray to the box (slab test), or -1 when the ray misses.
		public float intersectRay(hkgVector3CLR origin, hkgVector3CLR dir)
		{
			float tMin = 0, tMax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-9f)
				{
					if (origin[i] < m_min[i] || origin[i] > m_max[i]) return -1;
					continue;
				}
				float t0 = (m_min[i] - origin[i]) / dir[i];
				float t1 = (m_max[i] - origin[i]) / dir[i];
				tMin = Math.Max(tMin, Math.Min(t0, t1));
				tMax = Math.Min(tMax, Math.Max(t0, t1));
			}
			return tMin <= tMax ? tMin : -1;
		}
	}

	public class hkgDisplayWorldCLR : IDisposable
	{
		readonly List<hkgDisplayObjectCLR> m_objects = new List<hkgDisplayObjectCLR>();
		readonly hkgLightManagerCLR m_lightManager = new hkgLightManagerCLR();

		public hkgDisplayWorldCLR(hkgDisplayContextCLR context, bool b) { }

		public void addDisplayObject(hkgDisplayObjectCLR obj) { m_objects.Add(obj); }
		public void removeDisplayObject(hkgDisplayObjectCLR obj) { m_objects.Remove(obj); }
		public int getNumDisplayObjects() { return m_objects.Count; }
		public hkgDisplayObjectCLR getDisplayObject(int i) { return m_objects[i]; }
		public int findDisplayObject(hkgDisplayObjectCLR obj) { return m_objects.IndexOf(obj); }
		public hkgLightManagerCLR getLightManager() { return m_lightManager; }
		public void setHardwareSkinning(bool on) { }
		public void setMutableObjectsUpdatedPerFrame(int n) { }
		public void getShadowWorldBounds(hkgAabbCLR bounds, hkgCameraCLR camera) { }
		public void render(hkgDisplayContextCLR context, bool frustumCull, bool shadows, bool b) { }
		public void advanceToFrame(int frame, bool b, hkgWindowCLR window) { }
		public void Dispose() { }
	}

	public class hkgFaceSetPickDataCLR : IDisposable
	{
		public int getMatFaceSetIndex() { return 0; }
		public int getMatFaceSetSubIndex() { return 0; }
		public int getPrimIndex() { return 0; }
		public int getPrimTriIndex() { return 0; }
		/// <summary>
		/// Always 0, 1 and 2 in this stub, like the fixed zeros above, while real pick data names
		/// the vertices of the triangle that was hit.
		/// </summary>
		public void getVertexIndices(ref int v0, ref int v1, ref int v2) { v0 = 0; v1 = 1; v2 = 2; }
		public void Dispose() { }
	}

	public class hkgGeomPickDataCLR
	{
		public hkgFaceSetPickDataCLR getFacePickData(int i) { return new hkgFaceSetPickDataCLR(); }
	}

	public class hkgObjectPickDataCLR
	{
		public hkgGeomPickDataCLR getGeomPickData(int i) { return new hkgGeomPickDataCLR(); }
	}

	public class hkgViewportPickDataCLR : IDisposable
	{
		public int m_objectIndex = -1;
		public hkgVector3CLR m_worldPos;
		public hkgVector3CLR m_localPos;

		public int getClosestObjectIndex() { return m_objectIndex; }
		public hkgVector3CLR getClosestObjectWorldPos() { return m_worldPos; }
		public hkgVector3CLR getClosestGeometryLocalPos() { return m_localPos; }
		public int getClosestGeometryIndex() { return 0; }
		public hkgObjectPickDataCLR getObjectPickData(int i) { return new hkgObjectPickDataCLR(); }
		public void Dispose() { }
	}
}
