// Stand-in for UnityEngine's Resources and assets (Unity 4): Texture2D, Material, Renderer, Camera, AudioClip, AudioSource, AssetBundle, ParticleSystem, Gizmos. Nothing is drawn or heard; they hold what is set on them (an AudioSource writes a line for each Play and Stop); Load gives blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		// Prefab paths give a placeholder GameObject (a template outside the scene); the others a blank texture.
		public static Object Load(string path)
		{
			return Load(path, path != null && path.StartsWith("Prefabs/") ? typeof(GameObject) : typeof(Texture2D));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (s_Cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			int slash = path.LastIndexOf('/');
			o = Blank(systemTypeInstance, slash < 0 ? path : path.Substring(slash + 1));
			s_Cache[key] = o;
			return o;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance) { return new Object[0]; }
		public static void UnloadUnusedAssets() { }

		internal static Object Blank(Type type, string name)
		{
			Object o;
			if (type == typeof(GameObject) || type == typeof(Object)) o = new GameObject(name, true) { m_Placeholder = true };
			else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(64, 64);
			else if (type == typeof(Material)) o = new Material();
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) o = (Object)Activator.CreateInstance(type, true);
			else return null;
			o.name = name;
			return o;
		}
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public int width { get { return m_Width; } set { m_Width = value; } }
		public int height { get { return m_Height; } set { m_Height = value; } }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// A PNG gives its size.
		public bool LoadImage(byte[] data)
		{
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
			{
				m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		internal Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		internal Material m_Material;
		public bool enabled = true;

		public Material material
		{
			get { if (m_Material == null) m_Material = new Material { name = name }; return m_Material; }
			set { m_Material = value; }
		}
	}

	public sealed class Camera : Behaviour
	{
		Rect m_PixelRect = new Rect(0, 0, Screen.width, Screen.height);
		public Rect pixelRect { get { return m_PixelRect; } set { m_PixelRect = value; } }
		public float orthographicSize = 400f;
		public float farClipPlane = 1000f;

		// A ray from the camera along its forward axis; pointer hits come from the Host (see Physics.Raycast).
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.forward) { m_Camera = this };
		}

		// The camera on an active object named "MainCamera", else the first active camera.
		public static Camera mainCamera
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Scene.Objects.ToArray())
				{
					if (!go.ActiveInHierarchy) continue;
					foreach (Component c in go.m_Components)
					{
						var cam = c as Camera;
						if (cam == null || cam.m_Destroyed || !cam.enabled) continue;
						if (go.name == "MainCamera") return cam;
						if (first == null) first = cam;
					}
				}
				return first;
			}
		}
	}

	public sealed class AudioClip : Object { internal AudioClip() { } }

	// Makes no sound: each Play and Stop writes one line naming the clip, so that a run shows what would be heard.
	public sealed class AudioSource : Behaviour
	{
		bool m_Playing;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; Debug.Log("AudioSource: play " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop() { m_Playing = false; Debug.Log("AudioSource: stop " + clip.name); }
		public void PlayOneShot(AudioClip clip) { Debug.Log("AudioSource: play " + clip.name + " (once)"); }
	}

	public sealed class AnimationClip : Object { }

	public sealed class AssetBundle : Object
	{
		internal AssetBundle() { }
		public Object Load(string name, Type type) { return Resources.Blank(type, name); }
	}

	public sealed class ParticleSystem : Component
	{
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
