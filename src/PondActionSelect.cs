/*
 * Handles taps on ponds: UpdateTarget makes the select action the default for pond targets. Run
 * turns the tap into a water hit point and chooses between a level lock notice, the fishing
 * contest widget or walking over to fish. MoveToPondFishing spawns a fishing spot marker and gets
 * the player next to it. DoPondFishing turns the player toward the marker before entering the pond
 * fishing UI state, and the failure paths destroy the marker.
 */
using UnityEngine;
using QuavaRix.Blueprint;
using Core;

public class PondActionSelect : TargetActionBase
{
	public PondActionSelect () : base (ActionButtonID.PondSelect)
	{
	}

	public override ITargetAction New ()
	{
		return new PondActionSelect();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		if (inputTarget.idType == IdentifierType.Pond)
		{
			SetActionRunAsDefault();
		}
		if (state != ActionState.Unavailable)
		{
			context = new UIContextActionButton(inputTarget);
		}
		return state;
	}

	/// <summary>
	/// 點擊水面時的粒子特效
	/// </summary>
	private void SpawnTouchFX(Vector3 spot)
	{		
		GameObject fxTouch = ResourceHelper.SpawnPrefab (E_BUNDLE_TYPE.FX, "FX_TargetFishingA02", GameManager.Scene.FXGroup.transform);
		fxTouch.transform.position = spot;
	}

	public override void Run ()
	{
		// 背景屏幕也是静态碰撞，需要排除。
		Ray ray1 = GameManager.Scene.CameraController.targetCamera.ScreenPointToRay (new Vector3(context.inputTarget.inputScreenPos.x, context.inputTarget.inputScreenPos.y, 0));
		RaycastHit hitInfo;
		// Only the water and ground-height layers within 40 units count, so a tap that hits
		// neither does nothing, not even the sound.
		if (!Physics.Raycast(ray1, out hitInfo, 40, LayerDef.maskForWater | LayerDef.maskForGroundHeight))
		{
			return;
		}
		ManagerBase<SoundManager>.Instance.PlayPosition(-1, "3D-Water-Select", 0.8f, false, hitInfo.point);

		int levPondFishing = BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.PondFishing);
		// Below the PondFishing permit level, the tap shows a level lock widget on the hit object
		// plus the touch effect, and stops there.
		if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level < levPondFishing)
		{
			string detail = StringUtil.GetUIString("FieldProp_Pond");
			LevelLockWidget levLock = ManagerBase<WidgetManager>.Instance.ShowWidget ("LevelLock Widget", hitInfo.transform) as LevelLockWidget;
			levLock.SetUseLevelLimit(levPondFishing, detail);
			SpawnTouchFX(hitInfo.point);
			return;
		}
		
		MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
		TownData townData = ManagerBase<DataManager>.Instance.GetTown();

		// The branches are checked in order, so each one below only sees the cases the earlier
		// ones did not take.
		bool inCutscene = ManagerBase<CutsceneManager>.Instance.IsPlaying;
		if (inCutscene)
		{
			ManagerBase<UIManager>.Instance.DeselectObject();
			if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.PondFishing)
			{
				SpawnTouchFX(hitInfo.point);
				GameObject spot = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_FishingSpot");
				spot.transform.position = hitInfo.point;
				ManagerBase<UIManager>.Instance.ChangeState(new UIStatePondFishing(spot, context.target.GetComponent<Pond>().pondFishSpawnPoint.position, true));
			}
		}
		// 參加選拔成功
		else if (townData.FishingContestJoinState == TownData.PondFishingContestJoinState.HasReward)
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<PondFishingWidget>("Pond Fishing Widget", GUIViewOption.Default, (PondFishingWidget obj) => 
			{
				obj.startTab = 0;
			});
		}
		// 釣魚比賽還沒開始，而且在自己的城鎮
		else if (ManagerBase<DataManager>.Instance.IsInMyTown() && !townData.IsPondFishingStarted())
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<PondFishingWidget>("Pond Fishing Widget", GUIViewOption.Default, (PondFishingWidget obj) => 
			{
				obj.startTab = 0;
			});
		}
		// 沒人在本城鎮參加比賽，也沒正在比賽
		else if (!ManagerBase<DataManager>.Instance.IsInMyTown() && !townData.IsPondFishingStarted())
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<PondFishingWidget>("Pond Fishing Widget", GUIViewOption.Default, (PondFishingWidget obj) => 
			{
				obj.startTab = 2;
			});
		}
		// 正在參加比賽，比賽中沒參加玩家去別人城鎮釣和選拔釣魚
		else if (!ManagerBase<DataManager>.Instance.IsInMyTown() && townData.IsPondFishingStarted() && !townData.IsJoinedPondFishing(myAvatarData.ID))
		{
			// Visiting another town during a contest the player has not joined: the widget opens
			// on tab 0 when the town's join state is NotJoined, and on tab 2 otherwise.
			ManagerBase<UIManager>.Instance.ChangeToGUIView<PondFishingWidget>("Pond Fishing Widget", GUIViewOption.Default, (PondFishingWidget obj) => 
			{
				obj.startTab = (townData.FishingContestJoinState == TownData.PondFishingContestJoinState.NotJoined) ? 0 : 2;
			});
		}
		// 只剩自己家城鎮釣魚沒在比賽
		else
		{
			// Given the earlier branches, this is reached only when the contest has started and
			// the player is either in their own town or has joined it elsewhere.
			ManagerBase<UIManager>.Instance.DeselectObject();
			SpawnTouchFX(hitInfo.point);

			MoveToPondFishing(hitInfo.point);
		}
	}

	private void MoveToPondFishing(Vector3 targetSpot)
	{
		GameObject fishingSpot = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, 0, "FX_FishingSpot");
		fishingSpot.transform.position = targetSpot;

		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		Vector3 closestPointOnCollider = context.target.GetComponentInChildren<Collider>().ClosestPointOnBounds(player.transform.position);
		// Within 1.5 units of the pond collider's bounds, the player fishes in place instead of
		// walking; the marker is still placed at the tapped point.
		if (Vector3.Distance(player.transform.position, closestPointOnCollider) < 1.5f)
		{
			ManagerBase<UIManager>.Instance.DeselectObject();
			if (ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted())
			{
				DoPondFishing(fishingSpot);
			}
			else
			{
				player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
				Object.Destroy(fishingSpot);
			}
			return;
		}
		
		// Both callbacks capture this flag, so the second one does not destroy the marker after
		// the first has already started fishing with it.
		bool startFishing = false;

		player.MoveTo(targetSpot, 1.0f, delegate {
			ManagerBase<UIManager>.Instance.DeselectObject();
			if (ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted())
			{
				startFishing = true;
				DoPondFishing(fishingSpot);
			}
			else
			{
				player.ChangeState(new CharacterStatePlayAnim("notallowed01", true));
				Object.Destroy(fishingSpot);
			}
		}, delegate {
			if (startFishing)
				return;
			ManagerBase<UIManager>.Instance.DeselectObject();
			Object.Destroy(fishingSpot);
		});
	}

	private void DoPondFishing(GameObject fishingSpot)
	{
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		// 鏡頭移到釣魚點和玩家的中間
		GameManager.Scene.CameraController.SetLookAtTarget(player.transform.position + (fishingSpot.transform.position - player.transform.position) * 0.75f);
		player.StopPathMove();
		player.TurnTo(fishingSpot.transform.position, delegate 
		{
			ManagerBase<UIManager>.Instance.ChangeState(new UIStatePondFishing(fishingSpot, context.target.GetComponent<Pond>().pondFishSpawnPoint.position));
		}, delegate 
		{
			ManagerBase<UIManager>.Instance.DeselectObject();
			Object.Destroy(fishingSpot);
		});
	}
}
