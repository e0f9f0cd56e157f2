// Stand-in for the Unity engine's animation, audio, effects, rendering and camera components: state only,
// except the camera's pinhole projection and Renderer.isVisible, which the scripts' logic reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }
	public class Avatar : Object { }

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime, length, speed;
		public bool IsName(string name) => state == name || (state != null && state.EndsWith("." + name));
		public int shortNameHash => Animator.StringToHash(state ?? "");
		public int tagHash => shortNameHash;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		float stateStart;
		public float speed = 1;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;
		public Avatar avatar;
		public Vector3 deltaPosition => Vector3.zero;
		public Quaternion deltaRotation => Quaternion.identity;
		public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }
		// A trigger enters the state of that name.
		public void SetTrigger(string name) { parameters[name] = true; state = name; stateStart = Time.time; }
		public void SetTrigger(int id) => parameters["#" + id] = true;
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void SetBool(string name, bool v) => parameters[name] = v;
		public void SetFloat(string name, float v) => parameters[name] = v;
		public void SetFloat(string name, float v, float damp, float dt) => parameters[name] = v;
		public void SetInteger(string name, int v) => parameters[name] = v;
		public void SetFloat(int id, float v) => parameters["#" + id] = v;
		public void SetFloat(int id, float v, float damp, float dt) => parameters["#" + id] = v;
		public void SetBool(int id, bool v) => parameters["#" + id] = v;
		public float GetFloat(int id) => GetFloat("#" + id);
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
		public void Play(string stateName) { state = stateName; stateStart = Time.time; }
		public void Play(string stateName, int layer) => Play(stateName);
		public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
		public void CrossFade(string stateName, float t) => Play(stateName);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state, length = 1, speed = speed, normalizedTime = Time.time - stateStart };
		public bool IsInTransition(int layer) => false;
		public void Rebind() { parameters.Clear(); state = ""; }
	}

	public class AudioClip : Object { public float length = 1; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, spatialBlend, time;
		public bool loop, mute, playOnAwake = true;
		bool playing;
		public bool isPlaying => playing && isActiveAndEnabled;
		public void Play() => playing = true;
		public void Play(ulong delay) => playing = true;
		public void PlayDelayed(float delay) => playing = true;
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void UnPause() => playing = true;
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
	}

	public class AudioListener : Behaviour { public static float volume = 1; public static bool pause; }

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public MainModule main => new MainModule();
		public EmissionModule emission => new EmissionModule();
		public void Play() => playing = true;
		public void Play(bool withChildren) => playing = true;
		public void Stop() => playing = false;
		public void Stop(bool withChildren) => playing = false;
		public void Pause() => playing = false;
		public void Clear() { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
		public struct MainModule { public float duration; public bool loop; public Color startColor; public float startSpeed, startSize; }
		public struct EmissionModule { public bool enabled; public float rateOverTime; }
	}

	public enum LightType { Spot, Directional, Point, Area }
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1, range = 10, spotAngle = 30;
		public LightType type = LightType.Point;
	}

	public class Texture : Object
	{
		public int width = 8, height = 8;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
		public void Apply() { }
		public byte[] EncodeToPNG() => new byte[0];
	}

	public class RenderTexture : Texture { public RenderTexture(int w, int h, int d) { width = w; height = h; } }

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; name = source.name; foreach (var kv in source.textures) textures[kv.Key] = kv.Value; }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetTexture(string name, Texture t) => textures[name] = t;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
		public void SetColor(string name, Color c) { if (name == "_Color") color = c; }
		public void SetFloat(string name, float v) { }
	}

	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public class Renderer : Component
	{
		Material[] m_Materials = { new Material((Shader)null) { name = "Default-Material" } };
		[NonSerialized] bool ownMaterial;
		public bool enabled = true, receiveShadows = true;
		// As in the engine, material gives this renderer its own copy of the shared material.
		public Material material
		{
			get { if (m_Materials.Length == 0) return null; if (!ownMaterial && m_Materials[0] != null) { m_Materials[0] = new Material(m_Materials[0]); ownMaterial = true; } return m_Materials[0]; }
			set => sharedMaterial = value;
		}
		public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; ownMaterial = true; } }
		public Material[] materials { get => m_Materials; set => m_Materials = value ?? new Material[0]; }
		public Material[] sharedMaterials { get => m_Materials; set => materials = value; }
		public Bounds bounds => new Bounds(transform.position, Vector3.one);
		// Seen by an enabled camera under the same pinhole projection as WorldToViewportPoint.
		public bool isVisible => enabled && gameObject.activeInHierarchy && Camera.allCameras.Any(c => c.Sees(transform.position));
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public float startWidth = 1, endWidth = 1;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;
		public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
		public void SetVertexCount(int n) => positionCount = n;
		public void SetPosition(int i, Vector3 p) => points[i] = p;
		public Vector3 GetPosition(int i) => points[i];
		public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
	}
	public class TrailRenderer : Renderer { public float time; }

	public static class ColorUtility
	{
		public static bool TryParseHtmlString(string s, out Color color)
		{
			color = Color.white;
			if (string.IsNullOrEmpty(s)) return false;
			s = s.Trim();
			if (s.StartsWith("#")) s = s.Substring(1);
			else
			{
				var named = typeof(Color).GetProperty(s.ToLowerInvariant());
				if (named == null) return false;
				color = (Color)named.GetValue(null);
				return true;
			}
			if (s.Length != 6 && s.Length != 8) return false;
			if (!uint.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out uint v)) return false;
			if (s.Length == 6) v = v << 8 | 0xff;
			color = new Color((v >> 24 & 0xff) / 255f, (v >> 16 & 0xff) / 255f, (v >> 8 & 0xff) / 255f, (v & 0xff) / 255f);
			return true;
		}
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
		public bool orthographic, useOcclusionCulling = true;
		public int cullingMask = -1;
		public Color backgroundColor;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int pixelWidth => (int)(Screen.width * rect.width);
		public int pixelHeight => (int)(Screen.height * rect.height);
		public float aspect => (float)pixelWidth / Math.Max(1, pixelHeight);
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
		public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		public static int allCamerasCount => allCameras.Length;

		// Simple pinhole projection: viewport x, y in 0..1 across the view, z the distance along the camera's forward.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (orthographic) return new Vector3(l.x / (2 * orthographicSize * aspect) + 0.5f, l.y / (2 * orthographicSize) + 0.5f, l.z);
			float f = 1f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float z = Math.Abs(l.z) < 1e-5f ? 1e-5f : l.z;
			return new Vector3(l.x * f / (aspect * z) / 2 + 0.5f, l.y * f / z / 2 + 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hy = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * hy * aspect, (v.y - 0.5f) * 2 * hy, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		public Ray ScreenPointToRay(Vector3 s)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, 1));
			return new Ray(transform.position, far - transform.position);
		}
		internal bool Sees(Vector3 p)
		{
			if (!isActiveAndEnabled) return false;
			Vector3 v = WorldToViewportPoint(p);
			return v.z > nearClipPlane && v.z < farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
		}
	}

	public static class QualitySettings { public static int vSyncCount, antiAliasing; public static void SetQualityLevel(int l) { } }
	public static class RenderSettings { public static bool fog; public static Color ambientLight; }
}
