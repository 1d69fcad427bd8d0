/*
 * Lets the player clear dead trees in a batch. Targets are gathered through the base selection
 * list, which accepts only dead trees, and only the first tapped tree while firstTarget is
 * pending. StartTagetAction sends every chosen tree in one removal request. On success, the
 * playerIdle flag drives Update to walk the player to each queued tree in turn, play the axe
 * animation, advance the gauge and apply that tree's change from the stored reply. The state
 * returns to the basic UI when the queue empties or the server rejects the request.
 */
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;

public class UIStateTreeCut : WorkStateBase
{
	/// <summary>
	/// When true, Update dispatches the head of the queue. It is cleared while the player walks or
	/// chops and set again in the completion callbacks.
	/// </summary>
	protected bool playerIdle;

	protected UISlider gaugeSlider;

	protected short targetCount;

	protected short workedCount;

	/// <summary>
	/// The server reply is kept so ApplyData can find each tree's change once its animation ends.
	/// </summary>
	private TreeRemoveAck po;

	/// <summary>
	/// Zoom captured on Enter. Leave restores it only if it is positive.
	/// </summary>
	private float currentZoomRate;

	public UIStateTreeCut(GameObject firstTarget)
		: base(UIState.TreeCut)
	{
		this.firstTarget = firstTarget;
		playerIdle = false;
	}

	protected float GetApproachDistance()
	{
		return 1.5f;
	}

	public override void Enter()
	{
		base.Enter();
		AvatarLocatorWidget avatarLocatorWidget = GOHelper.GetComponent<CharacterWidgetHolder>(PlayerHelper.GetPlayer()).Show("Avatar Locator Widget") as AvatarLocatorWidget;
		gaugeSlider = avatarLocatorWidget.workingSlider;
		gaugeSlider.Set(0f, true);
		currentZoomRate = GameManager.Scene.CameraController.currentZoomRate;
	}

	public override void Leave()
	{
		CharacterHelper.UnequipTool(PlayerHelper.GetPlayer(), false);
		if (currentZoomRate > 0f)
		{
			GameManager.Scene.CameraController.SetZoomRate(currentZoomRate);
		}
		base.Leave();
	}

	/// <summary>
	/// An empty selection goes straight back to the basic state. Otherwise the selection lock is
	/// released, and tree numbers and blueprint refs are collected into parallel lists, one entry
	/// per target in selection order.
	/// </summary>
	public void StartTagetAction()
	{
		if (multiTargets.Count == 0)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			return;
		}
		isSelectLock = false;
		List<int> treeNoList = new List<int>();
		List<int> treeRefList = new List<int>();
		foreach (WorkStateBase.TargetSelection multiTarget in multiTargets)
		{
			Identity component = multiTarget.gameObject.GetComponent<Identity>();
			TreeController treeController = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
			treeNoList.Add((int)treeController.ID.id);
			treeRefList.Add(treeController.GetData().TreeRef.ID);
		}
		NetworkHelper.SendTreeRemove(treeNoList, treeRefList, delegate(TreeRemoveAck a)
		{
			po = a;
			// A result of 0 means success: playerIdle lets Update start walking. Any other result
			// abandons the state.
			if (a.Result == 0)
			{
				playerIdle = true;
			}
			else
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			}
		});
	}

	protected override bool OnCheckTarget(GameObject target)
	{
		if (isSelectLock)
		{
			return false;
		}
		Identity component = target.GetComponent<Identity>();
		TreeController treeController = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
		// While firstTarget is set, only that tree's object is accepted. OnAddTarget clears
		// firstTarget once it is added, and after that any dead tree qualifies. Objects with no
		// tree controller are rejected.
		if (firstTarget != null && treeController != null && treeController.GetGameObject() != firstTarget)
		{
			return false;
		}
		if (treeController != null)
		{
			return treeController.GetData().State == TreeData.TreeState.Dead;
		}
		return false;
	}

	protected override void OnAddTarget(WorkStateBase.TargetSelection ts)
	{
		if (firstTarget != null && firstTarget == ts.gameObject)
		{
			firstTarget = null;
		}
		targetCount++;
	}

	public override void Update()
	{
		if (playerIdle)
		{
			// This always takes the head of the list. The target is removed only in the move or
			// chop callbacks, so playerIdle must stay false until then, or the same tree would be
			// dispatched again each frame.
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

	protected override void TryToNextTarget(WorkStateBase.TargetSelection ts)
	{
		if (!isSelectLock)
		{
			playerIdle = false;
			PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
			TryToEquipTool(21002);
			GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStatePlayerWork(ts.gameObject.transform.position));
			// The first callback starts the chop once the player arrives. The second drops the
			// target without chopping or counting it and resumes the queue, so the gauge may then
			// stop short of full.
			playerCharacter.MoveTo(ts.gameObject.transform.position, GetApproachDistance(), delegate
			{
				Identity component = ts.gameObject.GetComponent<Identity>();
				TreeController treeCtrl = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
				playerCharacter.ChangeState(new CharacterStateAxCut(treeCtrl, delegate
				{
					RemoveFromMultiTargetSelection(ts);
					workedCount++;
					UpdateGauge();
					ApplyData(treeCtrl);
					playerIdle = true;
				}), false);
			}, delegate
			{
				RemoveFromMultiTargetSelection(ts);
				playerIdle = true;
			});
		}
	}

	private void ApplyData(TreeController treeCtrl)
	{
		if (po != null && po.TreeChangeList != null)
		{
			// Matches remove entries by tree number. If the reply has no entry for this tree,
			// nothing is applied.
			TreeChangeBase treeChangeBase = po.TreeChangeList.Find((TreeChangeBase obj) => obj.TreeChangeRemove != null && obj.TreeChangeRemove.TreeNo == (int)treeCtrl.ID.id);
			if (treeChangeBase != null)
			{
				JobHelper.Run(Jobs.ApplyTreeChange(treeChangeBase));
			}
		}
	}

	protected void UpdateGauge()
	{
		if (gaugeSlider != null)
		{
			// Example: 2 of 5 trees done sets the slider to 0.4.
			gaugeSlider.value = (float)workedCount / (float)targetCount;
		}
	}

	protected void TryToEquipTool(int equipmentRefID)
	{
		global::QuavaRix.Blueprint.Equipment equipment = BlueprintStorage.Instance.Tables.Equipment[equipmentRefID];
		CharacterBase.EquipmentResource equippedTool = PlayerHelper.GetPlayer().GetEquippedTool();
		// Equips the tool only if it differs from the one currently held, which avoids
		// re-equipping the same tool.
		if (equippedTool == null || equippedTool.equipmentRef.ID != equipment.ID)
		{
			CharacterHelper.EquipTool(PlayerHelper.GetPlayer(), equipment, false);
		}
	}
}
