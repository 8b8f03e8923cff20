// Stand-in for the Unity engine's services, written for this project: not Unity. Time, input, logging, assets,
// saved preferences and levels are small and real; the renderer, sound device and browser are not rebuilt:
// they record what they were asked to do.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		A, E, R, S, W,
	}

	/// <summary>Keys and axes as the host sets them; a key counts as down for the frame after it was pressed.</summary>
	public static class Input
	{
		static HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static Dictionary<string, float> s_axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float v;
			return s_axes.TryGetValue(axisName, out v) ? v : 0;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
			{
				s_down.Add(key);
				s_held.Add(key);
			}
			else
			{
				s_held.Remove(key);
			}
		}

		public static void SetAxis(string axisName, float value)
		{
			s_axes[axisName] = value;
		}

		internal static void EndFrame()
		{
			s_down.Clear();
		}

		internal static void Clear()
		{
			s_held.Clear();
			s_down.Clear();
			s_axes.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class TextAsset : Object
	{
		string _m_text;

		public TextAsset(string text)
		{
			_m_text = text;
		}

		public string text
		{
			get { return _m_text; }
		}
	}

	/// <summary>Assets that the host registered by path.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		public static void Register(string path, Object asset)
		{
			s_assets[path] = asset;
		}

		public static Object Load(string path)
		{
			Object o;
			return s_assets.TryGetValue(path, out o) ? o : null;
		}
	}

	/// <summary>Kept in a plain text file, one "key=value" a line, written at every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values = new Dictionary<string, string>();
		static string s_path;

		/// <summary>Setting the path reads what the file holds.</summary>
		public static string path
		{
			set
			{
				s_path = value;
				s_values.Clear();
				if (File.Exists(value))
				{
					foreach (string line in File.ReadAllLines(value))
					{
						int eq = line.IndexOf('=');
						if (eq > 0)
						{
							s_values[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
						}
					}
				}
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return s_values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return s_values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			s_values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			s_values.Clear();
			Save();
		}

		public static void Save()
		{
			if (s_path == null)
			{
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in s_values)
			{
				lines.Add(pair.Key + "=" + pair.Value.Replace("\n", "\\n"));
			}
			File.WriteAllLines(s_path, lines);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		string _m_level;
		int _m_frames;
		public float progress;
		public bool isDone;

		internal AsyncOperation(string level)
		{
			_m_level = level;
		}

		/// <summary>A load takes four frames; the level is swapped in on the fourth.</summary>
		internal void Advance()
		{
			if (++_m_frames < 4)
			{
				progress = _m_frames / 4f;
				return;
			}
			Host.LoadLevel(_m_level);
			progress = 1;
			isDone = true;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static string openedURL;

		/// <summary>Host side: the builder that makes a level's objects, as the scene file would.</summary>
		public static void RegisterLevel(string name, Action build)
		{
			Host.s_levels[name] = build;
		}

		public static void LoadLevel(string name)
		{
			Host.LoadLevel(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Host.LoadLevelAsync(name);
		}

		/// <summary>No browser here: the address is recorded and printed.</summary>
		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			if (!Host.quit)
			{
				Host.quit = true;
				Host.SendToAll("OnApplicationQuit");
			}
		}
	}

	public class Camera : Behaviour
	{
		public Rect pixelRect = new Rect(0, 0, 960, 640);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects())
				{
					Camera c = go.GetComponent<Camera>();
					// Checks the object's running state but not the Camera's own enabled flag, so
					// a disabled camera still counts here. Unity returns only an enabled camera.
					if (c != null && go.tag == "MainCamera" && go.running)
					{
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>One pixel is one world unit, measured from the centre of the camera's rectangle.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + new Vector3(position.x - pixelRect.x - pixelRect.width / 2, position.y - pixelRect.y - pixelRect.height / 2, position.z);
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static List<Vector3[]> lines = new List<Vector3[]>();

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			lines.Add(new Vector3[] { from, to });
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>A trigger sphere sends OnTriggerEnter once when another collider's position comes inside it.</summary>
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		[NonSerialized] List<Collider> _m_inside = new List<Collider>();

		internal static void CheckTriggers()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.Objects())
			{
				if (go.running)
				{
					foreach (Component c in go._components)
					{
						if (c is Collider)
						{
							all.Add((Collider)c);
						}
					}
				}
			}
			foreach (Collider c in all)
			{
				SphereCollider s = c as SphereCollider;
				if (s == null || !s.isTrigger || s._destroyed)
				{
					continue;
				}
				foreach (Collider other in all)
				{
					if (other.gameObject == s.gameObject || other._destroyed)
					{
						continue;
					}
					bool inside = Vector3.Distance(other.transform.position, s.transform.position) <= s.radius;
					if (inside && !s._m_inside.Contains(other))
					{
						s._m_inside.Add(other);
						// Only the trigger sphere's own object receives OnTriggerEnter, and no
						// exit message is ever sent. Unity sends the enter message to both objects
						// and also sends OnTriggerExit.
						s.gameObject.SendMessage("OnTriggerEnter", other);
					}
					else if (!inside)
					{
						s._m_inside.Remove(other);
					}
				}
			}
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public float length;
		public float speed = 1;
	}

	/// <summary>No renderer: a clip plays for its length divided by its speed, in scaled time.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[NonSerialized] Dictionary<string, AnimationState> _m_states;
		[NonSerialized] AnimationState _m_playing;
		[NonSerialized] double _m_start;

		public void AddClip(AnimationClip c, string newName)
		{
			// Renames the clip object itself, so one clip added under two names keeps only the
			// last name. Unity's AddClip leaves the clip's name alone and names only the new
			// state.
			c.name = newName;
			clips.Add(c);
		}

		public AnimationClip GetClip(string clipName)
		{
			if (clip != null && clip.name == clipName)
			{
				return clip;
			}
			return clips.Find(c => c.name == clipName);
		}

		public AnimationState this[string clipName]
		{
			get
			{
				if (_m_states == null)
				{
					_m_states = new Dictionary<string, AnimationState>();
				}
				AnimationState s;
				if (!_m_states.TryGetValue(clipName, out s))
				{
					AnimationClip c = GetClip(clipName);
					if (c == null)
					{
						return null;
					}
					s = new AnimationState { length = c.length };
					_m_states[clipName] = s;
				}
				return s;
			}
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string clipName)
		{
			_m_playing = this[clipName];
			_m_start = Host.s_time;
			return _m_playing != null;
		}

		public void Stop()
		{
			_m_playing = null;
		}

		public bool isPlaying
		{
			get { return _m_playing != null && (Host.s_time - _m_start) * _m_playing.speed < _m_playing.length - 1e-5; }
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>No sound device: played clips are recorded in order.</summary>
	public class AudioSource : Behaviour
	{
		[NonSerialized] public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip c)
		{
			played.Add(c);
		}
	}

	[Serializable]
	public class Material
	{
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}
	}

	[Serializable]
	public class Renderer
	{
		public Material material = new Material();
	}

	public class ParticleSystem : Component
	{
		public Renderer renderer = new Renderer();
	}

	public class ParticleEmitter : Component
	{
		public int particleCount;

		public void ClearParticles()
		{
			particleCount = 0;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type;

		public RequireComponent(Type type)
		{
			m_Type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
