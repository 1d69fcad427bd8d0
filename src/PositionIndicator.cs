using UnityEngine;

/// <summary>
/// Marker on the ground where the player tapped to move: it pops up from a small scale and hides
/// itself after lifeTime seconds (never when 0). Reset starts it over.
/// </summary>
public class PositionIndicator : MonoBehaviour
{
	public float popDuration = 0.2f;
	public float lifeTime = 1.0f;

	float elapsed = 0f;
	Vector3 baseScale = Vector3.one;
	bool started = false;

	public void Reset()
	{
		if (!started)
		{
			baseScale = transform.localScale;
			started = true;
		}
		elapsed = 0f;
		transform.localScale = baseScale * 0.3f;
	}

	void Update()
	{
		if (!started)
			return;
		elapsed += Time.deltaTime;
		transform.localScale = baseScale * Mathf.Lerp(0.3f, 1f, popDuration > 0f ? elapsed / popDuration : 1f);
		if (lifeTime > 0f && elapsed >= lifeTime)
			gameObject.SetActive(false);
	}
}
