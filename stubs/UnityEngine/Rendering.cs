// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, cameras, text,
// particles, animation and sound as plain data; nothing is drawn or played. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Gives a shader for any name, whereas Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public Color GetColor(string propertyName) { return propertyName == "_Color" ? color : colors.TryGetValue(propertyName, out Color c) ? c : new Color(0, 0, 0, 0); }
		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else colors[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material(Shader.Find("Diffuse"));
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2]; // two positions by default, as in Unity
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		public void Optimize() { }
	}
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera mainCamera { get { return main; } }
		public static Camera main
		{
			get
			{
				// Takes the first MainCamera-tagged object with a Camera, enabled or not, whereas
				// Unity skips disabled cameras.
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					var c = g.GetComponent<Camera>();
					if (c != null) return c;
				}
				return null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Treats the camera as orthographic, looking along +z, and ignores its rotation,
			// whereas Unity uses the camera's projection and orientation.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(p);
			o.z = transform.position.z;
			return new Ray { origin = o, direction = transform.forward };
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public string clip;
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { clip = animation; isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
