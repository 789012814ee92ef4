// Stand-in for the iTween asset: ScaleTo eases an object's scale to a target, after a delay, on scaled time.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuad }

	Vector3 from, to;
	float time, delay, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = (Vector3)args["scale"];
		tween.time = (float)args["time"];
		tween.delay = args["delay"] is float d ? d : 0;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = Mathf.Lerp(0, 1, (elapsed - delay) / time);
		transform.localScale = from + (to - from) * (t * (2 - t));
		if (t >= 1) Destroy(this);
	}
}
