using UnityEngine;

/// <summary>
/// Panel shown over a view while it waits for a reply: it covers the view (taking its touches) and
/// spins its indicator until Stop.
/// </summary>
public class TWaitPanel : MonoBehaviour
{
	public Transform indicator;
	public float degreesPerSecond = 360f;

	bool isPlaying = false;

	public void Play()
	{
		isPlaying = true;
		gameObject.SetActive(true);
	}

	public void Stop()
	{
		isPlaying = false;
		gameObject.SetActive(false);
	}

	public bool IsPlaying()
	{
		return isPlaying;
	}

	void Update()
	{
		if (isPlaying && indicator != null)
			indicator.Rotate(0f, 0f, -degreesPerSecond * RealTime.deltaTime);
	}
}
