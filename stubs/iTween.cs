// Small replacement for the iTween animation library: only the ScaleFrom that the game calls.
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	// Sets the target's scale to scale, then brings it back to its own scale over time seconds.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		var tween = target.AddComponent<iTween>();
		tween.from = scale;
		tween.to = target.transform.localScale;
		tween.time = time;
		target.transform.localScale = scale;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float done = elapsed >= time ? 1 : elapsed / time;
		transform.localScale = from + (to - from) * done;
		if (done >= 1) Destroy(this);
	}
}
