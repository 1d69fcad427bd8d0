using UnityEngine;

/// <summary>
/// Waiting mark of a button: while playing, the button takes no touch, its label is hidden and the
/// wait sprite spins in its place.
/// </summary>
public class TWaitSprite : MonoBehaviour
{
	public GameObject waitSprite;
	public GameObject label;
	public float degreesPerSecond = 360f;

	bool isPlaying = false;

	public void Play()
	{
		SetWaiting(true);
	}

	public void Stop()
	{
		SetWaiting(false);
	}

	void SetWaiting(bool waiting)
	{
		isPlaying = waiting;
		if (waitSprite != null)
			waitSprite.SetActive(waiting);
		if (label != null)
			label.SetActive(!waiting);
		foreach (Collider collider in GetComponents<Collider>())
			collider.enabled = !waiting;
		foreach (Collider2D collider in GetComponents<Collider2D>())
			collider.enabled = !waiting;
	}

	void Update()
	{
		if (isPlaying && waitSprite != null)
			waitSprite.transform.Rotate(0f, 0f, -degreesPerSecond * RealTime.deltaTime);
	}
}
