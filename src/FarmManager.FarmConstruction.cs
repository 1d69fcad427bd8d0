/*
 * Plays the rise of a farm's construction model out of the ground, then hands over to the farm
 * itself. StartDirecting lifts DRT from -0.05 to 0 at 0.02 units a second, about 2.5 s, then
 * spawns the farm controller found by ctrlId and returns this object through DestroyFarm. An
 * inactive object cannot run the coroutine, so it skips straight to that final step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FarmConstruction : FieldObject
{
	private int farmRefId;
	private long ctrlId = 0;

	public void SetCtrlInfo (int farmRefId, long ctrlId)
	{
		this.farmRefId = farmRefId;
		this.ctrlId = ctrlId;
	}

	public void StartDirecting()
	{
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(RiseFromUnderground());
		}
		else
		{
			EndDirecting();
		}
	}

	void EndDirecting()
	{
		FarmController ctrl = ManagerBase<FarmManager>.Instance.FindController(ctrlId);
		if (ctrl != null)
		{
			ctrl.Spawn();
		}
		
		ResourceHelper.DestroyFarm(farmRefId, gameObject);
	}

	IEnumerator RiseFromUnderground()
	{
		Transform modelTransform = transform.Find("DRT");
		modelTransform.localPosition = new Vector3(modelTransform.localPosition.x, -0.05f, modelTransform.localPosition.z);

		while ( modelTransform.localPosition.y < 0f )
		{
			float height = modelTransform.localPosition.y + 0.02f * Time.deltaTime;

			// Clamped so the last frame lands exactly on 0 and ends the loop.
			if ( height > 0f )
			{
				height = 0f;
			}

			modelTransform.localPosition = new Vector3(modelTransform.localPosition.x, height, modelTransform.localPosition.z);

			yield return null;
		}

		EndDirecting();
		yield break;
	}
}
