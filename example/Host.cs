// Unity's part of the host: it starts the game on the Menu scene and turns typed commands into
// frames, button clicks, taps on 3D objects and touch or mouse input, and shows objects' state.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Start()
	{
		EngineHost.Reset();
		Scenes.Register();
		Application.LoadLevel("Menu");
		EngineHost.Frame();
	}

	/// <summary>
	/// Joins the names from the root down with slashes, resolving each parent first; the background
	/// under DoorNorth gives "DoorNorth/DoorBg".
	/// </summary>
	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	/// <summary>An object by its name or the end of its path ("DoorNorth/DoorBg"), hidden ones too.</summary>
	public static GameObject Find(string path)
	{
		// A slash goes before both sides so only whole names match: "DoorBg" matches
		// "/DoorNorth/DoorBg" but not "/Room/OldDoorBg". Inactive objects are included and the
		// first match in EngineHost.objects wins. Where a name repeats, as DoorBg does under all
		// four doors, give enough of the path to tell them apart.
		GameObject found = EngineHost.objects.FirstOrDefault(o => ("/" + PathOf(o)).EndsWith("/" + path));
		if (found == null) throw new ArgumentException("no object " + path);
		return found;
	}

	static object Argument(string text)
	{
		int i;
		bool b;
		// Tries int first, then bool, else keeps the text: "3" gives the int 3, "true" the bool
		// true, "Korean" the string.
		if (int.TryParse(text, out i)) return i;
		if (bool.TryParse(text, out b)) return b;
		return text;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static Touch Moved(float x, float y, float dx, float dy)
	{
		return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved };
	}

	/// <summary>Runs one command line; # starts a comment.</summary>
	public static void Execute(string line)
	{
		// Everything after the first # is dropped, then the rest is split on spaces and tabs with
		// empty pieces removed, so a blank or comment-only line gives no words.
		string[] w = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		Console.WriteLine("> " + string.Join(" ", w));
		// The words after the command are rejoined with single spaces, so names with a space, such
		// as "Main Camera", work with open, close, touch and show.
		string rest = string.Join(" ", w.Skip(1));
		try
		{
			switch (w[0])
			{
			case "load": Application.LoadLevel(w[1]); break;
			case "wait": EngineHost.Run(Number(w[1])); break;
			// Takes the object path, then the method name, then an optional argument made from all
			// remaining words: "click Menu_Manager TouchChapter 3" sends TouchChapter with the int
			// 3.
			case "click": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Argument(string.Join(" ", w.Skip(3))) : null); break;
			case "open": Find(rest).SetActive(true); break;
			case "close": Find(rest).SetActive(false); break;
			case "touch": Camera.main.GetComponent<TouchCtrl>().TouchObject(Find(rest)); break;
			case "tap": Input(new Touch[0], true, 0); break;
			case "drag": Input(new[] { Moved(400, 300, Number(w[1]), Number(w[2])) }, false, 0); break;
			case "pinch":
				float d = Number(w[1]);
				// Two fingers on either side of the middle, each moving half of d outward: d = 100
				// puts them at 250 and 550 with deltas -50 and +50; a negative d moves them toward
				// each other.
				Input(new[] { Moved(300 - d / 2, 300, -d / 2, 0), Moved(500 + d / 2, 300, d / 2, 0) }, false, 0);
				break;
			case "wheel": Input(new Touch[0], false, Number(w[1])); break;
			case "show": Show(Find(rest)); break;
			default: Console.WriteLine("unknown command " + w[0]); break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Exception: " + (e is TargetInvocationException ? e.InnerException : e));
		}
	}

	static void Input(Touch[] touches, bool mouseDown, float wheel)
	{
		// Frame clears the input at its end, so what is set here is seen for exactly one frame.
		EngineHost.SetInput(touches, mouseDown, wheel);
		EngineHost.Frame();
	}

	static string Format(object value)
	{
		if (value is UnityEngine.Object) return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		if (value is string) return "\"" + value + "\"";
		// Strings are checked first because a string is also IEnumerable and would otherwise print
		// as its characters. A collection shows at most 40 items: 50 items print the first 40,
		// then ", ... 50 in all".
		if (value is IEnumerable)
		{
			object[] items = ((IEnumerable)value).Cast<object>().ToArray();
			return "[" + string.Join(", ", items.Take(40).Select(Format)) + (items.Length > 40 ? ", ... " + items.Length + " in all" : "") + "]";
		}
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>Prints the active flag, the transform, and the public fields of each component.</summary>
	public static void Show(GameObject go)
	{
		Console.WriteLine("{0}: active {1} (in hierarchy {2}), tag {3}, position {4}, rotation {5}, scale {6}", PathOf(go), go.activeSelf,
			go.activeInHierarchy, go.tag, go.transform.position, go.transform.rotation, go.transform.localScale);
		foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			Console.WriteLine("  {0}{1}", c.GetType().Name, c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : "");
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				Console.WriteLine("    {0} = {1}", f.Name, Format(f.GetValue(c)));
		}
	}
}
