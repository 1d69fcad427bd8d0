/*
 * Runs a gather job over shellfish targets, one at a time. OnCheckTarget filters candidates, and
 * OnAddTarget locks and counts each chosen one. Whenever playerIdle is set, Update takes the next
 * selection and passes it to TryToNextTarget, which walks the player there and sends a collect
 * request. The reply clears or keeps the lock, bumps workedCount and the gauge, and sets
 * playerIdle again so Update moves on. When no selection is left, the state returns to basic.
 * Leave unequips the tool, unlocks the remaining targets and restores the saved zoom.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;

using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class UIStateShellfishPick : WorkStateBase
{
	protected const StuffType storageType = StuffType.Barn;
	protected bool playerIdle = false;
	protected UISlider gaugeSlider;
	/// <summary>
	/// targetCount grows in OnAddTarget and workedCount per finished attempt; UpdateGauge shows
	/// their ratio.
	/// </summary>
	protected short targetCount;
	protected short workedCount;
	/// <summary>
	/// The camera zoom saved on Enter, so Leave can put it back.
	/// </summary>
	private float currentZoomRate;

	public UIStateShellfishPick(GameObject firstTarget) : base(UIState.WildGather)
	{
		this.firstTarget = firstTarget;
	}

	protected float GetApproachDistance()
	{
		return 1.0f;
	}

	public override void Enter()
	{
		base.Enter();

		AvatarLocatorWidget avatarWidget = GOHelper.GetComponent<CharacterWidgetHolder>(PlayerHelper.GetPlayer()).Show("Avatar Locator Widget") as AvatarLocatorWidget;
		gaugeSlider = avatarWidget.workingSlider;
		gaugeSlider.Set(0, true);

		this.currentZoomRate = GameManager.Scene.CameraController.currentZoomRate;
	}

	protected override bool OnCheckStuff(GameObject target)
	{
		return true;
	}

	protected override bool OnCheckStorage(GameObject target, out StuffType storageType)
	{
		storageType = StuffType.Barn;
		return true;
	}

	protected override void OnAddTarget(TargetSelection ts)
	{
		// Once the first target is itself added, firstTarget is cleared, so OnCheckTarget stops
		// restricting later picks to it.
		if (firstTarget != null && firstTarget == ts.gameObject)
			firstTarget = null;

		// 대상을 추가 시킴
		targetCount++;
		
		// Reserves barn space for this target in the asset basket; the basket is cleared after
		// each collect reply.
		short reservedBarnStorage = GetReservedBarnStorage();
		GetAssetBasket().AddBarnItem(0, reservedBarnStorage);

		Identity identity = ts.gameObject.GetComponent<Identity>();
		ShellfishController controller = ManagerBase<ShellfishManager>.Instance.FindController(identity.instanceID);
		// The lock makes OnCheckTarget reject this shellfish until a failed reply or Leave clears
		// it.
		controller.Locked = true;
	}

	public virtual short GetReservedItemCount(int stuffRefID)
	{
		return -1;
	}

	/// <summary>
	/// Each target reserves one barn slot here; subclasses may override it.
	/// </summary>
	public virtual short GetReservedBarnStorage()
	{
		return 1;
	}

	public override void Update()
	{
		// 대상을 모두 파헤쳤으면 종료
		if (playerIdle == true)
		{
			// While idle, each frame either starts the next queued target or, when none is left,
			// leaves to the basic state.
			TargetSelection ts = PickOutFromMultiTargetSelection();
			if (ts != null)
				TryToNextTarget(ts);
			else
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	protected void TryToEquipTool(int equipmentRefID)
	{
		Equipment equipmentRef = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];

		CharacterBase.EquipmentResource resource = PlayerHelper.GetPlayer().GetEquippedTool();
		if (resource == null || resource.equipmentRef.ID != equipmentRef.ID)
			CharacterHelper.EquipTool(PlayerHelper.GetPlayer(), equipmentRef);
	}

	protected void UpdateGauge()
	{
		// With targetCount 4 and workedCount 1, the slider reads 0.25.
		if (gaugeSlider != null)
			gaugeSlider.value = ((float)workedCount / (float)targetCount);
	}

	public override void Leave()
	{
		CharacterHelper.UnequipTool(PlayerHelper.GetPlayer());

		// 선택됐던 모든 대상의 lock을 푸다.
		foreach (TargetSelection ts in multiTargets)
		{
			Identity identity = ts.gameObject.GetComponent<Identity>();
			ShellfishController controller = ManagerBase<ShellfishManager>.Instance.FindController(identity.instanceID);
			controller.Locked = false;
		}

		// A saved rate of zero or less is not restored.
		if (this.currentZoomRate > 0.0f)
			GameManager.Scene.CameraController.SetZoomRate(this.currentZoomRate);

		base.Leave();
	}

	protected override void TryToNextTarget(TargetSelection ts)
	{
		// 플레이어가 작업을 하지 않음
		playerIdle = false;

		// 작업 대상이 없으면 종료
		if (ts == null || ts.gameObject == null)
		{
			// A missing target still counts as worked so the gauge stays in step, and playerIdle
			// lets Update pick the next one.
			workedCount++;
			playerIdle = true;
			return;
		}

		// The hoe is held before the dig: the pick state equips it only if missing, and an equip there
		// would leave that state at once. Leave takes it off again.
		TryToEquipTool(21001);

		// 작업 대상을 향해 다가감(그냥 일을 할 수 있는 거리가 됨)
		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStatePlayerWork(ts.gameObject.transform.position));

		Identity identity = ts.gameObject.GetComponent<Identity>();
		ShellfishController controller = ManagerBase<ShellfishManager>.Instance.FindController(identity.instanceID);
		List<int> targets = new List<int>();
		// Only one shellfish ID is sent per request.
		targets.Add((int)controller.GetData().InstanceID.id);

		// 작업 요청을 보냄
		PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
		Vector3 targetPosition = ts.gameObject.transform.position;

		// The move is issued just before the request; the reply handler does not check where the
		// player is.
		playerCharacter.MoveTo(targetPosition, GetApproachDistance());

		NetworkHelper.SendShellfishCollect(targets, (ShellfishCollectAck ack) =>
		{
			if (ack.Result == ShellfishResult.Success)
			{
				// Asset changes are captured now but granted in the field only after the shellfish
				// change job finishes.
				AssetArgs assetArgs = AssetArgs.New().Set(ack.LevelChangeList).Set(ack.SiloChangeList).Set(ack.BarnChangeList);
				
				JobHelper.Run(Jobs.ApplyShellfishChangeWithAction(
					ack.ShellfishChangeList,
					() =>
					{
						// playerIdle is set inside the completion callback, so Update waits until
						// the shellfish change has been applied.
						playerIdle = true;
						RemoveFromMultiTargetSelection(ts);

						workedCount++;
						UpdateGauge();

						JobHelper.Run(Jobs.AcquireAssetsInField
						(
							targetPosition, 2.0f, assetArgs, true
						));
                    }
                ));
			}
			else
			{
				// On failure the lock is released at once, so the shellfish can be selected again.
				CharacterHelper.ExpressEmotion(playerCharacter, "Frustrate");
				controller.Locked = false;
				RemoveFromMultiTargetSelection(ts);
				workedCount++;
				UpdateGauge();
				playerIdle = true;
			}
			
			// Runs for both outcomes and drops the barn reservation made in OnAddTarget.
			GetAssetBasket().Clear();
		});
	}
	
	public override void TryAllTargets()
	{
		if (isSelectLock == true)
		{
			// 일이 종료되지 않았는데 다른 타겟을 캐려고 하면 아무 일도 안 벌어진다
			return;
		}
		
		if (multiTargets.Count == 0)
		{
			// 타겟이 없으면 그대로 종료
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			return;
		}

		// 일이 끝나지 않았으면 플레이어는 멍하니 있는다
		playerIdle = true;
	}

	protected override bool OnCheckTarget(GameObject target)
	{
		// 이전 목표물 캐기가 아직 끝나지 않았으면 거부
		if (isSelectLock == true)
			return false;

		// 처음 정해진 대상에서 벗어나는 경우 거부
		Identity identity = target.GetComponent<Identity>();
		ShellfishController controller = ManagerBase<ShellfishManager>.Instance.FindController(identity.instanceID);
		// A different target is refused only while firstTarget is still set. After the first is
		// added, any unlocked shellfish in the Normal state passes.
		if (firstTarget != null && controller != null && controller.GetGameObject() != firstTarget)
			return false;

		// 대상이 없을 때
		if (controller == null)
			return false;
		
		// 이미 누군가 진행하고 있거나 사라지는 과정일 경우 거부
		if (controller.Locked == true || controller.GetData().State != ShellfishData.ShellfishState.Normal)
			return false;
		
		return true;
	}
}
