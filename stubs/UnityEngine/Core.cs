// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		static int nextId;
		internal bool m_Destroyed;
		readonly int m_Id = ++nextId;
		string m_Name = "";
		public virtual string name { get => m_Name; set => m_Name = value; }
		public int GetInstanceID() => m_Id;
		public override string ToString() => $"{name} ({GetType().FullName})";
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && m_Destroyed;
		public override int GetHashCode() => m_Id;

		static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, position, rotation);

		static Object Clone(Object original, Transform parent, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null) { Object copy = (Object)original.MemberwiseClone(); copy.m_Destroyed = false; copy.name = original.name + "(Clone)"; return copy; }
			GameObject clone = Cloner.CloneHierarchy(go, parent, position, rotation);
			if (original is GameObject) return clone;
			return clone.components[go.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.ScheduleDestroy(obj, Time.time + t);
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;
		public Transform transform { get; private set; }
		/// <summary>
		/// Any string can be stored as a tag here, whereas Unity throws for a tag not defined in
		/// the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] types) : this(name, false) { foreach (Type t in types) AddComponent(t); }
		internal GameObject(string name, bool isRect)
		{
			this.name = name;
			transform = isRect ? new RectTransform() : new Transform();
			transform.m_GameObject = this;
			transform.name = name;
			components.Add(transform);
			Engine.objects.Add(this);
		}
		public GameObject gameObject => this;

		// A UI object's own transform becomes a RectTransform, as in the engine.
		RectTransform MakeRect()
		{
			var rt = new RectTransform { m_GameObject = this };
			rt.CopyLocal(transform);
			rt.m_Parent = transform.m_Parent;
			if (rt.m_Parent != null) rt.m_Parent.m_Children[rt.m_Parent.m_Children.IndexOf(transform)] = rt;
			foreach (Transform c in transform.m_Children) { c.m_Parent = rt; rt.m_Children.Add(c); }
			components[0] = rt;
			transform.m_Destroyed = true;
			return (RectTransform)(transform = rt);
		}
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => !m_Destroyed && m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || type == typeof(Transform)) return transform is RectTransform || type == typeof(Transform) ? transform : MakeRect();
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.m_Destroyed && type.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.m_Destroyed && c.GetType().Name == type);
		public T[] GetComponents<T>() => components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray();

		// The object itself, active or not, then its children depth first; a child switched off (and
		// what is under it) only when asked.
		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (m_Destroyed) yield break;
			yield return this;
			foreach (Transform child in transform.m_Children.ToArray())
				if (includeInactive || child.gameObject.m_Active)
					foreach (GameObject g in child.gameObject.Subtree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Subtree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.m_Parent)
				if (t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null && !(c is Object o && !o)) return c; }
			return default;
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		/// <summary>
		/// options is never read in this stub, whereas Unity uses it to decide whether a message
		/// with no receiver is an error.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed) Messages.Send(mb, methodName, value);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in Engine.objects.Where(g => g.transform.m_Parent == null && g.name == parts[0] && g.activeInHierarchy))
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		/// <summary>
		/// A tag that is not defined gives null, or an empty array, in this stub, unlike Unity,
		/// which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		public override string name { get => m_GameObject?.name ?? base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
		public bool CompareTag(string t) => m_GameObject.tag == t;
		public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (m_GameObject != null) Engine.Refresh(m_GameObject, false); }
		}
		public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Live, m_Started;
		internal Action m_Update, m_FixedUpdate, m_LateUpdate, m_AnimatorMove;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			m_Coroutines.Add(c);
			Engine.coroutines.Add(c);
			c.Advance();
			return c;
		}
		public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop(); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
	}

	public class ScriptableObject : Object { }

	public static class Debug
	{
		public static bool Quiet;
		public static void Log(object message) { if (!Quiet) Console.WriteLine(message); }
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception e) { Engine.exceptions.Add(e); Console.Error.WriteLine(e); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	/// <summary>
	/// min and max are dropped here; Unity keeps them in the attribute's min and max fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
}
