// Stand-in for the iTween plugin, written from its callers: ValueTo and PunchRotation, each a component that ticks in the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInCubic, easeInBounce }
	public enum LoopType { none, pingPong }
	Hashtable args;
	float elapsed;

	public static Hashtable Hash(params object[] pairs) {
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < pairs.Length; i += 2)
			hash[pairs[i]] = pairs[i + 1];
		return hash;
	}
	public static void ValueTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;
	// a swing that dies away, added on top of the object's own rotation
	public static void PunchRotation(GameObject target, Vector3 amount, float time) => ValueTo(target, Hash("punch", amount, "time", time));

	void Update() {
		float time = Convert.ToSingle(args["time"]), last = elapsed / time;
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float p = elapsed / time;
		if (args["punch"] is Vector3 amount)
			transform.localEulerAngles += (Punch(p) - Punch(last)) * amount;
		else {
			Vector3 from = Value(args["from"]), to = Value(args["to"]), value = from + Ease((EaseType)args["easetype"], p) * (to - from);
			gameObject.SendMessage((string)args["onupdate"], args["from"] is Vector3 ? value : (object)value.x);
		}
		if (p < 1)
			return;
		if (args["looptype"] is LoopType.pingPong) {
			(args["from"], args["to"]) = (args["to"], args["from"]);
			elapsed = 0;
		}
		else
			gameObject.components.Remove(this);
		if (args["oncomplete"] is string complete)
			gameObject.SendMessage(complete);
	}
	static Vector3 Value(object value) => value is Vector3 v ? v : new Vector3(Convert.ToSingle(value), 0, 0);
	static float Punch(float p) => MathF.Sin(p * 4 * MathF.PI) * (1 - p);
	/// <summary>
	/// Any ease type other than easeInCubic and easeInBounce runs linear in this stub, whereas
	/// iTween gives each of its ease types its own curve.
	/// </summary>
	static float Ease(EaseType type, float p) => type == EaseType.easeInCubic ? p * p * p : type == EaseType.easeInBounce ? 1 - BounceOut(1 - p) : p;
	static float BounceOut(float p) =>
		p < 1 / 2.75f ? 7.5625f * p * p :
		p < 2 / 2.75f ? 7.5625f * (p -= 1.5f / 2.75f) * p + .75f :
		p < 2.5f / 2.75f ? 7.5625f * (p -= 2.25f / 2.75f) * p + .9375f :
		7.5625f * (p -= 2.625f / 2.75f) * p + .984375f;
}
