// Small working replacement for the iTween tweening library: the calls the game makes. A tween is
// a component on its target that changes the value every frame and sends onupdate and oncomplete
// (to the target, or to oncompletetarget). A new tween of the same kind on the same object replaces
// the one running there. Keys are read as written.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine, easeInCirc, easeOutCirc }
	public enum LoopType { none, loop, pingPong }

	public string kind;
	public float time, delay, elapsed;
	public EaseType easeType;
	public LoopType loopType;
	Hashtable args;
	Func<float, object> apply;
	bool backwards;
	static GameObject cameraFade;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
		return table;
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	/// <summary>The given axes ("x", "y", "z") of a vector, or a whole "position"; by adds them.</summary>
	static Vector3 Axes(Hashtable args, Vector3 start, bool by)
	{
		if (args.Contains("position")) return (Vector3)args["position"];
		Vector3 origin = by ? start : Vector3.zero;
		return new Vector3(origin.x + Number(args, "x", by ? 0 : start.x), origin.y + Number(args, "y", by ? 0 : start.y), origin.z + Number(args, "z", by ? 0 : start.z));
	}

	static void Launch(GameObject target, string kind, Hashtable args, Func<float, object> apply)
	{
		foreach (iTween old in target.GetComponents<iTween>().Where(t => t.kind == kind)) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.apply = apply;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.loopType = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
	}

	static float Ease(EaseType ease, float p)
	{
		switch (ease)
		{
		case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
		case EaseType.easeInCirc: return 1 - (float)Math.Sqrt(1 - p * p);
		case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (p - 1) * (p - 1));
		default: return p;
		}
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float f = Mathf.Clamp01(elapsed / time);
		object value = apply(Ease(easeType, backwards ? 1 - f : f));
		if (args.Contains("onupdate")) gameObject.SendMessage((string)args["onupdate"], value);
		if (f < 1) return;
		if (loopType == LoopType.none)
		{
			Destroy(this);
			if (args.Contains("oncomplete")) ((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage((string)args["oncomplete"]);
			return;
		}
		elapsed = 0;
		backwards ^= loopType == LoopType.pingPong;
	}

	static void Move(GameObject target, Hashtable args, bool from, bool by)
	{
		Transform t = target.transform;
		Vector3 a = t.position, b = Axes(args, a, by);
		if (from)
		{
			t.position = b;
			b = a;
			a = t.position;
		}
		Launch(target, "move", args, p => t.position = Vector3.Lerp(a, b, p));
	}
	public static void MoveTo(GameObject target, Vector3 position, float time) { Move(target, Hash("position", position, "time", time), false, false); }
	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, true, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Move(target, args, false, true); }

	/// <summary>Turns by whole turns per axis, in the object's own space unless "space" is World.</summary>
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Quaternion start = t.rotation;
		Vector3 turns = Axes(args, Vector3.zero, true) * 360;
		bool world = args.Contains("space") && (Space)args["space"] == Space.World;
		Launch(target, "rotate", args, p => t.rotation = world ? Quaternion.Euler(turns * p) * start : start * Quaternion.Euler(turns * p));
	}

	/// <summary>Called each frame by its caller: one step toward the given Euler angles.</summary>
	public static void RotateUpdate(GameObject target, Vector3 angles, float time)
	{
		target.transform.rotation = Quaternion.Lerp(target.transform.rotation, Quaternion.Euler(angles), Time.deltaTime / time);
	}

	static void Scale(GameObject target, Vector3 to, Hashtable args, bool from)
	{
		Transform t = target.transform;
		Vector3 a = from ? to : t.localScale, b = from ? t.localScale : to;
		t.localScale = a;
		Launch(target, "scale", args, p => t.localScale = Vector3.Lerp(a, b, p));
	}
	public static void ScaleTo(GameObject target, Hashtable args) { Scale(target, Axes(args, target.transform.localScale, false), args, false); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { Scale(target, scale, Hash("time", time), true); }

	/// <summary>Colours the materials of the target and its children.</summary>
	static void Tint(GameObject target, Hashtable args, Func<Color, Color> from, Func<Color, Color> to)
	{
		Renderer[] renderers = target.GetComponentsInChildren<Renderer>();
		Color[] a = renderers.Select(r => from(r.material.color)).ToArray(), b = renderers.Select(r => to(r.material.color)).ToArray();
		Launch(target, "color", args, p =>
		{
			for (int i = 0; i < renderers.Length; i++) renderers[i].material.color = Color.Lerp(a[i], b[i], p);
			return null;
		});
	}
	public static void ColorFrom(GameObject target, Color color, float time) { Tint(target, Hash("time", time), c => color, c => c); }
	public static void FadeTo(GameObject target, Hashtable args)
	{
		float alpha = Number(args, "alpha", 0);
		Tint(target, args, c => c, c => new Color(c.r, c.g, c.b, alpha));
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float a = Number(args, "from", 0), b = Number(args, "to", 1);
		Launch(target, "value", args, p => a + (b - a) * p);
	}

	/// <summary>Shakes by up to the given amount, less as time runs out, then returns to the start.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 start = t.position, amount = Axes(args, Vector3.zero, true);
		System.Random random = new System.Random();
		Launch(target, "shake", args, p =>
		{
			Func<float, float> shake = d => (float)(random.NextDouble() * 2 - 1) * d * (1 - p);
			return t.position = p >= 1 ? start : start + new Vector3(shake(amount.x), shake(amount.y), shake(amount.z));
		});
	}

	/// <summary>The fade layer: a black, clear object whose alpha CameraFadeTo tweens.</summary>
	public static GameObject CameraFadeAdd()
	{
		if (!cameraFade)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		}
		return cameraFade;
	}
	public static void CameraFadeTo(Hashtable args)
	{
		if (!cameraFade) return;
		args["alpha"] = args["amount"];
		FadeTo(cameraFade, args);
	}
}
