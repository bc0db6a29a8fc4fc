// Stand-in for iTween: MoveTo and FadeTo on game time. The tween is a component on its object, as
// in the library, and sends the "oncomplete" message with "oncompleteparams" to that object when
// done. Keys are case-insensitive.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool fade;
	Hashtable args = new Hashtable(StringComparer.OrdinalIgnoreCase);
	float elapsed;
	Vector3 from;
	float fromAlpha;
	bool begun;

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, false); }
	public static void FadeTo(GameObject target, Hashtable args) { Add(target, args, true); }

	static void Add(GameObject target, Hashtable args, bool fade)
	{
		var tween = target.AddComponent<iTween>();
		tween.fade = fade;
		foreach (DictionaryEntry e in args) tween.args[(string)e.Key] = e.Value;
	}

	float Number(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	public virtual void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0f), time = Number("time", 1f);
		if (elapsed < delay) return;
		var material = renderer != null ? renderer.material : null;
		if (!begun)
		{
			begun = true;
			from = transform.position;
			fromAlpha = material != null ? material.color.a : 1f;
		}
		float p = time <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		// Easing comes from the "transition" key through the Tweener curves and is linear when
		// that key is absent. Real iTween reads "easetype" instead and defaults to easeOutExpo.
		float k = pumpkin.tweener.Tweener.Ease(args["transition"] as string, p);
		if (fade)
		{
			if (material != null) material.color.a = fromAlpha + (Number("alpha", 0f) - fromAlpha) * k;
		}
		else
		{
			transform.position = new Vector3(
				from.x + (Number("x", from.x) - from.x) * k,
				from.y + (Number("y", from.y) - from.y) * k,
				from.z + (Number("z", from.z) - from.z) * k);
		}
		if (p < 1f) return;
		enabled = false;
		Destroy(this);
		if (args.ContainsKey("oncomplete"))
		{
			if (args.ContainsKey("oncompleteparams")) gameObject.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
			else gameObject.SendMessage((string)args["oncomplete"]);
		}
	}
}
