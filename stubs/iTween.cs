// Stand-in for iTween, the tween library the scripts use (no package registry serves it): one
// component added to the target per tween, so GetComponent<iTween>() finds it and Destroy stops
// it. Only the calls, keys, ease types and loop types the scripts use.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutSine,
		easeOutBounce
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	enum Kind
	{
		Scale,
		Move,
		Rotate,
		Value,
		Punch,
		Shake
	}

	Kind kind;
	Hashtable args;
	float time, delay, elapsed, waited;
	bool begun, isLocal;
	EaseType easeType;
	LoopType loopType;
	Vector3 from, to;
	bool[] axes = { true, true, true };

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, Kind.Scale); }
	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, Kind.Move); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch (target, args, Kind.Rotate); }
	public static void ValueTo (GameObject target, Hashtable args) { Launch (target, args, Kind.Value); }
	public static void PunchPosition (GameObject target, Hashtable args) { Launch (target, args, Kind.Punch); }
	public static void ShakeRotation (GameObject target, Hashtable args) { Launch (target, args, Kind.Shake); }

	static void Launch (GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1f;
		tween.delay = args.ContainsKey ("delay") ? Convert.ToSingle (args ["delay"]) : 0f;
		// With no easetype key this stub eases linearly, unlike iTween, whose default ease is
		// easeOutExpo.
		tween.easeType = args.ContainsKey ("easetype") ? (EaseType)args ["easetype"] : EaseType.linear;
		tween.loopType = args.ContainsKey ("looptype") ? (LoopType)args ["looptype"] : LoopType.none;
		tween.isLocal = args.ContainsKey ("islocal") && (bool)args ["islocal"];
	}

	/// <summary>Start and end are taken when the delay is over; axes not named keep their value.</summary>
	void Begin ()
	{
		begun = true;
		switch (kind) {
		case Kind.Scale:
			from = transform.localScale;
			to = Target ("scale", from);
			break;
		case Kind.Move:
		case Kind.Punch:
			from = isLocal ? transform.localPosition : transform.position;
			to = Target ("position", kind == Kind.Punch ? Vector3.zero : from);
			break;
		case Kind.Rotate:
		case Kind.Shake:
			from = transform.localEulerAngles;
			to = Target ("rotation", kind == Kind.Shake ? Vector3.zero : from);
			break;
		case Kind.Value:
			from = new Vector3 (Convert.ToSingle (args ["from"]), 0, 0);
			to = new Vector3 (Convert.ToSingle (args ["to"]), 0, 0);
			break;
		}
	}

	Vector3 Target (string vectorKey, Vector3 start)
	{
		if (args.ContainsKey (vectorKey))
			return (Vector3)args [vectorKey];
		axes = new bool[] { args.ContainsKey ("x"), args.ContainsKey ("y"), args.ContainsKey ("z") };
		return new Vector3 (axes [0] ? Convert.ToSingle (args ["x"]) : start.x, axes [1] ? Convert.ToSingle (args ["y"]) : start.y, axes [2] ? Convert.ToSingle (args ["z"]) : start.z);
	}

	void Update ()
	{
		if (waited < delay) {
			waited += Time.deltaTime;
			return;
		}
		if (!begun)
			Begin ();
		elapsed += Time.deltaTime;
		float p = time > 0 ? Mathf.Clamp (elapsed / time, 0, 1) : 1;
		Apply (p);
		if (p < 1)
			return;
		if (loopType == LoopType.none) {
			Destroy (this);
			return;
		}
		if (loopType == LoopType.pingPong) {
			Vector3 turn = from;
			from = to;
			to = turn;
		}
		elapsed = 0;
		waited = 0;
	}

	void Apply (float p)
	{
		float e = Ease (p);
		Vector3 value = p < 1 ? from + (to - from) * e : to;
		switch (kind) {
		case Kind.Scale:
			transform.localScale = Mix (transform.localScale, value);
			break;
		case Kind.Move:
			SetPosition (Mix (isLocal ? transform.localPosition : transform.position, value));
			break;
		case Kind.Rotate:
			transform.localEulerAngles = Mix (transform.localEulerAngles, new Vector3 (Angle (from.x, to.x, e), Angle (from.y, to.y, e), Angle (from.z, to.z, e)));
			break;
		case Kind.Value:
			GameObject receiver = args.ContainsKey ("onupdatetarget") ? (GameObject)args ["onupdatetarget"] : gameObject;
			receiver.SendMessage ((string)args ["onupdate"], value.x);
			break;
		case Kind.Punch:
			SetPosition (from + to * Wobble (p));
			break;
		case Kind.Shake:
			// The shake here follows the fixed Wobble curve, so a run can be repeated exactly;
			// iTween instead shakes by random amounts within the given range each frame.
			transform.localEulerAngles = from + to * Wobble (p);
			break;
		}
	}

	void SetPosition (Vector3 value)
	{
		if (isLocal)
			transform.localPosition = value;
		else
			transform.position = value;
	}

	/// <summary>The tweened value on the named axes, the current one on the others.</summary>
	Vector3 Mix (Vector3 current, Vector3 tweened)
	{
		return new Vector3 (axes [0] ? tweened.x : current.x, axes [1] ? tweened.y : current.y, axes [2] ? tweened.z : current.z);
	}

	/// <summary>The shorter way round from a to b.</summary>
	static float Angle (float a, float b, float e)
	{
		float delta = ((b - a) % 360 + 540) % 360 - 180;
		return a + delta * e;
	}

	/// <summary>Swings to and fro, dying away to nothing at the end.</summary>
	static float Wobble (float p)
	{
		return (float)Math.Sin (p * Math.PI * 4) * (1 - p);
	}

	float Ease (float p)
	{
		switch (easeType) {
		case EaseType.easeOutSine:
			return (float)Math.Sin (p * Math.PI / 2);
		case EaseType.easeOutBounce:
			if (p < 1 / 2.75f)
				return 7.5625f * p * p;
			if (p < 2 / 2.75f)
				return 7.5625f * (p -= 1.5f / 2.75f) * p + 0.75f;
			if (p < 2.5f / 2.75f)
				return 7.5625f * (p -= 2.25f / 2.75f) * p + 0.9375f;
			return 7.5625f * (p -= 2.625f / 2.75f) * p + 0.984375f;
		}
		return p;
	}
}
