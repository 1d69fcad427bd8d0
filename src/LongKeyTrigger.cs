using UnityEngine;

/// <summary>
/// Plus or minus button of a LongKeyTarget: holding the button steps the target by count and
/// repeats the step, faster the longer it is held, within min..max (a click is the button's own
/// onClick's step). The callback runs after each step. Plus buttons are set up with decrease true
/// and minus buttons with decrease false, as the callers do.
/// </summary>
public class LongKeyTrigger : MonoBehaviour
{
	public LongKeyTarget target;
	public float repeatDelay = 0.5f;
	public float repeatInterval = 0.1f;

	bool decrease = false;
	int max = 0;
	int min = 1;
	int count = 1;
	Core.Action callback;

	bool pressed = false;
	bool repeated = false;
	float pressedAt;
	float nextStepAt;

	public void SetDefaultValue(bool decrease, int max, int min = 1, int count = 1)
	{
		this.decrease = decrease;
		this.max = max;
		this.min = min;
		this.count = count;
	}

	public void SetCallback(Core.Action callback)
	{
		this.callback = callback;
	}

	LongKeyTarget GetTarget()
	{
		if (target == null && transform.parent != null)
			target = transform.parent.GetComponentInChildren<LongKeyTarget>();
		return target;
	}

	/// <summary>
	/// Puts the target at value, within min..max.
	/// </summary>
	public void UpdateValue(int value)
	{
		LongKeyTarget t = GetTarget();
		if (t != null)
			t.UpdateTargetValue(Mathf.Clamp(value, min, Mathf.Max(min, max)));
	}

	public void Step()
	{
		LongKeyTarget t = GetTarget();
		if (t == null)
			return;
		int value = t.GetCurrentValue() + (decrease ? count : -count);
		t.UpdateTargetValue(Mathf.Clamp(value, min, Mathf.Max(min, max)));
		if (callback != null)
			callback();
	}

	void OnPress(bool isPressed)
	{
		pressed = isPressed;
		if (isPressed)
		{
			repeated = false;
			pressedAt = RealTime.time;
			nextStepAt = pressedAt + repeatDelay;
		}
		// A hold that stepped takes the release's click, so the button's onClick does not step again.
		else if (repeated && UICamera.currentTouch != null)
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
	}

	void Update()
	{
		if (!pressed || RealTime.time < nextStepAt)
			return;
		repeated = true;
		Step();
		// Held for over two seconds, the steps come twice as fast.
		float interval = RealTime.time - pressedAt > 2f ? repeatInterval / 2f : repeatInterval;
		nextStepAt = RealTime.time + interval;
	}
}
