// Stand-in for the Unity engine's rendering parts: assets (Texture, Sprite, Font, TextAsset,
// Material, Mesh), Renderer, MeshFilter, ParticleSystem, Light, Projector and Camera. Nothing
// draws: each keeps what scripts set so that they read it back. Camera.main and ScreenPointToRay
// work for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class Font : Object { }

	public class TextAsset : Object
	{
		/// <summary>The asset's content, set by the host.</summary>
		public string text { get; set; } = "";
	}

	public class Material : Object
	{
		// Property values (Color or Texture) by name, in lists so that Instantiate copies them.
		readonly List<string> names = new List<string>();
		readonly List<object> values = new List<object>();

		object Get(string name)
		{
			int i = names.IndexOf(name);
			return i < 0 ? null : values[i];
		}

		void Set(string name, object value)
		{
			int i = names.IndexOf(name);
			if (i < 0) { names.Add(name); values.Add(value); }
			else values[i] = value;
		}

		public Color GetColor(string name) { return Get(name) is Color c ? c : default(Color); }
		public void SetColor(string name, Color value) { Set(name, value); }
		public void SetTexture(string name, Texture value) { Set(name, value); }
	}

	public class Mesh : Object
	{
		Vector2[] uvValue = new Vector2[0];

		// Copied in and out, as Unity does.
		public Vector2[] uv
		{
			get { return (Vector2[])uvValue.Clone(); }
			set { uvValue = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		Mesh instance;

		// The first read gives this filter its own copy of the mesh, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (m_Mesh != null && m_Mesh != instance)
				{
					instance = Instantiate(m_Mesh);
					instance.name = m_Mesh.name + " Instance";
					m_Mesh = instance;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		Material instance;

		[field: SerializeField] public bool enabled { get; set; } = true;

		// The first read gives this renderer its own copy of the material, as Unity does.
		public Material material
		{
			get
			{
				if (m_Material != null && m_Material != instance)
				{
					instance = Instantiate(m_Material);
					instance.name = m_Material.name + " (Instance)";
					m_Material = instance;
				}
				return m_Material;
			}
			set { m_Material = instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	// The legacy (Unity 5.3) properties, kept as set; no particles are simulated.
	public class ParticleSystem : Component
	{
		[field: SerializeField] public float startSize { get; set; } = 1;
		[field: SerializeField] public float startLifetime { get; set; } = 5;
		[field: SerializeField] public float emissionRate { get; set; } = 10;
		[field: SerializeField] public bool enableEmission { get; set; } = true;
		[field: SerializeField] public float duration { get; set; } = 5;
		public float time { get; set; }
	}

	public class Light : Behaviour
	{
		[field: SerializeField] public float range { get; set; } = 10;
		[field: SerializeField] public int cullingMask { get; set; } = -1;
	}

	public class Projector : Behaviour
	{
		[field: SerializeField] public float orthographicSize { get; set; } = 10;
		[field: SerializeField] public float aspectRatio { get; set; } = 1;
		[field: SerializeField] public Material material { get; set; }
	}

	public class Camera : Behaviour
	{
		const float FieldOfView = 60;

		[field: SerializeField] public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		[field: SerializeField] public float depth { get; set; }
		[field: SerializeField] public int cullingMask { get; set; } = -1;

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		// The first active, enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
					if (go.activeInHierarchy && go.CompareTag("MainCamera"))
					{
						Camera c = go.components.OfType<Camera>().FirstOrDefault(k => !k.destroyed && k.enabled);
						if (c != null) return c;
					}
				return null;
			}
		}

		public void Render() { }

		// A plain perspective projection from the camera's transform, the screen's aspect.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			float x = (position.x / Screen.width * 2 - 1) * tan * aspect;
			float y = (position.y / Screen.height * 2 - 1) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}

		// Where a world point falls on the screen: the inverse of ScreenPointToRay (z its depth).
		internal Vector3 ScreenPoint(Vector3 world)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float tan = (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((v.x / v.z / tan / aspect + 1) / 2 * Screen.width, (v.y / v.z / tan + 1) / 2 * Screen.height, v.z);
		}
	}
}
