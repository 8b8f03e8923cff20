// Stand-in for Unity's Instantiate, written for this project: not Unity. Clones a whole hierarchy; what Unity
// would serialize is copied (public fields of scripts, every field of the stand-in's own components), arrays,
// lists and [Serializable] classes deeply, and references into the cloned hierarchy point at the clone. Private
// script fields start fresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>());
				copy.name = original.name;
				return copy;
			}
			GameObject source = go != null ? go : comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = Mirror(source, map, made);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				}
			}
			root.name = source.name + "(Clone)";
			root.transform._localPosition = source.transform.position;
			root.transform._localRotation = source.transform.rotation;
			foreach (GameObject g in made)
			{
				Host.Built(g);
			}
			if (root._live)
			{
				Host.Refresh(root);
			}
			return go != null ? root : map[comp];
		}

		static GameObject Mirror(GameObject source, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject copy = new GameObject(source.name, false);
			made.Add(copy);
			copy._active = source._active;
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source._components)
			{
				if (!(c is Transform))
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(cc);
					map[c] = cc;
				}
			}
			foreach (Transform child in source.transform._children)
			{
				GameObject cg = Mirror(child.gameObject, map, made);
				cg.transform._parent = copy.transform;
				copy.transform._children.Add(cg.transform);
			}
			return copy;
		}

		static bool IsStandIn(Type t)
		{
			string asm = t.Assembly.GetName().Name;
			return asm == "UnityEngine" || asm == "EZGUI";
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				bool all = IsStandIn(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					// Only public fields of scripts are copied, so a private [SerializeField]
					// field starts fresh in this stub, unlike Unity, which copies it.
					if (all || f.IsPublic)
					{
						f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, all, f.GetValue(to)));
					}
				}
			}
		}

		static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, bool standIn, object fresh)
		{
			if (value == null)
			{
				// A null stays null here, while Unity gives the clone a new default instance for a
				// null field of a [Serializable] class.
				return null;
			}
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsValueType || value is string || declared == typeof(object))
			{
				// A field declared as object keeps the original's reference here; Unity does not
				// serialize such fields, so its clone leaves them at their fresh value.
				return value;
			}
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					dst.SetValue(CopyValue(src.GetValue(i), t.GetElementType(), map, standIn, null), i);
				}
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					dst.Add(CopyValue(item, t.GetGenericArguments()[0], map, standIn, null));
				}
				return dst;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(value, copy, t, map);
				return copy;
			}
			// Unity would not serialize it: a script keeps its fresh value, a stand-in shares it.
			return standIn ? value : fresh;
		}
	}
}
