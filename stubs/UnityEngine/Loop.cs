// Stand-in for the Unity engine's player loop: script messages, coroutines, Invoke, Time, object lifetime and Instantiate's copy.
// The host (example/, tests/) calls Engine.LoadScene once and Engine.Step for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 0.02f;
		public static Action<int> BuildScene;
		public static bool Quitting;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static readonly List<Action> mainThread = new List<Action>();
		public static readonly List<Exception> exceptions = new List<Exception>();
		internal static int pendingScene = -1;
		internal static AsyncOperation pendingSceneOp;

		internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }

		public static void LoadScene(int index)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
			Time.levelStart = Time.time;
			BuildScene?.Invoke(index);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); exceptions.Clear();
			lock (mainThread) mainThread.Clear();
			Time.Reset(); Physics.Reset(); Input.Reset();
			Quitting = false; pendingScene = -1; pendingSceneOp = null;
		}

		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames && !Quitting; i++) Step();
		}

		public static void Step()
		{
			Time.Advance(FrameTime);
			Networking.WebHosts.Await();
			Action[] posted;
			lock (mainThread) { posted = mainThread.ToArray(); mainThread.Clear(); }
			foreach (Action a in posted) Safe(a);
			RunStarts();
			// FixedUpdate, the physics step and WaitForFixedUpdate resumptions run exactly once
			// per frame whenever timeScale is above zero, whatever FrameTime and fixedDeltaTime
			// are. Unity instead runs as many fixed steps as the scaled time elapsed covers, which
			// can be none or several. With FrameTime 0.02 and fixedDeltaTime 0.01, Unity would
			// step twice a frame, this stub once.
			if (Time.timeScale > 0)
			{
				Time.inFixed = true;
				foreach (MonoBehaviour mb in Live()) if (mb.m_FixedUpdate != null && mb.m_Live) Safe(mb.m_FixedUpdate);
				Physics.Simulate(Time.fixedDeltaTime);
				Time.inFixed = false;
				Resume(Coroutine.Wait.FixedUpdate);
			}
			RunStarts();  // scripts made live by the physics messages start before their first Update
			foreach (MonoBehaviour mb in Live()) if (mb.m_Update != null && mb.m_Live) Safe(mb.m_Update);
			RunInvokes();
			Resume(Coroutine.Wait.Frame);
			foreach (MonoBehaviour mb in Live()) if (mb.m_AnimatorMove != null && mb.m_Live && mb.GetComponent<Animator>() is Animator an && an.isActiveAndEnabled) Safe(mb.m_AnimatorMove);
			AI.NavMeshAgent.StepAll(Time.deltaTime);
			foreach (MonoBehaviour mb in Live()) if (mb.m_LateUpdate != null && mb.m_Live) Safe(mb.m_LateUpdate);
			foreach (MonoBehaviour mb in Live()) if (mb is UI.Graphic g && g.OwnVertices) g.Rebuild();
			Resume(Coroutine.Wait.EndOfFrame);
			foreach (var d in destroys.ToArray()) if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
			if (pendingScene >= 0)
			{
				int s = pendingScene; pendingScene = -1;
				LoadScene(s);
				if (pendingSceneOp != null) { pendingSceneOp.Complete(); pendingSceneOp = null; }
			}
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.m_Destroyed) Messages.Send(mb, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			Quitting = true;
		}

		static MonoBehaviour[] Live() => behaviours.Where(b => b.m_Live).ToArray();

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed) { mb.m_Started = true; Messages.Send(mb, "Start", null); }
		}

		static void RunInvokes()
		{
			if (Time.timeScale <= 0) return;
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Contains(i)) continue;
				if (i.target.m_Destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
				Messages.Send(i.target, i.method, null);
			}
		}

		static void Resume(Coroutine.Wait kind)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.Done && c.Ready(kind)) c.Advance();
			coroutines.RemoveAll(c => c.Done);
		}

		internal static void Safe(Action a)
		{
			try { a(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.m_Update = Messages.Bind(mb, "Update");
				mb.m_FixedUpdate = Messages.Bind(mb, "FixedUpdate");
				mb.m_LateUpdate = Messages.Bind(mb, "LateUpdate");
				mb.m_AnimatorMove = Messages.Bind(mb, "OnAnimatorMove");
				behaviours.Add(mb);
				Refresh(mb.m_GameObject, false, mb);
			}
			else if (c is Collider col) Physics.colliders.Add(col);
			else if (c is AI.NavMeshAgent agent) AI.NavMeshAgent.all.Add(agent);
			else if (c is Rigidbody rb) Physics.bodies.Add(rb);
		}

		// Brings the object's scripts (and its children's) in line with their active and enabled state:
		// Awake once the object is first active, OnEnable/OnDisable as the state changes.
		internal static void Refresh(GameObject root, bool children = true, MonoBehaviour only = null)
		{
			var list = children ? root.Subtree(true).ToList() : new List<GameObject> { root };
			foreach (GameObject go in list)
			{
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_Destroyed || (only != null && mb != (object)only)) continue;
					if (active && !mb.m_Awoken) { mb.m_Awoken = true; Messages.Send(mb, "Awake", null); }
					bool live = active && mb.m_Enabled && !mb.m_Destroyed;
					if (live && !mb.m_Live) { mb.m_Live = true; Messages.Send(mb, "OnEnable", null); }
					else if (!live && mb.m_Live) { mb.m_Live = false; Messages.Send(mb, "OnDisable", null); }
					if (!active) mb.StopAllCoroutines();
				}
			}
		}

		// Removed at the end of the frame it falls due in, as in the engine.
		internal static void ScheduleDestroy(Object obj, float due) => destroys.Add((obj, due));

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.m_Destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) { DestroyComponent(c); c.m_GameObject?.components.Remove(c); }
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.m_Live) { mb.m_Live = false; Messages.Send(mb, "OnDisable", null); }
				if (mb.m_Awoken) Messages.Send(mb, "OnDestroy", null);
				mb.StopAllCoroutines();
				invokes.RemoveAll(i => i.target == (object)mb);
				behaviours.Remove(mb);
			}
			if (c is Collider col) Physics.Removed(col);
			if (c is Rigidbody rb) Physics.bodies.Remove(rb);
			if (c is AI.NavMeshAgent agent) AI.NavMeshAgent.all.Remove(agent);
			c.m_Destroyed = true;
		}
	}

	// Calls script methods by name, as the engine does for its messages.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return cache[(type, name)] = m;
		}

		internal static Action Bind(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name);
			return m == null || m.GetParameters().Length != 0 ? null : (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
		}

		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			return m.Invoke(mb, args);
		}

		// Sends a message; a method that returns IEnumerator runs as a coroutine.
		internal static void Send(MonoBehaviour mb, string name, object arg)
		{
			if (Find(mb.GetType(), name) == null) return;
			Engine.Safe(() =>
			{
				if (Call(mb, name, arg) is IEnumerator routine) mb.StartCoroutine(routine);
			});
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public event Action<AsyncOperation> completed;
		internal void Complete() { isDone = true; completed?.Invoke(this); }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, FixedUpdate, EndOfFrame }
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool Done { get; private set; }
		object waitingOn;
		float resumeAt;
		int readyFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner; stack.Push(routine);
		}

		internal void Stop()
		{
			Done = true;
			owner.m_Coroutines.Remove(this);
		}

		internal bool Ready(Wait kind)
		{
			if (owner.m_Destroyed) { Stop(); return false; }
			if (Time.frameCount < readyFrame) return false;
			switch (waitingOn)
			{
				case WaitForFixedUpdate _: return kind == Wait.FixedUpdate;
				case WaitForEndOfFrame _: return kind == Wait.EndOfFrame;
				case WaitForSeconds _: return kind == Wait.Frame && Time.time >= resumeAt;
				case Coroutine c: return kind == Wait.Frame && c.Done;
				case AsyncOperation op: return kind == Wait.Frame && op.isDone;
				case CustomYieldInstruction y: return kind == Wait.Frame && !y.keepWaiting;
				default: return kind == Wait.Frame;
			}
		}

		internal void Advance()
		{
			while (!Done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (Done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { stack.Push(nested); continue; }
				waitingOn = cur;
				if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				readyFrame = cur is WaitForEndOfFrame || cur is WaitForFixedUpdate ? Time.frameCount : Time.frameCount + 1;
				return;
			}
		}
	}

	public static class Time
	{
		static double now, fixedNow;
		/// <summary>
		/// time reads the frame clock even inside FixedUpdate, whereas Unity returns fixedTime when
		/// called from there.
		/// </summary>
		public static float time => (float)now;
		public static float deltaTime => inFixed ? fixedDeltaTime : frameDelta;
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime => (float)fixedNow;
		public static float timeScale { get; set; } = 1;
		public static float timeSinceLevelLoad => time - levelStart;
		public static int frameCount { get; private set; }
		internal static float levelStart, frameDelta;
		internal static bool inFixed;

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			frameDelta = dt * timeScale;
			now += (double)dt * timeScale;
			// fixedTime grows by one fixedDeltaTime per frame while timeScale is above zero, so it
			// drifts from time whenever FrameTime times timeScale differs from fixedDeltaTime. In
			// Unity the two stay within one fixed step. Example: with FrameTime 0.02 and timeScale
			// 0.5, time gains 0.01 per frame here but fixedTime gains 0.02.
			if (timeScale > 0) fixedNow += fixedDeltaTime;
		}
		internal static void Reset() { now = 0; fixedNow = 0; frameCount = 0; levelStart = 0; timeScale = 1; frameDelta = 0; }
	}

	// Instantiate's copy: the hierarchy with its components; serialized field values copied, references into the hierarchy pointing at the copies.
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject CloneHierarchy(GameObject original, Transform parent, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject root = CopyObjects(original, map, pairs);
			root.name = original.name + "(Clone)";
			root.m_Active = false;
			if (parent != null) root.transform.SetParent(parent, false);
			root.transform.position = position; root.transform.rotation = rotation;
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			foreach (var (from, to) in pairs) Engine.Added(to);
			root.m_Active = original.m_Active;
			Engine.Refresh(root);
			return root;
		}

		static GameObject CopyObjects(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, layer = src.layer };
			go.m_Active = src.m_Active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocal(src.transform);
			if (src.transform is RectTransform rs) ((RectTransform)go.transform).CopyRect(rs);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject cc = CopyObjects(child.gameObject, map, pairs);
				cc.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly || !(from is MonoBehaviour);
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsInitOnly) continue;
					if (!engineType && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (engineType && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Copy(f.GetValue(from), map, engineType));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
		}

		static object Copy(object v, Dictionary<Object, Object> map, bool shallow)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case string _: return v;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, false), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(Copy(e, map, false));
					return nl;
			}
			Type t = v.GetType();
			if (!shallow && t.IsClass && t.IsSerializable && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
			{
				object n = Activator.CreateInstance(t, true);
				// Nested serializable objects get every instance field of their type copied,
				// private fields and fields marked NonSerialized included. Unity serializes only
				// the public or SerializeField fields of such classes.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, Copy(f.GetValue(v), map, false));
				return n;
			}
			// Values of any other type, such as a Dictionary or HashSet from the system library,
			// are returned as they are, so the clone and the original share one instance. Unity
			// does not serialize such fields, so its clone keeps whatever its own field
			// initializers produced.
			return v;
		}
	}
}
