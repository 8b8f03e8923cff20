// The start: does the Unity player's part. Loads the main scene, runs frames and takes typed commands, one a
// line, printing what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Length of one frame at 30 frames a second. Host.Step multiplies it by Time.timeScale, so at
	/// a time scale of 0.5 each step advances time by 1/60 s.
	/// </summary>
	public const float FRAME = 1f / 30;

	public static void Main(string[] args)
	{
		// The first command-line argument goes to Scenes.Start, or "player.prefs" when there is
		// none.
		Scenes.Start(args.Length > 0 ? args[0] : "player.prefs");
		// One frame runs before the first screen, so StartPending has already called Start on the
		// loaded behaviours.
		Host.Step(FRAME);
		Console.Write(Screen());
		string line;
		// Reading stops at end of input, or once Host.quit has been set.
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// A blank line is skipped without an echo or a screen.
			if (line.Trim().Length == 0)
			{
				continue;
			}
			Console.WriteLine("> " + line);
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// A failed command prints only its message, and the loop goes on. An exception
				// thrown inside a method called by reflection arrives wrapped, so the inner
				// exception's message is shown.
				Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
			}
			Console.Write(Screen());
		}
		Application.Quit();
	}

	/// <summary>Runs one typed command: step, tap, press, drag, release, key, axis, send, level, show, quit.</summary>
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "step":
				// "step" alone runs one frame and "step 5" runs five. The loop stops early once
				// Host.quit is set, and a count of zero or less runs no frame.
				for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0 && !Host.quit; i--)
				{
					Host.Step(FRAME);
				}
				break;
			case "tap":
				Pointer(w[1], POINTER_INFO.INPUT_EVENT.TAP, Vector3.zero);
				break;
			case "press":
			case "drag":
				// Only press and drag carry a position, read from the next two words: "press
				// Attack 10.5 20" gives (10.5, 20, 0). Tap and release send a zero position.
				Pointer(w[1], w[0] == "press" ? POINTER_INFO.INPUT_EVENT.PRESS : POINTER_INFO.INPUT_EVENT.DRAG,
					new Vector3(Number(w[2]), Number(w[3]), 0));
				break;
			case "release":
				Pointer(w[1], POINTER_INFO.INPUT_EVENT.RELEASE, Vector3.zero);
				break;
			case "key":
				// The key name matches case-insensitively. Any word other than "down" sets the key
				// up.
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down");
				break;
			case "axis":
				Input.SetAxis(w[1], Number(w[2]));
				break;
			case "send":
				// The battle rules reach dismissed windows too (the result window), so an inactive object counts.
				Send(GameObject.Find(w[1]) ?? Host.Objects().Find(o => o.name == w[1]) ?? Find(w[1]), w[2], w.Length > 3 ? w[3..] : new string[0]);
				break;
			case "level":
				Application.LoadLevel(w[1]);
				break;
			case "show":
				Host.DrawGizmos();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static float Number(string s)
	{
		// Invariant culture, so "0.5" parses the same whatever the locale is.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			throw new ArgumentException("no active object " + name);
		}
		return go;
	}

	/// <summary>A pointer event on the active button NAME, as the touch screen would give it.</summary>
	public static void Pointer(string name, POINTER_INFO.INPUT_EVENT evt, Vector3 position)
	{
		// The object must be active and carry a UIButton. OnInput passes the event to the button's
		// input delegates and, for a tap, to its methodToInvoke.
		UIButton button = Find(name).GetComponent<UIButton>();
		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = evt;
		ptr.devicePos = position;
		button.OnInput(ref ptr);
	}

	/// <summary>Calls METHOD with the typed arguments on the object's scripts, as the missing battle rules
	/// would: a value of each parameter's type is parsed from the text ("null" for none).</summary>
	public static void Send(GameObject go, string method, string[] args)
	{
		// Disabled scripts are included, but the filter keeps only components on the object
		// itself, not those on its children.
		foreach (MonoBehaviour mb in Array.FindAll(go.GetComponentsInChildren<MonoBehaviour>(true), c => c.gameObject == go))
		{
			// The first script with a method of that name and argument count wins. Messages.Find
			// searches private methods too, starting from the most derived class.
			MethodInfo m = Messages.Find(mb.GetType(), method, args.Length);
			if (m == null)
			{
				continue;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				// The argument counts match because Find matched them. "null" gives null, and an
				// enum is parsed by name. Any other type goes through Convert.ChangeType, so "3"
				// becomes an int for an int parameter.
				values[i] = args[i] == "null" ? null : pt.IsEnum ? Enum.Parse(pt, args[i]) : Convert.ChangeType(args[i], pt, CultureInfo.InvariantCulture);
			}
			object result = m.Invoke(mb, values);
			if (result != null)
			{
				Console.WriteLine("= " + result);
			}
			return;
		}
		throw new ArgumentException(go.name + " has no " + method + " taking " + args.Length + " arguments");
	}

	/// <summary>What a player would see: the active panels with their texts, bars and buttons, the units and
	/// effects in the level, and the gizmo lines when asked for.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("[frame {0}, level {1}, time scale {2}]\n", Host.frameCount, Application.loadedLevelName, Time.timeScale);
		// Only root objects are walked here. Describe recurses into children, so each object is
		// visited once.
		foreach (GameObject go in Host.Objects())
		{
			if (go.transform.parent == null)
			{
				Describe(go, 0, sb);
			}
		}
		foreach (GameObject go in Host.Objects())
		{
			AudioSource source = go.GetComponent<AudioSource>();
			if (source == null)
			{
				continue;
			}
			int heard;
			s_heard.TryGetValue(source, out heard);
			// s_heard stores how many clips of each source were already printed. With 1 stored and
			// played.Count at 3, entries 1 and 2 print and 3 is stored, so each screen lists only
			// the sounds played since the last one.
			for (int i = heard; i < source.played.Count; i++)
			{
				sb.AppendFormat("sound {0} from {1}\n", source.played[i].name, go.name);
			}
			s_heard[source] = source.played.Count;
		}
		foreach (Vector3[] l in Gizmos.lines)
		{
			sb.AppendFormat("gizmo line {0} - {1}\n", l[0], l[1]);
		}
		// Lines are listed once and then cleared, so "show" affects only the next screen.
		Gizmos.lines.Clear();
		return sb.ToString();
	}

	static Dictionary<AudioSource, int> s_heard = new Dictionary<AudioSource, int>();

	static void Describe(GameObject go, int depth, StringBuilder sb)
	{
		// An inactive object hides its whole subtree.
		if (!go.activeInHierarchy)
		{
			return;
		}
		string what = null;
		SpriteText text = go.GetComponent<SpriteText>();
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		UIButton button = go.GetComponent<UIButton>();
		XUnit unit = go.GetComponent<XUnit>();
		XSFX sfx = go.GetComponent<XSFX>();
		XCamera cam = go.GetComponent<XCamera>();
		// Only the first matching case describes an object, so a panel that also has a text shows
		// only as a panel.
		if (go.GetComponent<UIPanelBase>() != null)
		{
			what = "panel " + go.name;
		}
		else if (text != null && text.enabled && text.Text.Length > 0)
		{
			what = go.name + ": \"" + text.Text.Replace("\n", "\\n") + "\"";
		}
		else if (bar != null && bar.enabled)
		{
			// The value prints with two decimals, so 0.456 gives "0.46". The colour is added only
			// when it is not white.
			what = go.name + ": bar " + bar.Value.ToString("0.00", CultureInfo.InvariantCulture) + (bar.Color != Color.white ? " " + bar.Color : "");
		}
		else if (button != null)
		{
			what = "[" + go.name + "]" + (button.Color.a < 1 ? " alpha " + button.Color.a : "");
			XDirectionPad pad = go.GetComponent<XDirectionPad>();
			if (pad != null && pad.m_dirSprite != null)
			{
				what += " thumb at " + pad.m_dirSprite.transform.localPosition;
			}
		}
		else if (go.GetComponent<UIListItem>() != null)
		{
			what = "item " + go.name;
		}
		else if (go.name.StartsWith("Icon"))
		{
			what = go.name;
		}
		else if (unit != null)
		{
			what = "unit " + go.name + " at " + go.transform.position + " " + unit.animState + (unit.animState == AnimState.ATTACK ? " " + unit.attackType : "") + (unit.weapon != null ? " weapon " + unit.weapon.name : "");
		}
		else if (sfx != null)
		{
			what = "effect " + go.name + " " + sfx.state;
		}
		else if (go.GetComponent<XVirtualGamePad>() != null)
		{
			what = "game pad direction " + go.GetComponent<XVirtualGamePad>().direction;
		}
		else if (cam != null)
		{
			what = "camera at " + go.GetComponentInChildren<Camera>().transform.position;
		}
		// An object left undescribed adds no indent. The label in panel > container > label
		// therefore prints two spaces in, directly under the panel.
		if (what != null)
		{
			sb.Append(' ', depth * 2).Append(what).Append('\n');
			depth++;
		}
		for (int i = 0; i < go.transform.childCount; i++)
		{
			Describe(go.transform.GetChild(i).gameObject, depth, sb);
		}
	}
}
