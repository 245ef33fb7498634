// Stand-in for the iTween tweening library: a small working replacement, written from the game's
// calls. A tween is a component on its target that runs over "time" seconds (1 when not given)
// after "delay", moves linearly whatever the ease type, goes back and forth for "looptype" pingPong,
// and at its end sends "oncomplete" to "oncompletetarget" (the target when not given).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutBack, easeInOutBounce }
	public enum LoopType { none, pingPong }

	static readonly System.Random random = new System.Random();
	string kind;
	Vector3 startPosition, endPosition, amount;
	Quaternion startRotation, endRotation;
	float time = 1f, delay, elapsed;
	bool begun;
	LoopType loopType;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakeposition", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }

	static float Number(Hashtable args, string key, float otherwise) { return args.Contains(key) ? Convert.ToSingle(args[key]) : otherwise; }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
		// The rotation comes only from a "rotation" Vector3 and is identity otherwise. iTween's
		// RotateTo also reads x, y and z angles, which are ignored here.
		tween.endRotation = args.Contains("rotation") ? Quaternion.Euler((Vector3)args["rotation"]) : Quaternion.identity;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.loopType = args.Contains("looptype") ? (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString()) : LoopType.none;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
		if (kind == "move")
		{
			Vector3 to = target.transform.position;
			// Only x is read for a move, so y and z keep the current position, whereas iTween's
			// MoveTo also moves along y and z.
			to.x = Number(args, "x", to.x);
			tween.endPosition = to;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			startPosition = kind == "move" ? transform.position : transform.localPosition;
			startRotation = kind == "rotate" ? transform.rotation : transform.localRotation;
		}
		float t = Mathf.Clamp01((elapsed - delay) / time);
		float shake = (1f - t) * (float)(random.NextDouble() * 2.0 - 1.0);
		if (kind == "move") transform.position = Vector3.Lerp(startPosition, endPosition, t);
		if (kind == "rotate") transform.rotation = Quaternion.Slerp(startRotation, endRotation, t);
		if (kind == "shakeposition") transform.localPosition = startPosition + amount * shake;
		if (kind == "shakerotation") transform.localRotation = startRotation * Quaternion.Euler(amount * shake);
		if (t < 1f) return;
		if (loopType == LoopType.pingPong)
		{
			Vector3 position = startPosition;
			startPosition = endPosition;
			endPosition = position;
			Quaternion rotation = startRotation;
			startRotation = endRotation;
			endRotation = rotation;
			elapsed = delay;
			return;
		}
		Destroy(this);
		if (oncomplete != null) oncompletetarget.SendMessage(oncomplete);
	}
}
