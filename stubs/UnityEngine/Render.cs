// Stand-in for the Unity engine: cameras, renderers, materials, textures, meshes and sound.
// Nothing is drawn or played; each keeps the state its callers read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public float fov { get => fieldOfView; set => fieldOfView = value; }
		/// <summary>
		/// Read-only here and always the full screen's width over height; in Unity, aspect can be
		/// set and by default follows the camera's own viewport rectangle.
		/// </summary>
		public float aspect => Screen.width / (float)Screen.height;

		public static Camera main => Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographic ? orthographicSize : TanHalf * v.z;
			Vector3 local = new Vector3((2 * v.x - 1) * h * aspect, (2 * v.y - 1) * h, v.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographic ? orthographicSize : TanHalf * l.z;
			return new Vector3((l.x / (h * aspect) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 v = ScreenToViewportPoint(p), start = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(start, orthographic ? transform.forward : start - transform.position);
		}
	}

	public static class GeometryUtility
	{
		/// <summary>Left, right, bottom, top, near and far, each normal pointing inward.</summary>
		public static Plane[] CalculateFrustumPlanes(Camera cam)
		{
			Transform t = cam.transform;
			Quaternion r = t.rotation;
			Vector3 p = t.position, f = r * Vector3.forward;
			float ty = cam.orthographic ? 0 : (float)Math.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2), tx = ty * cam.aspect;
			float oy = cam.orthographic ? cam.orthographicSize : 0, ox = oy * cam.aspect;
			return new[]
			{
				new Plane(r * new Vector3(1, 0, tx), p + r * new Vector3(-ox, 0, 0)),
				new Plane(r * new Vector3(-1, 0, tx), p + r * new Vector3(ox, 0, 0)),
				new Plane(r * new Vector3(0, 1, ty), p + r * new Vector3(0, -oy, 0)),
				new Plane(r * new Vector3(0, -1, ty), p + r * new Vector3(0, oy, 0)),
				new Plane(f, p + f * cam.nearClipPlane),
				new Plane(-f, p + f * cam.farClipPlane),
			};
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds b)
		{
			foreach (Plane pl in planes)
			{
				Vector3 e = b.extents, n = pl.normal;
				if (pl.GetDistanceToPoint(b.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z)) < 0) return false;
			}
			return true;
		}
	}

	public class Shader : Object
	{
		public Shader(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { ARGB32, RGB24 }

	/// <summary>A new texture starts mid grey; coordinates outside it wrap around.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(new Color(0.5f, 0.5f, 0.5f), width * height).ToArray();
		}
		int Index(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;
		public Color GetPixel(int x, int y) => pixels[Index(x, y)];
		public void SetPixel(int x, int y, Color c) { pixels[Index(x, y)] = c; }
		/// <summary>
		/// Does nothing in this stub, because pixels are read straight from the array; in Unity,
		/// Apply uploads the SetPixel changes to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; name = shader?.name; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			textures = new Dictionary<string, Texture>(source.textures);
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetTexture(string key, Texture t) { textures[key] = t; }
		public Texture GetTexture(string key) => textures.TryGetValue(key, out Texture t) ? t : null;
		public void SetColor(string key, Color c) { colors[key] = c; }
		public Color GetColor(string key) => colors.TryGetValue(key, out Color c) ? c : Color.white;
		public void SetTextureOffset(string key, Vector2 offset) { offsets[key] = offset; }
		public Vector2 GetTextureOffset(string key) => offsets.TryGetValue(key, out Vector2 o) ? o : Vector2.zero;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	/// <summary>The material is the renderer's own copy.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		internal Material mat;
		/// <summary>
		/// Unlike Unity, where reading material first gives the renderer its own clone of the
		/// shared material, this getter returns the stored material unchanged, and materials wraps
		/// that same one.
		/// </summary>
		public Material material { get => mat; set => mat = value; }
		public Material[] materials => new[] { mat };

		/// <summary>The world box around the mesh, or around a unit cube without one.</summary>
		public Bounds bounds
		{
			get
			{
				Mesh m = GetComponent<MeshFilter>()?.sharedMesh;
				IEnumerable<Vector3> pts = (m != null && m.vertices.Length > 0 ? m.vertices : new[] { new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, 0.5f, 0.5f) })
					.Select(transform.TransformPoint).ToList();
				Vector3 lo = new Vector3(pts.Min(p => p.x), pts.Min(p => p.y), pts.Min(p => p.z)), hi = new Vector3(pts.Max(p => p.x), pts.Max(p => p.y), pts.Max(p => p.z));
				return new Bounds((lo + hi) / 2, hi - lo);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	/// <summary>Playing logs the clip and its volume.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play() => Host.Log("sound: " + (clip?.name ?? "(none)") + " volume " + volume.ToString("0.00"));
	}
}
