using UnityEngine;

/// <summary>
/// One paper of a book: a front and a back side, turned over about its spine (the y axis). A page
/// that cannot be turned stays where it is.
/// </summary>
public class TPageView : MonoBehaviour
{
	public enum PageSides { Front, Back }

	public GameObject front;
	public GameObject back;
	public float turnDuration = 0.4f;

	bool canTurn = true;
	bool turned = false;
	float angle = 0f;

	public bool IsTurned { get { return turned; } }
	public bool CanTurn { get { return canTurn; } }

	void Awake()
	{
		if (front == null && transform.Find("Front") != null)
			front = transform.Find("Front").gameObject;
		if (back == null && transform.Find("Back") != null)
			back = transform.Find("Back").gameObject;
	}

	public void DisablePageTurn()
	{
		canTurn = false;
	}

	/// <summary>
	/// Turns the paper over to show its back (or back to its front); instant skips the animation.
	/// </summary>
	public void Turn(bool toBack, bool instant)
	{
		turned = toBack;
		if (instant)
			SetAngle(toBack ? 180f : 0f);
	}

	void Update()
	{
		float target = turned ? 180f : 0f;
		if (angle != target)
			SetAngle(Mathf.MoveTowards(angle, target, 180f / Mathf.Max(0.01f, turnDuration) * RealTime.deltaTime));
	}

	void SetAngle(float value)
	{
		angle = value;
		transform.localRotation = Quaternion.Euler(0f, angle, 0f);
		if (front != null)
			front.SetActive(angle < 90f);
		if (back != null)
			back.SetActive(angle >= 90f);
	}
}
