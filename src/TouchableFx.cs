/*
 * Base for touch targets, whose subclasses define what OnClick does.
 */
using UnityEngine;

public abstract class TouchableFX : MonoBehaviour
{
	public abstract void OnClick();
}
