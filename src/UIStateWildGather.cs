/*
 * Gathers from wild sites in a batch. Targets pass the stuff and storage checks unconditionally,
 * with the barn named as storage. Each added target locks its site and reserves barn space in the
 * asset basket. While playerIdle is set, Update hands the head of the queue to TryToNextTarget, or
 * returns to the basic state once the queue is empty. Leave unequips the tool, unlocks remaining
 * sites and restores zoom.
 */
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class UIStateWildGather : WorkStateBase
{
	protected const StuffType storageType = StuffType.Barn;

	protected bool playerIdle;

	protected UISlider gaugeSlider;

	protected short targetCount;

	protected short workedCount;

	private float currentZoomRate;

	public UIStateWildGather(GameObject firstTarget)
		: base(UIState.WildGather)
	{
		this.firstTarget = firstTarget;
	}

	protected float GetApproachDistance()
	{
		return 1f;
	}

	public override void Enter()
	{
		base.Enter();
		AvatarLocatorWidget avatarLocatorWidget = GOHelper.GetComponent<CharacterWidgetHolder>(PlayerHelper.GetPlayer()).Show("Avatar Locator Widget") as AvatarLocatorWidget;
		gaugeSlider = avatarLocatorWidget.workingSlider;
		gaugeSlider.Set(0f, true);
		currentZoomRate = GameManager.Scene.CameraController.currentZoomRate;
	}

	protected override bool OnCheckStuff(GameObject target)
	{
		return true;
	}

	/// <summary>
	/// Always reports enough room, so MultiTargetEnoughStorage never shows a storage-full warning
	/// for this state.
	/// </summary>
	protected override bool OnCheckStorage(GameObject target, out StuffType storageType)
	{
		storageType = StuffType.Barn;
		return true;
	}

	/// <summary>
	/// firstTarget is cleared once that object is added. Each target then reserves
	/// GetReservedBarnStorage() barn slots, one by default, and its site is locked until Leave.
	/// </summary>
	protected override void OnAddTarget(WorkStateBase.TargetSelection ts)
	{
		if (firstTarget != null && firstTarget == ts.gameObject)
		{
			firstTarget = null;
		}
		targetCount++;
		short reservedBarnStorage = GetReservedBarnStorage();
		GetAssetBasket().AddBarnItem(0, reservedBarnStorage);
		Identity component = ts.gameObject.GetComponent<Identity>();
		SiteController siteController = ManagerBase<SiteManager>.Instance.FindController(component.instanceID);
		siteController.Locked = true;
	}

	public virtual short GetReservedItemCount(int stuffRefID)
	{
		return -1;
	}

	/// <summary>
	/// Virtual, so a derived state can reserve a different amount per site.
	/// </summary>
	public virtual short GetReservedBarnStorage()
	{
		return 1;
	}

	public override void Update()
	{
		if (playerIdle)
		{
			WorkStateBase.TargetSelection targetSelection = PickOutFromMultiTargetSelection();
			if (targetSelection != null)
			{
				TryToNextTarget(targetSelection);
			}
			else
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			}
		}
	}

	public override void Leave()
	{
		CharacterHelper.UnequipTool(PlayerHelper.GetPlayer(), false);
		// Sites are unlocked before base.Leave clears the selection; otherwise the list would be
		// empty here.
		foreach (WorkStateBase.TargetSelection multiTarget in multiTargets)
		{
			Identity component = multiTarget.gameObject.GetComponent<Identity>();
			SiteController siteController = ManagerBase<SiteManager>.Instance.FindController(component.instanceID);
			siteController.Locked = false;
		}
		if (currentZoomRate > 0f)
		{
			GameManager.Scene.CameraController.SetZoomRate(currentZoomRate);
		}
		base.Leave();
	}

	protected void TryToEquipTool(int equipmentRefID)
	{
		global::QuavaRix.Blueprint.Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
		CharacterBase.EquipmentResource equippedTool = PlayerHelper.GetPlayer().GetEquippedTool();
		if (equippedTool == null || equippedTool.equipmentRef.ID != equipment.ID)
		{
			CharacterHelper.EquipTool(PlayerHelper.GetPlayer(), equipment, false);
		}
	}

	protected void UpdateGauge()
	{
		if (gaugeSlider != null)
		{
			// Example: 3 of 4 sites done sets the slider to 0.75.
			gaugeSlider.value = (float)workedCount / (float)targetCount;
		}
	}
}
