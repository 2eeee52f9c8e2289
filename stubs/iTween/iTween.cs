// Stand-in for the iTween plug-in: each tween is a component on its object that eases a value, then sends the named callbacks.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutQuad, easeOutCubic, easeInExpo, easeOutExpo, easeInOutExpo }
	public enum LoopType { none }

	enum Kind { Move, MoveBy, Scale, Rotate, Value, Shake }

	Hashtable args;		// a copy of the caller's table, taken when the tween is made
	Kind kind;
	int order;			// launch sequence: a later tween of the same kind wins
	static int launched;
	float elapsed;
	bool begun, done, local;
	Vector3 start, end;
	Vector3[] path;
	Quaternion rotStart, rotEnd;

	// Keys are matched ignoring case ("loopType" and "looptype" alike).
	public static Hashtable Hash(params object[] args) {
		Hashtable ht = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) ht[args[i]] = args[i + 1];
		return ht;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

	// Jumps to "scale" now and grows or shrinks back to the present scale.
	public static void ScaleFrom(GameObject target, Hashtable args) {
		Hashtable ht = new Hashtable(args, System.StringComparer.OrdinalIgnoreCase);
		Vector3 from = (Vector3)ht["scale"];
		ht["scale"] = target.transform.localScale;
		target.transform.localScale = from;
		Launch(target, ht, Kind.Scale);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time) {
		ScaleFrom(target, Hash("scale", scale, "time", time));
	}

	// Removes every running tween made with that "name".
	public static void StopByName(string name) {
		foreach (GameObject go in Engine.Objects)
			foreach (iTween t in go.GetComponents<iTween>())
				if (!t.done && t.args != null && name.Equals(t.args["name"])) t.Remove();
	}

	// Path gizmos are drawn only in the editor.
	public static void DrawPath(Vector3[] path, Color color) {}

	static void Launch(GameObject target, Hashtable args, Kind kind) {
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = new Hashtable(args, System.StringComparer.OrdinalIgnoreCase);
		t.order = ++launched;
		if (t.Float("delay", 0f) <= 0f) t.Begin();
	}

	void Update() {
		if (done || args == null) return;
		elapsed += Bool("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		float delay = Float("delay", 0f);
		if (!begun) {
			if (elapsed < delay) return;
			Begin();
		}
		float time = Float("time", 1f);
		float p = time > 0f ? Mathf.Clamp((elapsed - delay) / time, 0f, 1f) : 1f;
		float e = Ease(p);
		Vector3 value = e >= 1f ? end : start + (end - start) * e;
		switch (kind) {
		case Kind.Move:
		case Kind.MoveBy:
			if (path != null) value = PathPoint(e);
			if (local) transform.localPosition = value; else transform.position = value;
			break;
		case Kind.Scale:
			transform.localScale = value;
			break;
		case Kind.Rotate:
			transform.rotation = Quaternion.Lerp(rotStart, rotEnd, e);
			break;
		case Kind.Shake:
			Vector3 a = Vec("amount", Vector3.zero) * (1f - p);
			transform.localPosition = start + new Vector3(Random.Range(-a.x, a.x), Random.Range(-a.y, a.y), Random.Range(-a.z, a.z));
			break;
		}
		if (kind == Kind.Value) Send("onupdate", true, args["from"] is Vector3 ? (object)value : value.x);
		else Send("onupdate", false, null);
		if (p >= 1f) {
			Remove();
			Send("oncomplete", args.Contains("oncompleteparams"), args["oncompleteparams"]);
		}
	}

	// The delay is over (at once when there is none): older tweens of the same kind on this object give way,
	// and the start values are taken.
	void Begin() {
		begun = true;
		foreach (iTween t in GetComponents<iTween>())
			if (t.order < order && !t.done && Same(t.kind) == Same(kind)) t.Remove();
		local = Bool("islocal") || kind == Kind.MoveBy || kind == Kind.Shake;
		start = local ? transform.localPosition : transform.position;
		end = start;
		switch (kind) {
		case Kind.Move:
			path = args["path"] as Vector3[];
			end = Vec("position", start);
			if (args.Contains("x")) end.x = Float("x", 0f);
			if (args.Contains("y")) end.y = Float("y", 0f);
			if (args.Contains("z")) end.z = Float("z", 0f);
			break;
		case Kind.MoveBy:
			end = start + Vec("amount", Vector3.zero);
			break;
		case Kind.Scale:
			start = transform.localScale;
			end = Vec("scale", start);
			break;
		case Kind.Rotate:
			rotStart = transform.rotation;
			rotEnd = Quaternion.Euler(Vec("rotation", transform.eulerAngles));
			break;
		case Kind.Value:
			start = ValueOf(args["from"]);
			end = ValueOf(args["to"]);
			break;
		}
		Send("onstart", false, null);
	}

	static int Same(Kind k) { return k == Kind.MoveBy ? (int)Kind.Move : (int)k; }

	void Remove() {
		done = true;
		if (kind == Kind.Shake && begun) transform.localPosition = start;
		Destroy(this);
	}

	// The point at fraction e of the path's length; with "orienttopath" the object faces along its segment.
	Vector3 PathPoint(float e) {
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += (path[i] - path[i - 1]).magnitude;
		float d = e * total;
		for (int i = 1; i < path.Length; i++) {
			Vector3 seg = path[i] - path[i - 1];
			float len = seg.magnitude;
			if (len <= 0f) continue;
			if (Bool("orienttopath")) {
				if (local) transform.localRotation = Quaternion.LookRotation(seg); else transform.rotation = Quaternion.LookRotation(seg);
			}
			if (d <= len || i == path.Length - 1) return path[i - 1] + seg * Mathf.Clamp(d / len, 0f, 1f);
			d -= len;
		}
		return path[path.Length - 1];
	}

	// "onupdate" / "onstart" / "oncomplete" go to "<key>target", else to this object.
	void Send(string key, bool withValue, object value) {
		if (!args.Contains(key)) return;
		GameObject target = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (target == null) return;
		if (withValue) target.SendMessage(args[key].ToString(), value, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(args[key].ToString(), SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t) {
		object o = args["easetype"];
		EaseType type = o is string ? (EaseType)System.Enum.Parse(typeof(EaseType), (string)o, true) : o != null ? (EaseType)o : EaseType.linear;
		switch (type) {
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
		case EaseType.easeInExpo: return t <= 0f ? 0f : Pow2(10f * t - 10f);
		case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Pow2(-10f * t);
		case EaseType.easeInOutExpo: return t <= 0f ? 0f : t >= 1f ? 1f : t < 0.5f ? Pow2(20f * t - 10f) / 2f : (2f - Pow2(10f - 20f * t)) / 2f;
		default: return t;
		}
	}

	static float Pow2(float x) { return (float)System.Math.Pow(2.0, x); }

	float Float(string key, float def) { return args.Contains(key) ? System.Convert.ToSingle(args[key]) : def; }

	bool Bool(string key) { return args[key] is bool && (bool)args[key]; }

	// A Vector3 value, or a Transform's position in the tween's space.
	Vector3 Vec(string key, Vector3 def) {
		object o = args[key];
		if (o is Transform) return local ? ((Transform)o).localPosition : ((Transform)o).position;
		return o is Vector3 ? (Vector3)o : def;
	}

	static Vector3 ValueOf(object o) { return o is Vector3 ? (Vector3)o : new Vector3(System.Convert.ToSingle(o), 0f, 0f); }
}
