// Stand-in for the Unity engine's rendering (UnityEngine.Camera, Screen, Renderer, Material,
// ParticleEmitter), not the engine itself: nothing is drawn. A camera maps screen pixels to world
// units by its orthographic size; materials only hold colours.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>
		/// The first active camera tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (Object pObject in EngineHost.FindActive(typeof(Camera)))
					if (((Camera)pObject).tag == "MainCamera")
						return (Camera)pObject;
				return null;
			}
		}

		private float WorldPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 pScreenVec3)
		{
			Vector3 pCenter = transform.position;
			return new Vector3(pCenter.x + (pScreenVec3.x - Screen.width / 2f) * WorldPerPixel, pCenter.y + (pScreenVec3.y - Screen.height / 2f) * WorldPerPixel, pCenter.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 pWorldVec3)
		{
			Vector3 pCenter = transform.position;
			return new Vector3((pWorldVec3.x - pCenter.x) / WorldPerPixel + Screen.width / 2f, (pWorldVec3.y - pCenter.y) / WorldPerPixel + Screen.height / 2f, 0f);
		}
	}

	public sealed class Material : Object
	{
		private readonly Dictionary<string, Color> pColorDict = new Dictionary<string, Color>();

		public void SetColor(string sName, Color pColor) { pColorDict[sName] = pColor; }
	}

	public class Renderer : Behaviour
	{
		private Material pMaterial;

		public int sortingOrder;

		/// <summary>
		/// Each renderer's own material, made on first use.
		/// </summary>
		public Material material
		{
			get { return pMaterial ?? (pMaterial = new Material { name = name + " (Instance)" }); }
			set { pMaterial = value; }
		}
	}

	public sealed class ParticleEmitter : Behaviour
	{
	}
}
