// Stand-in for the Unity player loop, written for this project: not Unity. The host program registers levels
// and assets, then drives frames with Host.Step; messages are found by name, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static List<GameObject> s_objects = new List<GameObject>();
		static List<GameObject> s_building;
		static List<Object> s_destroyQueue = new List<Object>();
		static List<AsyncOperation> s_loads = new List<AsyncOperation>();
		internal static Dictionary<string, Action> s_levels = new Dictionary<string, Action>();
		internal static double s_time;
		public static int frameCount;
		public static bool quit;

		/// <summary>Forgets every object, level, asset and setting: a fresh player.</summary>
		public static void Reset()
		{
			s_objects.Clear();
			s_destroyQueue.Clear();
			s_loads.Clear();
			s_levels.Clear();
			s_building = null;
			s_time = 0;
			frameCount = 0;
			quit = false;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.Clear();
			Resources.s_assets.Clear();
			Application.loadedLevelName = string.Empty;
			Application.openedURL = null;
			Gizmos.lines.Clear();
		}

		internal static void Created(GameObject go, bool register)
		{
			s_objects.Add(go);
			if (register)
			{
				Built(go);
			}
		}

		internal static void Built(GameObject go)
		{
			if (s_building != null)
			{
				s_building.Add(go);
			}
			else
			{
				go._live = true;
			}
		}

		/// <summary>Live objects only: prefabs never run.</summary>
		public static List<GameObject> Objects()
		{
			s_objects.RemoveAll(go => go._destroyed);
			return s_objects.FindAll(go => go._live);
		}

		/// <summary>Builds a prefab: what the build creates stays an asset that never runs.</summary>
		public static T Prefab<T>(Func<T> build)
		{
			List<GameObject> outer = s_building;
			s_building = new List<GameObject>();
			try
			{
				return build();
			}
			finally
			{
				s_building = outer;
			}
		}

		/// <summary>Builds objects that start together once the build ends, as a loaded scene does.</summary>
		public static void Build(Action build)
		{
			List<GameObject> outer = s_building;
			List<GameObject> list = new List<GameObject>();
			s_building = list;
			try
			{
				build();
			}
			finally
			{
				s_building = outer;
			}
			foreach (GameObject go in list)
			{
				Built(go);
			}
			if (s_building == null)
			{
				Refresh(list.FindAll(go => go.transform.parent == null || !list.Contains(go.transform.parent.gameObject)));
			}
		}

		internal static void LoadLevel(string name)
		{
			foreach (GameObject go in Objects())
			{
				if (go.transform.parent == null && !go._dontDestroy)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevelName = name;
			Build(s_levels[name]);
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			s_loads.Add(op);
			return op;
		}

		internal static void Refresh(GameObject go)
		{
			Refresh(new List<GameObject> { go });
		}

		/// <summary>Awake for every not yet awakened component that is now active, parents first, then
		/// OnEnable / OnDisable wherever the enabled state changed.</summary>
		internal static void Refresh(List<GameObject> roots)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject root in roots)
			{
				if (root._live)
				{
					list.AddRange(root.GetComponentsInChildren<Component>(true));
				}
			}
			foreach (Component c in list)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb._awoken && mb.gameObject.running)
				{
					mb._awoken = true;
					Messages.Call(mb, "Awake");
				}
			}
			foreach (Component c in list)
			{
				if (c is Behaviour)
				{
					UpdateEnabled((Behaviour)c);
				}
			}
		}

		internal static void UpdateEnabled(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			bool running = b.gameObject != null && b.gameObject.running;
			bool want = running && b.enabled && !b._destroyed && (mb == null || mb._awoken);
			if (mb != null && !running)
			{
				mb.StopAllCoroutines();
			}
			if (want == b._enabledState)
			{
				return;
			}
			b._enabledState = want;
			if (mb != null)
			{
				Messages.Call(mb, want ? "OnEnable" : "OnDisable");
			}
		}

		internal static void QueueDestroy(Object o)
		{
			s_destroyQueue.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (o._destroyed)
			{
				return;
			}
			GameObject go = o as GameObject;
			Component[] list = go != null ? go.GetComponentsInChildren<Component>(true) : new Component[] { (Component)o };
			foreach (Component c in list)
			{
				c._destroyed = true;
				if (c is Behaviour)
				{
					UpdateEnabled((Behaviour)c);
				}
			}
			foreach (Component c in list)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb._awoken)
				{
					mb.StopAllCoroutines();
					Messages.Call(mb, "OnDestroy");
				}
				c.gameObject._destroyed |= !ReferenceEquals(go, null);
			}
			if (!ReferenceEquals(go, null))
			{
				if (go.transform._parent != null)
				{
					go.transform._parent._children.Remove(go.transform);
				}
			}
			else
			{
				((Component)o).gameObject._components.Remove((Component)o);
			}
		}

		/// <summary>One frame: pending level loads, Start, Update, coroutines, triggers, LateUpdate, then the
		/// destroys asked for during the frame.</summary>
		public static void Step(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			s_time += Time.deltaTime;
			foreach (AsyncOperation op in s_loads.ToArray())
			{
				op.Advance();
				if (op.isDone)
				{
					s_loads.Remove(op);
				}
			}
			StartPending();
			Send(Behaviours(), "Update");
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.gameObject.running)
				{
					mb.StepCoroutines();
				}
			}
			SphereCollider.CheckTriggers();
			Send(Behaviours(), "LateUpdate");
			StartPending();
			while (s_destroyQueue.Count > 0)
			{
				Object o = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			Input.EndFrame();
		}

		/// <summary>Start for every enabled behaviour that has not started, and for what those Starts create:
		/// at the start of a frame and again at its end, before anything enabled during it is drawn.</summary>
		static void StartPending()
		{
			bool started = true;
			while (started)
			{
				started = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!mb._started && mb._enabledState)
					{
						mb._started = started = true;
						Messages.Call(mb, "Start");
					}
				}
			}
		}

		static void Send(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (mb._started && mb._enabledState)
				{
					Messages.Call(mb, message);
				}
			}
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects())
			{
				foreach (Component c in go._components)
				{
					if (c is MonoBehaviour)
					{
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		/// <summary>Sends OnDrawGizmos to every running behaviour, as the editor's scene view does.</summary>
		public static void DrawGizmos()
		{
			Gizmos.lines.Clear();
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.gameObject.running)
				{
					Messages.Call(mb, "OnDrawGizmos");
				}
			}
		}

		internal static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb._awoken)
				{
					Messages.Call(mb, message);
				}
			}
		}

		/// <summary>Runs script code; an exception is logged and the frame goes on, as in Unity.</summary>
		internal static bool Invoke(Func<bool> call)
		{
			try
			{
				return call();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
				{
					e = e.InnerException;
				}
				Debug.LogError(e.ToString());
				return false;
			}
		}
	}

	/// <summary>Finds a message method by name, private ones too, most derived class first.</summary>
	public static class Messages
	{
		static Dictionary<string, MethodInfo> s_cache = new Dictionary<string, MethodInfo>();

		public static MethodInfo Find(Type type, string name, int argc)
		{
			string key = type.FullName + ":" + name + ":" + argc;
			MethodInfo found;
			if (s_cache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argc)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			s_cache[key] = found;
			return found;
		}

		/// <summary>Returns false when the behaviour has no such method.</summary>
		internal static bool Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name, args.Length);
			if (m == null)
			{
				return false;
			}
			Host.Invoke(() => { m.Invoke(mb, args); return true; });
			return true;
		}
	}
}
