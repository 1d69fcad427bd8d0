using UnityEngine;

/// <summary>
/// A number shown in the label of its object and stepped by LongKeyTriggers.
/// </summary>
public class LongKeyTarget : MonoBehaviour
{
	int currentValue = 0;

	public void UpdateTargetValue(int value)
	{
		currentValue = value;
		UILabel label = GetComponent<UILabel>();
		if (label != null)
			label.text = value.ToString();
	}

	public int GetCurrentValue()
	{
		return currentValue;
	}
}
