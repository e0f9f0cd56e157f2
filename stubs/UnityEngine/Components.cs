// Stand-in for the Unity engine's animation, audio, effects, rendering and camera components: state only,
// except the camera's pinhole projection and Renderer.isVisible, which the scripts' logic reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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
		/// <summary>
		/// Always zero here, unlike Unity, which reports the root-motion movement of the last
		/// frame.
		/// </summary>
		public Vector3 deltaPosition => Vector3.zero;
		/// <summary>
		/// This is not Unity's hash function, so a name gives a different integer than in the
		/// engine. These hashes only match others made by this stub.
		/// </summary>
		public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }
		// A trigger enters the state of that name.
		public void SetTrigger(string name) { parameters[name] = true; state = name; stateStart = Time.time; }
		public void SetBool(string name, bool v) => parameters[name] = v;
		public void SetFloat(int id, float v, float damp, float dt) => parameters["#" + id] = v;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		/// <summary>
		/// Here normalizedTime is the seconds since the last trigger, with length fixed at 1. Unity
		/// instead gives the fraction of the state's length that has played.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state, length = 1, speed = speed, normalizedTime = Time.time - stateStart };
		/// <summary>
		/// Always false here; Unity reports true while a transition is running.
		/// </summary>
		public bool IsInTransition(int layer) => false;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		bool playing;
		public bool isPlaying => playing && isActiveAndEnabled;
		public void Play() => playing = true;
		public void Play(ulong delay) => playing = true;
		public void Stop() => playing = false;
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class Light : Behaviour { }

	public class Texture : Object
	{
		public int width = 8, height = 8;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Returns a new shader for any name, whereas Unity gives null for a shader it cannot find.
		/// </summary>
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
	}

	public class Renderer : Component
	{
		Material[] m_Materials = { new Material((Shader)null) { name = "Default-Material" } };
		[NonSerialized] bool ownMaterial;
		public bool enabled = true;
		// As in the engine, material gives this renderer its own copy of the shared material.
		public Material material
		{
			get { if (m_Materials.Length == 0) return null; if (!ownMaterial && m_Materials[0] != null) { m_Materials[0] = new Material(m_Materials[0]); ownMaterial = true; } return m_Materials[0]; }
			set => sharedMaterial = value;
		}
		public Material sharedMaterial { get => m_Materials.Length > 0 ? m_Materials[0] : null; set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; ownMaterial = true; } }
		// Seen by an enabled camera under the same pinhole projection as WorldToViewportPoint.
		public bool isVisible => enabled && gameObject.activeInHierarchy && Camera.allCameras.Any(c => c.Sees(transform.position));
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public void SetPosition(int i, Vector3 p) => points[i] = p;
		public Vector3 GetPosition(int i) => points[i];
	}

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
			// Only 6 or 8 hex digits are accepted here, whereas Unity also parses the short #RGB
			// and #RGBA forms.
			if (s.Length != 6 && s.Length != 8) return false;
			if (!uint.TryParse(s, System.Globalization.NumberStyles.HexNumber, null, out uint v)) return false;
			if (s.Length == 6) v = v << 8 | 0xff;
			color = new Color((v >> 24 & 0xff) / 255f, (v >> 16 & 0xff) / 255f, (v >> 8 & 0xff) / 255f, (v & 0xff) / 255f);
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic, useOcclusionCulling = true;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int pixelWidth => (int)(Screen.width * rect.width);
		public int pixelHeight => (int)(Screen.height * rect.height);
		public float aspect => (float)pixelWidth / Math.Max(1, pixelHeight);
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
		public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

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
}
