/*
 * Runs a cow's behaviour from its produce time. UpdateState chooses hungry, produced or idle.
 * While idle, the Wander coroutine waits, asks the ranch for a free reachable grid position and
 * switches to walking. The stopCoroutine flag, shared with UpdateState, ends that loop once hungry
 * or produced is chosen.
 */
using System;
using System.Collections;
using UnityEngine;

public class CowObject : LivestockObject
{
	private bool stopCoroutine;

	protected override void Start()
	{
		base.Start();
		// The shadow is 1.3 by 2, larger than the unit size used for chickens.
		SetShadowSize(new Vector2(1.3f, 2f));
		InitShadow();
	}

	public override void SetOutfit(int outfitType)
	{
		if (modelObject == null)
		{
			return;
		}
		modelObject.transform.Find("0").gameObject.SetActive(value: true);
		// Child "0" is always shown. Child "1" is shown only for outfit 1.
		modelObject.transform.Find("1").gameObject.SetActive(outfitType == 1);
	}

	public override void UpdateState(bool forced)
	{
		if (modelObject == null)
		{
			return;
		}
		if (produceAt == default(DateTime))
		{
			StopWander();
			ChangeState(new CowStateHungry(), forced);
		}
		else if (produceAt < ManagerBase<NetworkManager>.Instance.Now)
		{
			StopWander();
			ChangeState(new CowStateProduced(), forced);
		}
		else
		{
			ChangeState(new CowStateIdle(), forced);
			if (base.gameObject.activeInHierarchy)
			{
				// Coroutines can't start on an inactive GameObject, so wandering starts only while
				// the cow is active.
				StartCoroutine(Wander());
			}
		}
	}

	private void StopWander()
	{
		stopCoroutine = true;
	}

	private IEnumerator Wander()
	{
		stopCoroutine = false;
		while (!stopCoroutine)
		{
			E_LIVESTOCK_STATE stateID = GetCurrentState();
			if (stateID == E_LIVESTOCK_STATE.IDLE)
			{
				// Range(1, 3) on integers yields 1 or 2 seconds.
				yield return new WaitForSeconds(UnityEngine.Random.Range(1, 3));
				if (stopCoroutine)
				{
					continue;
				}
				InstanceID instanceID = GetComponent<Identity>().instanceID;
				RanchController ranchController = ManagerBase<RanchManager>.Instance.FindController(ranchNo);
				if (ranchController != null)
				{
					Vector2 targetPosition = ranchController.GetEmptyGridPos(instanceID, checkLineOfWalk: true, currentPosition);
					UpdateTargetPosition(targetPosition);
					ChangeState(new CowStateWalk());
					continue;
				}
			}
			else if (stateID != E_LIVESTOCK_STATE.WALK)
			{
				// Any state other than idle or walk, such as harvest, ends wandering. The next
				// idle UpdateState starts a new loop.
				yield break;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public override void OnGather()
	{
		EnqueueChangeState(new CowStateHarvest());
	}
}
