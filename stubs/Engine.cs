// Stand-in for the Unity engine's player loop, driven by a host: the scene's objects, scene
// loading through builders that the host registers, messages called by name, the frame loop in
// game time (Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, end of frame, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time, repeatRate;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int? pendingLevel;
		static bool loading;

		/// <summary>Seconds of game time that one frame of Run takes.</summary>
		public static float FrameTime = 0.02f;

		/// <summary>True once Application.Quit has run; the host stops its loop.</summary>
		public static bool QuitRequested { get; private set; }

		/// <summary>Exceptions thrown by scripts: logged, as Unity does, and the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>Clears the scene, the time, the input and the registered scenes.</summary>
		public static void Reset()
		{
			// The scene unloads as Unity's does (OnDisable, OnDestroy), so scripts let go of static events.
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				DestroyNow(go);
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			invocations.Clear();
			scenes.Clear();
			Errors.Clear();
			pendingLevel = null;
			loading = false;
			QuitRequested = false;
			Time.Reset();
			Input.Clear(true);
			touching.Clear();
			hovered = null;
			GUI.clicks.Clear();
			Application.loadedLevel = 0;
		}

		/// <summary>Registers the builder of the next scene index, under its name.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Builds objects as a loaded scene holds them: their messages begin once the builder is done.</summary>
		static void Build(Action build)
		{
			int before = objects.Count;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.Skip(before).Where(o => o.transform.parent == null).ToList())
				if (go.InScene) Awaken(go);
		}

		/// <summary>Takes an object out of the scene: a prefab that scripts instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.Descendants()) objects.Remove(t.gameObject);
			return go;
		}

		public static void LoadLevel(int index)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				DestroyNow(go);
			Application.loadedLevel = index;
			Build(scenes[index].Value);
		}

		public static void LoadLevel(string name) { LoadLevel(SceneIndex(name)); }

		internal static int SceneIndex(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it isn't registered.");
			return index;
		}

		internal static void RequestLevel(int index) { pendingLevel = index; }

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += FrameTime) Step(FrameTime);
		}

		/// <summary>One frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.awoken && b.isActiveAndEnabled)
				{
					b.started = true;
					if (Invoke(b, "Start", null) is IEnumerator routine) b.StartCoroutine(routine);
				}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				SendToActive("FixedUpdate");
				PhysicsStep();
			}
			SendToActive("Update");
			AnimationStep();
			foreach (Invocation i in invocations.ToList())
			{
				if (i.time > Time.time || !invocations.Contains(i)) continue;
				if (i.target.destroyed) { invocations.Remove(i); continue; }
				if (i.repeatRate > 0) i.time += i.repeatRate; else invocations.Remove(i);
				Invoke(i.target, i.method, null);
			}
			foreach (Coroutine c in Behaviours().SelectMany(b => b.coroutines).ToList())
				if (!c.done && !c.atEndOfFrame && c.resumeFrame < Time.frameCount && c.resumeTime <= Time.time) Resume(c);
			SendToActive("LateUpdate");
			GuiPass();
			RenderPass();
			foreach (Coroutine c in Behaviours().SelectMany(b => b.coroutines).ToList())
				if (!c.done && c.atEndOfFrame) { c.atEndOfFrame = false; Resume(c); }
			foreach (var entry in destroyQueue.ToList())
				if (entry.Value <= Time.time) { destroyQueue.Remove(entry); DestroyNow(entry.Key); }
			Input.Clear();
			if (pendingLevel is int level) { pendingLevel = null; LoadLevel(level); }
		}

		// Filled in by the physics, animation and IMGUI parts of the stand-in.
		static partial void PhysicsStep();
		static partial void AnimationStep();
		static partial void GuiPass();

		// What the renderer would call on the scripts of what it draws: nothing is drawn.
		static void RenderPass()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started || !b.isActiveAndEnabled) continue;
				if (b.GetComponent<Animator>() != null) Invoke(b, "OnAnimatorIK", 0);
				Renderer r = b.GetComponent<Renderer>();
				if (r != null && r.enabled) Invoke(b, "OnWillRenderObject", null);
				Camera c = b.GetComponent<Camera>();
				if (c != null && c.enabled)
				{
					Invoke(b, "OnPreRender", null);
					Invoke(b, "OnPostRender", null);
				}
				Invoke(b, "OnRenderObject", null);
			}
		}

		/// <summary>Sends a message to every active behaviour of the scene, as Unity does with OnApplicationFocus.</summary>
		public static void SendToAll(string message, object value = null)
		{
			foreach (MonoBehaviour b in Behaviours()) if (b.gameObject.activeInHierarchy) Invoke(b, message, value);
		}

		internal static void Quit()
		{
			if (QuitRequested) return;
			SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		static void SendToActive(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.isActiveAndEnabled) Invoke(b, message, null);
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => o.InScene).ToList(); }

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.InScene).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[key] = found;
		}

		// Calls a method by name, private ones too, with no argument or one; returns what it returns.
		internal static object Invoke(MonoBehaviour b, string name, object value)
		{
			Call(b, name, value, out object result);
			return result;
		}

		// As Invoke; false when the script has no such method.
		internal static bool Call(MonoBehaviour b, string name, object value, out object result)
		{
			result = null;
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Resume(Coroutine c)
		{
			while (!c.done && c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { LogException(e); c.done = true; break; }
				if (c.done) break;
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.resumeFrame = Time.frameCount;
				c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0f;
				c.atEndOfFrame = y is WaitForEndOfFrame;
				return;
			}
			c.done = true;
			c.owner.coroutines.Remove(c);
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeatRate)
		{
			invocations.Add(new Invocation { target = b, method = method, time = Time.time + time, repeatRate = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			invocations.RemoveAll(i => i.target == (object)b && (method == null || i.method == method));
		}

		// Awake and OnEnable for the scripts under root that are active and not yet awake; sources that
		// play on awake start.
		internal static void Awaken(GameObject root)
		{
			if (!root.activeInHierarchy || loading || !root.InScene) return;
			foreach (MonoBehaviour b in root.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken && !b.destroyed && root.activeInHierarchy) Wake(b);
			foreach (AudioSource a in root.components.OfType<AudioSource>().Where(a => a.playOnAwake && a.enabled)) a.Play();
			foreach (Transform child in root.transform.children.ToList()) Awaken(child.gameObject);
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour b && !loading && c.gameObject.InScene && c.gameObject.activeInHierarchy) Wake(b);
		}

		// Awake, then OnEnable when the script is enabled, as Unity calls them together.
		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Invoke(b, "Awake", null);
			if (b.isActiveAndEnabled) Invoke(b, "OnEnable", null);
		}

		internal static HashSet<MonoBehaviour> ActiveBehaviours(GameObject go)
		{
			return new HashSet<MonoBehaviour>(go.GetComponentsInChildren<MonoBehaviour>(true).Where(b => b.awoken && b.isActiveAndEnabled));
		}

		internal static void ActivationChanged(GameObject go, HashSet<MonoBehaviour> before)
		{
			if (loading || !go.InScene) return;
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
				if (before.Contains(b) && !b.isActiveAndEnabled)
				{
					Invoke(b, "OnDisable", null);
					if (!b.gameObject.activeInHierarchy) b.StopAllCoroutines();
				}
			if (go.activeInHierarchy)
				foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(false))
				{
					if (!b.awoken) Wake(b);
					else if (b.isActiveAndEnabled && !before.Contains(b)) Invoke(b, "OnEnable", null);
				}
		}

		internal static void EnabledChanged(Behaviour b, bool wasActive)
		{
			if (loading || !(b is MonoBehaviour m) || !m.awoken || !b.gameObject.InScene) return;
			if (b.isActiveAndEnabled && !wasActive) Invoke(m, "OnEnable", null);
			else if (!b.isActiveAndEnabled && wasActive) Invoke(m, "OnDisable", null);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c) DestroyComponent(c);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.awoken && b.isActiveAndEnabled && b.gameObject.InScene) Invoke(b, "OnDisable", null);
				if (b.awoken && b.gameObject.InScene) Invoke(b, "OnDestroy", null);
				b.StopAllCoroutines();
				CancelInvoke(b, null);
			}
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.Remove(c);
		}
	}
}
