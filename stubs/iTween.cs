// Stand-in for iTween, the Unity tweening add-on: one iTween component on the target for each
// tween, run over frames, with only the hash keys, eases and loops that the scripts use.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Holds only seven of iTween's ease types; the library also has others, such as the quad,
	/// cubic and bounce families.
	/// </summary>
	public enum EaseType { linear, easeOutExpo, easeInBack, easeOutBack, easeInOutBack, easeOutSine, easeOutElastic }
	/// <summary>
	/// Only none and pingPong are declared here, while iTween also has loop, so a script naming
	/// that loop type would not compile against this stub.
	/// </summary>
	public enum LoopType { none, pingPong }

	string mType, mName;
	Hashtable mArgs;
	Vector3 mFrom, mTo;
	float mTime, mDelay, mRun;
	bool mBegun;

	public static Hashtable Hash (params object[] _args)
	{
		var tHash = new Hashtable ();
		for (int i = 0; i < _args.Length; i += 2) tHash[_args[i]] = _args[i + 1];
		return tHash;
	}

	public static void MoveTo (GameObject _target, Hashtable _args) => Add (_target, "move", _args);
	public static void ScaleTo (GameObject _target, Hashtable _args) => Add (_target, "scale", _args);
	public static void PunchScale (GameObject _target, Hashtable _args) => Add (_target, "punch", _args);
	public static void ValueTo (GameObject _target, Hashtable _args) => Add (_target, "value", _args);
	public static void FadeTo (GameObject _target, Hashtable _args) => Add (_target, "fade", _args);
	public static void ShakePosition (GameObject _target, Vector3 _amount, float _time) => Add (_target, "shake", Hash ("amount", _amount, "time", _time));

	public static void StopByName (string _name)
	{
		foreach (var tTween in Engine.objects.SelectMany (g => g.GetComponents<iTween> ()).Where (t => t.mName == _name)) {
			tTween.enabled = false;
			Destroy (tTween);
		}
	}

	static void Add (GameObject _target, string _type, Hashtable _args)
	{
		var tTween = _target.AddComponent<iTween> ();
		tTween.mType = _type;
		tTween.mArgs = _args;
		tTween.mName = _args["name"] as string;
		tTween.mTime = Convert.ToSingle (_args["time"] ?? 1);
		tTween.mDelay = Convert.ToSingle (_args["delay"]);
	}

	void Update ()
	{
		float tDelta = mArgs["ignoretimescale"] is true ? Time.unscaledDeltaTime : Time.deltaTime;
		if ((mDelay -= tDelta) > 0) return;
		if (!mBegun) Begin ();
		mRun += tDelta;
		float t = Math.Min (mRun / mTime, 1);
		Apply (t);
		if (t < 1) return;
		if (mArgs["looptype"] is LoopType.pingPong) {
			(mFrom, mTo, mRun) = (mTo, mFrom, 0);
			return;
		}
		enabled = false;
		Destroy (this);
		if (mArgs["oncomplete"] is string tComplete) gameObject.SendMessage (tComplete, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Takes the start values when the delay is over.</summary>
	void Begin ()
	{
		mBegun = true;
		bool tLocal = mArgs["islocal"] is true;
		mFrom = mType == "scale" || mType == "punch" ? transform.localScale : tLocal ? transform.localPosition : transform.position;
		mTo = (Vector3)(mArgs["position"] ?? mArgs["scale"] ?? mArgs["amount"] ?? Vector3.zero);
		if (mType == "value") {
			mFrom = new Vector3 (Convert.ToSingle (mArgs["from"]), 0, 0);
			mTo = new Vector3 (Convert.ToSingle (mArgs["to"]), 0, 0);
		} else if (mType == "fade") {
			mFrom = new Vector3 (renderer.material.color.a, 0, 0);
			mTo = new Vector3 (Convert.ToSingle (mArgs["alpha"]), 0, 0);
		}
	}

	void Apply (float t)
	{
		var tValue = mFrom + (mTo - mFrom) * Ease ((EaseType)(mArgs["easetype"] ?? EaseType.easeOutExpo), t);
		switch (mType) {
		case "move":
			if (mArgs["islocal"] is true) transform.localPosition = tValue;
			else transform.position = tValue;
			break;
		case "scale":
			transform.localScale = tValue;
			break;
		case "punch":
			transform.localScale = mFrom + mTo * (float)(Math.Sin (t * Math.PI * 4) * (1 - t));
			break;
		case "shake":
			transform.position = mFrom + new Vector3 (mTo.x * UnityEngine.Random.Range (-1f, 1f), mTo.y * UnityEngine.Random.Range (-1f, 1f), mTo.z * UnityEngine.Random.Range (-1f, 1f)) * (1 - t);
			break;
		case "value":
			gameObject.SendMessage ((string)mArgs["onupdate"], tValue.x);
			break;
		case "fade":
			renderer.material.color.a = tValue.x;
			break;
		}
	}

	static float Ease (EaseType _ease, float t)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		switch (_ease) {
		case EaseType.linear:
			return t;
		case EaseType.easeOutExpo:
			return t >= 1 ? 1 : 1 - (float)Math.Pow (2, -10 * t);
		case EaseType.easeInBack:
			return t * t * ((s + 1) * t - s);
		case EaseType.easeOutBack:
			t -= 1;
			return t * t * ((s + 1) * t + s) + 1;
		case EaseType.easeInOutBack:
			t *= 2;
			if (t < 1) return t * t * ((s2 + 1) * t - s2) / 2;
			t -= 2;
			return (t * t * ((s2 + 1) * t + s2) + 2) / 2;
		case EaseType.easeOutSine:
			return (float)Math.Sin (t * Math.PI / 2);
		default: // easeOutElastic
			return t >= 1 ? 1 : (float)(Math.Pow (2, -10 * t) * Math.Sin ((t * 10 - 0.75) * 2 * Math.PI / 3)) + 1;
		}
	}
}
