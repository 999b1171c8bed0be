// Stand-in for the iTween asset-store library: Hash, ShakePosition and ScaleFrom, each done by an iTween component added to the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType { none, loop, pingPong }

	bool scale;			// true: ScaleFrom, false: ShakePosition
	Vector3 amount;		// shake: largest offset on each axis
	Vector3 offset;		// shake: offset applied now, taken back before the next one
	Vector3 from;		// scale: the scale it starts from
	Vector3 own;		// scale: the object's own scale, where it ends
	float time;
	LoopType loopType;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = Begin(target, false);
		tween.amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
		tween.time = Number(args, "time", 1f);
		if (args.Contains("looptype"))
			tween.loopType = (LoopType)args["looptype"];
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		iTween tween = Begin(target, true);
		tween.own = target.transform.localScale;
		tween.from = scale;
		tween.time = time;
		target.transform.localScale = scale;
	}

	// A new tween of a kind replaces the one of that kind already running on the target.
	static iTween Begin(GameObject target, bool scale)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.scale == scale)
			{
				old.Finish();
				DestroyImmediate(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		return tween;
	}

	static float Number(Hashtable args, string key, float def)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : def;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (scale)
		{
			transform.localScale = Vector3.Lerp(from, own, time > 0 ? elapsed / time : 1f);
		}
		else
		{
			// The offset is relative, so whatever else moves the object still moves it.
			Vector3 next = new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
			transform.localPosition += next - offset;
			offset = next;
		}
		// Looping tweens (only shakes loop) run until the component goes.
		if (loopType == LoopType.none && elapsed >= time)
		{
			Finish();
			Destroy(this);
		}
	}

	void Finish()
	{
		if (scale)
			transform.localScale = own;
		else
			transform.localPosition -= offset;
		offset = Vector3.zero;
	}
}
