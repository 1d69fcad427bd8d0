/*
 * Shows the watering-bucket refill timer. A coroutine updates it once per real-time second while
 * the player is outside their own town. When the bucket count is at or above its maximum, it shows
 * a full-count text on a different sprite. It has no skip cost or buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class HudtipWatering : PopupBaseTooltip
{
	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.Find("Child"));
	}

	protected override void OnBeginExpand()
	{
		ManagerBase<WidgetManager>.Instance.ShowBackscreen(NGUITools.FindInParents<UIPanel>(gameObject), GOAction.New(this.gameObject).OnLive(() => { Hide(); }), false, true);
	}

	protected override void OnBeginShrink()
	{
		ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}

	protected override void OnUpdateView()
	{
		StartCoroutine(this.UpdateWater());
	}

	IEnumerator UpdateWater()
	{
		var avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// The loop ends once the player is in their own town, and the label keeps its last text.
		while (!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			bool maxCount = avatarData.WaterBucket.FarmWaterBucketCount >= BlueprintStorage.Const.MaxWaterCount;
			Transform timeT = viewTransform.Find("Frame/Inner1/Button");

			string time;
			if (maxCount)
			{
				time = StringUtil.GetUIString("HudWater_MaxCount");
				timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5Off";
			}
			else
			{
				// Time left is last update plus WaterCoolTime minus server time, e.g. 12:00 + 20
				// min - 12:05 gives 15 minutes.
				TimeSpan timeSpan = avatarData.WaterBucket.FarmWaterBucketLastUpdateAt + BlueprintStorage.Const.WaterCoolTime - ManagerBase<NetworkManager>.Instance.Now;
				time = StringUtil.GetShortTimeSpanString(timeSpan);
				timeT.GetComponent<UISprite>().spriteName = "Main_ContentBg_InBallo5";
			}

			timeT.Find("Label").GetComponent<UILabel>().text = time;
			
			yield return new WaitForSecondsRealtime(1f);
		}
	}
}
