using UnityEngine;

/// <summary>
/// Once duration is set, moves this object to transTo and scales it to scaleTo over duration
/// seconds, then destroys it when flgDestroy is set.
/// </summary>
public class AchieveMove : MonoBehaviour
{
	public Vector3 transTo;
	public Vector3 scaleTo;
	public float duration;
	public bool flgDestroy;
	float elapsed;
	Vector3 transFrom;
	Vector3 scaleFrom;

	void Update()
	{
		if(duration <= 0)	return;

		if(elapsed == 0) {
			transFrom = transform.position;
			scaleFrom = transform.localScale;
		}
		elapsed += Time.deltaTime;
		float rate = elapsed / duration;
		transform.position = Vector3.Lerp(transFrom, transTo, rate);
		transform.localScale = Vector3.Lerp(scaleFrom, scaleTo, rate);

		if(rate >= 1) {
			duration = 0;
			elapsed = 0;
			if(flgDestroy)	Destroy(gameObject);
		}
	}
}
