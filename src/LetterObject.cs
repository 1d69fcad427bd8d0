/*
 * Shows a field letter as read or unread. When a letter is marked read, a timer is scheduled for
 * its removal time. When the timer fires, the letter fades out, its data is deleted and its
 * controller is destroyed. Marking a letter changes no visuals, so call UpdateLetterStatus
 * afterwards to switch the "DRT/Unread" and "DRT/Read" children.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class LetterObject : FieldObject
{
	private QuavaRix.LetterState state;

	public void SetLetterStatus(QuavaRix.LetterState state, DateTime willRemoveAt)
	{
		this.state = state;
		if (state == QuavaRix.LetterState.Read)
		{
			TraitTimeTrigger component = GetComponent<TraitTimeTrigger>();
			// Stopping earlier timers first means that marking the letter read again leaves only
			// the newest removal time.
			component.StopAll();
			component.Run(willRemoveAt, GOAction.New(base.gameObject).OnLive(delegate
			{
				// The fade goes through the coroutine queue, where it waits for any earlier queued
				// coroutines before it runs.
				GetComponent<TraitCoroutineQ>().Enqueue(Disappear());
			}));
		}
	}

	public void UpdateLetterStatus()
	{
		base.transform.Find("DRT/Unread").gameObject.SetActive(state == QuavaRix.LetterState.Unread);
		base.transform.Find("DRT/Read").gameObject.SetActive(state == QuavaRix.LetterState.Read);
	}

	private IEnumerator Disappear()
	{
		float speed = 1.5f;
		float tweenTime = 0f;
		GameObject onObj = base.transform.Find("DRT/Read").gameObject;
		while (tweenTime < 1f)
		{
			// At speed 1.5 the tween goes from 0 to 1 in about 0.67 s. Clamp01 makes the final
			// pass land exactly on 1.
			tweenTime = Mathf.Clamp01(tweenTime + Time.deltaTime * speed);
			SetLetterAlpha(onObj, 1f - MathFunctions.TweenCurve(LeanTweenType.easeOutQuad, 0f, 1f, tweenTime));
			yield return null;
		}
		InstanceID letterID = GetComponent<Identity>().instanceID;
		// The letter data is deleted before the controller, and the controller is destroyed last;
		// that call despawns it.
		ManagerBase<DataManager>.Instance.DelLetter((int)letterID.id);
		ManagerBase<LetterManager>.Instance.DestroyController(letterID);
	}

	private void SetLetterAlpha(GameObject obj, float alpha)
	{
		Renderer[] componentsInChildren = obj.GetComponentsInChildren<Renderer>();
		if (componentsInChildren == null)
		{
			return;
		}
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// The alpha is written to the "_Alpha" shader property on a per-renderer material
			// copy.
			componentsInChildren[i].material.SetFloat("_Alpha", Mathf.Clamp01(alpha));
		}
	}

	public override Vector3 GetTargetLookAtPosition()
	{
		return base.transform.position + Vector3.up * 2f;
	}
}
