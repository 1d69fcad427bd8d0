/*
 * Declares a TraitTouchable requirement on its object and an OnTouch handler with an empty body.
 */
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
public class Workshop : MonoBehaviour
{
	void OnTouch()
	{
	}
}
