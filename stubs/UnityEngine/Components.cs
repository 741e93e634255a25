// Stand-in for the Unity engine (not the engine): the camera and the plain state holders
// (renderer, material, mesh, texts, GUI texture, audio, particles, animation, light, text asset),
// written from the scripts' calls. Art and sound are blank.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public TransparencySortMode transparencySortMode;

		/// <summary>
		/// Returns the first enabled camera on an active object, in creation order, whatever its
		/// tag. Unity's Camera.main returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Scene.objects)
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled && go.activeInHierarchy) return cam;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * (Screen.width * rect.width) / (Screen.height * rect.height); } }

		/// <summary>
		/// Always maps as an orthographic camera. Unity uses a perspective projection for cameras
		/// that are not orthographic.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / HalfWidth + 1) / 2 * rect.width * Screen.width + rect.x * Screen.width,
				(local.y / orthographicSize + 1) / 2 * rect.height * Screen.height + rect.y * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3(((position.x - rect.x * Screen.width) / (rect.width * Screen.width) * 2 - 1) * HalfWidth,
				((position.y - rect.y * Screen.height) / (rect.height * Screen.height) * 2 - 1) * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, transform.rotation * Vector3.forward);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public Material(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public int width = 256;
		public int height = 256;

		internal Texture(string name) { this.name = name; }
	}

	public class PhysicsMaterial2D : Object
	{
		internal PhysicsMaterial2D(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material("Blank");
		bool instanced;

		// Like the engine, the first read gives this renderer its own copy of the material.
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
				instanced = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}

		internal override void OnCopied() { instanced = false; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		// A blank quad.
		public Mesh sharedMesh = new Mesh { vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0) } };
		bool instanced;

		public Mesh mesh
		{
			get
			{
				if (!instanced) sharedMesh = new Mesh { vertices = (Vector3[])sharedMesh.vertices.Clone(), colors = (Color[])sharedMesh.colors.Clone() };
				instanced = true;
				return sharedMesh;
			}
		}

		internal override void OnCopied() { instanced = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		// The screen rectangle: the transform's position and scale in screen fractions, plus the inset.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 pos = transform.position, scale = transform.lossyScale;
			float w = scale.x * Screen.width, h = scale.y * Screen.height;
			Rect r = new Rect(pos.x * Screen.width - w / 2 + pixelInset.x, pos.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1.0f;
		public float pitch = 1.0f;
		public bool loop;
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }

		internal override void EngineAwake() { if (playOnAwake) Play(); }
	}

	// Plays for `duration` seconds of scaled time after Play (for ever when looping).
	public class ParticleSystem : Component
	{
		public float duration = 1.0f;
		public bool loop;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		float elapsed;

		public void Play() { isPlaying = true; elapsed = 0; }
		public void Stop() { isPlaying = false; }

		internal override void EngineAwake() { if (playOnAwake) Play(); }
		internal override void EngineUpdate(float dt)
		{
			elapsed += dt;
			if (isPlaying && !loop && elapsed >= duration) isPlaying = false;
		}
	}

	// Plays for `length` seconds of scaled time after Play.
	public class Animation : Behaviour
	{
		public float length = 1.0f;
		public bool playAutomatically;
		public bool isPlaying { get; private set; }
		float elapsed;

		public bool Play() { isPlaying = true; elapsed = 0; return true; }

		internal override void EngineAwake() { if (playAutomatically) Play(); }
		internal override void EngineUpdate(float dt)
		{
			elapsed += dt;
			if (isPlaying && elapsed >= length) isPlaying = false;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1.0f;
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
