/*
 * Holds a touch-enabled flag that starts true and can be toggled freely.
 */
using UnityEngine;

public class TraitTouchable : MonoBehaviour
{
	private bool touchable = true;

	public bool IsTouchable()
	{
		return this.touchable;
	}

	public void SetTouchable(bool enable)
	{
		this.touchable = enable;
	}
}
