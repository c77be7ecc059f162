// Stand-in for the iTween tween library: MoveTo and RotateTo really move and turn the object to the
// target over the given seconds of game time, as a component on it.
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool rotating;
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Begin(target, false, target.transform.position, position, time); }

	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Begin(target, true, target.transform.eulerAngles, rotation, time); }

	static void Begin(GameObject target, bool rotating, Vector3 from, Vector3 to, float time)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.rotating == rotating) Destroy(old);
		if (rotating)
			for (int i = 0; i < 3; i++)
				to[i] = from[i] + Mathf.DeltaAngle(from[i], to[i]);
		iTween tween = target.AddComponent<iTween>();
		tween.rotating = rotating; tween.from = from; tween.to = to; tween.duration = time;
		if (time <= 0) tween.Apply(1);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Apply(duration <= 0 ? 1 : elapsed / duration);
	}

	void Apply(float t)
	{
		Vector3 v = Vector3.Lerp(from, to, t);
		if (rotating) transform.eulerAngles = v; else transform.position = v;
		if (t >= 1) Destroy(this);
	}
}
