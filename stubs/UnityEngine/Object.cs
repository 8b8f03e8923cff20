// Stand-in for the Unity engine's object model, written for this project: not Unity. Game objects, components,
// behaviours and the transform hierarchy, run for real by Host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name = string.Empty;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object ? this == (Object)o : (o == null && IsNull(this));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		public static void Destroy(Object o)
		{
			Host.QueueDestroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null)
			{
				// A child object marks its root here, so the whole tree survives level loads.
				// Unity accepts only root objects and warns for others.
				go.transform.root.gameObject._dontDestroy = true;
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _active = true;
		internal bool _live;
		internal bool _dontDestroy;
		Transform _transform;

		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Host.Created(this, register);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		/// <summary>The object's own flag; it runs only while it and all its parents are active.</summary>
		public bool active
		{
			get { return _active; }
			set
			{
				_active = value;
				Host.Refresh(this);
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				return !_destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		internal bool running
		{
			get { return _live && activeInHierarchy; }
		}

		public void SetActiveRecursively(bool value)
		{
			SetFlags(this, value);
			Host.Refresh(this);
		}

		static void SetFlags(GameObject go, bool value)
		{
			go._active = value;
			foreach (Transform child in go.transform._children)
			{
				SetFlags(child.gameObject, value);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type) == null)
				{
					AddComponent(req.m_Type);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.Refresh(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c._gameObject = this;
			_components.Add(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
			{
				if (c is T && !c._destroyed)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
			{
				if (type.IsInstanceOfType(c) && !c._destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>Depth first, parents before children; inactive objects only when asked for.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go._components)
			{
				if (c is T && !c._destroyed)
				{
					list.Add((T)(object)c);
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
			{
				Collect(child.gameObject, includeInactive, list);
			}
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in _components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb._destroyed)
				{
					if (!Messages.Call(mb, methodName, value))
					{
						Messages.Call(mb, methodName);
					}
				}
			}
		}

		/// <summary>Active objects only, as in Unity.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Objects())
			{
				if (go.name == name && go.running)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public override string name
		{
			// Only the getter is overridden. Assigning a component's name stores into Object's own
			// field, which this getter never reads; in Unity, assigning it renames the game
			// object.
			get { return _gameObject.name; }
		}

		public string tag
		{
			get { return _gameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return _gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return _gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool _enabledState;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				Host.UpdateEnabled(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken;
		internal bool _started;
		internal List<Coroutine> _coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(routine, methodName);
			_coroutines.Add(c);
			c.Resume();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c.m_methodName == methodName)
				{
					c.m_done = true;
					_coroutines.Remove(c);
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in _coroutines)
			{
				c.m_done = true;
			}
			_coroutines.Clear();
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c.m_done || !c.Ready())
				{
					continue;
				}
				c.Resume();
			}
			_coroutines.RemoveAll(c => c.m_done);
		}
	}

	public class Transform : Component
	{
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal List<Transform> _children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (_parent != null)
				{
					_parent._children.Remove(this);
				}
				_parent = value;
				if (_parent != null)
				{
					_parent._children.Add(this);
				}
				position = p;
				rotation = r;
				Host.Refresh(gameObject);
			}
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Vector3 position
		{
			// There is no scale here: the world position is the parent's position plus the
			// parent's rotation applied to the local position. Unity also applies each parent's
			// scale.
			get { return _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition; }
			set { _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	/// <summary>A running coroutine: null waits a frame, WaitForSeconds scaled time, an AsyncOperation or
	/// another Coroutine until it is done.</summary>
	public class Coroutine : YieldInstruction
	{
		IEnumerator _m_routine;
		internal string m_methodName;
		internal bool m_done;
		object _m_wait;
		int _m_frame;
		double _m_until;

		internal Coroutine(IEnumerator routine, string methodName)
		{
			_m_routine = routine;
			m_methodName = methodName;
		}

		internal bool Ready()
		{
			if (_m_wait is WaitForSeconds)
			{
				return Host.s_time >= _m_until - 1e-5;
			}
			if (_m_wait is AsyncOperation)
			{
				return ((AsyncOperation)_m_wait).isDone;
			}
			if (_m_wait is Coroutine)
			{
				return ((Coroutine)_m_wait).m_done;
			}
			return Host.frameCount > _m_frame;
		}

		internal void Resume()
		{
			if (!Host.Invoke(() => _m_routine.MoveNext()))
			{
				m_done = true;
				return;
			}
			_m_wait = _m_routine.Current;
			_m_frame = Host.frameCount;
			if (_m_wait is WaitForSeconds)
			{
				_m_until = Host.s_time + ((WaitForSeconds)_m_wait).m_seconds;
			}
		}
	}
}
