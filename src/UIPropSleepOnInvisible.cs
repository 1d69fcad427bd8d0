/*
 * Pauses a prop's camera-facing and tween components while its renderer is off screen and resumes
 * them when it comes back into view.
 */
using UnityEngine;

public class UIPropSleepOnInvisible : MonoBehaviour
{
	private LookAtCamera lookAtCamera;

	private UITweener[] uiTweeners;

	private void Start()
	{
		// Passing true also collects components on inactive children, and the null checks below
		// cover visibility callbacks that arrive before Start.
		this.lookAtCamera = base.GetComponentInChildren<LookAtCamera>(true);
		this.uiTweeners = base.GetComponentsInChildren<UITweener>(true);
	}

	private void OnBecameVisible()
	{
		if (this.lookAtCamera != null)
		{
			this.lookAtCamera.enabled = true;
		}
		if (this.uiTweeners != null)
		{
			for (int i = 0; i < this.uiTweeners.Length; i++)
			{
				this.uiTweeners[i].enabled = true;
			}
		}
	}

	private void OnBecameInvisible()
	{
		if (this.lookAtCamera != null)
		{
			this.lookAtCamera.enabled = false;
		}
		if (this.uiTweeners != null)
		{
			for (int i = 0; i < this.uiTweeners.Length; i++)
			{
				this.uiTweeners[i].enabled = false;
			}
		}
	}
}
