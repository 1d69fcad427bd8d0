/*
 * Collects fruit from trees in a batch. Each candidate must be in the HasFruit state and fit into
 * the avatar's seed storage together with what is already reserved in the asset basket. Adding a
 * target locks its tree and reserves its fruit quantity in the basket. TryAllTargets sends one
 * fruit-pick request for all targets, then unlocks them and clears the basket when the reply
 * arrives. On success, Update walks the player to each tree, plays the shake animation, moves the
 * gauge and applies that tree's state change. When storage runs out, selection locks and the
 * request is sent at once.
 */
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;

public class UIStateTreeHarvest : WorkStateBase
{
	protected bool playerIdle;

	protected UISlider gaugeSlider;

	protected short targetCount;

	protected short workedCount;

	private TreeFruitCollectAck po;

	private float currentZoomRate;

	public UIStateTreeHarvest(GameObject firstTarget)
		: base(UIState.TreeHarvest)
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

	protected override bool OnCheckTarget(GameObject target)
	{
		if (isSelectLock)
		{
			return false;
		}
		Identity component = target.GetComponent<Identity>();
		TreeController treeController = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
		if (firstTarget != null && treeController != null && treeController.GetGameObject() != firstTarget)
		{
			return false;
		}
		if (treeController != null)
		{
			return treeController.GetData().State == TreeData.TreeState.HasFruit;
		}
		return false;
	}

	/// <summary>
	/// Needs capacity &gt;= stored total + silo items reserved in the basket + this tree's
	/// quantity. Example: capacity 50, 40 stored, 6 reserved and quantity 5 needs 51, so the check
	/// fails. The batch is then sent with the trees already chosen.
	/// </summary>
	protected override bool OnCheckStorage(GameObject target, out global::QuavaRix.Blueprint.StuffType storageType)
	{
		storageType = global::QuavaRix.Blueprint.StuffType.Silo;
		Identity component = target.GetComponent<Identity>();
		TreeController treeController = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
		StorageStuffData seedStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;
		bool enoughStorage = seedStorage.Capacity >= seedStorage.TotalCount + GetAssetBasket().GetSiloItemCount() + treeController.GetData().TreeRef.Quantity;
		if (!enoughStorage)
		{
			TryAllTargets();
			// The lock is set after TryAllTargets on purpose. TryAllTargets returns early while
			// locked, so reversing the order would stop the request from being sent. The lock also
			// makes OnCheckTarget reject any further trees.
			isSelectLock = true;
		}
		return enoughStorage;
	}

	protected override void OnAddTarget(WorkStateBase.TargetSelection ts)
	{
		if (firstTarget != null && firstTarget == ts.gameObject)
		{
			firstTarget = null;
		}
		targetCount++;
		Identity component = ts.gameObject.GetComponent<Identity>();
		TreeController treeController = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
		// The tree stays locked until the fruit-pick reply arrives or Leave runs.
		treeController.Locked = true;
		short reservedSiloStorage = GetReservedSiloStorage(treeController);
		int fruitID = treeController.GetData().TreeRef.FruitID;
		AssetBasketData assetBasket = GetAssetBasket();
		// The reservation uses the tree's fruit quantity, so later OnCheckStorage calls count it
		// through GetSiloItemCount.
		assetBasket.AddSiloItem(fruitID, reservedSiloStorage);
		assetBasket.AddExp(fruitID, reservedSiloStorage, 0);
	}

	public short GetReservedSiloStorage(TreeController treeCtrl)
	{
		return treeCtrl.GetData().TreeRef.Quantity;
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

	/// <summary>
	/// Unlocks the trees still in the selection, which covers leaving before the reply arrives.
	/// This must run before base.Leave clears the list.
	/// </summary>
	public override void Leave()
	{
		foreach (WorkStateBase.TargetSelection multiTarget in multiTargets)
		{
			Identity component = multiTarget.gameObject.GetComponent<Identity>();
			TreeController treeController = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
			treeController.Locked = false;
		}
		if (currentZoomRate > 0f)
		{
			GameManager.Scene.CameraController.SetZoomRate(currentZoomRate);
		}
		base.Leave();
	}

	/// <summary>
	/// There is no isSelectLock check here. After a storage shortfall the lock stays set while the
	/// queue is still being processed.
	/// </summary>
	protected override void TryToNextTarget(WorkStateBase.TargetSelection ts)
	{
		playerIdle = false;
		PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
		GameManager.Scene.TownCamera.GetComponent<PlayerCamera>().ChangeState(new CameraStatePlayerWork(ts.gameObject.transform.position));
		playerCharacter.MoveTo(ts.gameObject.transform.position, GetApproachDistance(), delegate
		{
			Identity component = ts.gameObject.GetComponent<Identity>();
			TreeController treeCtrl = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
			playerCharacter.ChangeState(new CharacterStateShakeTree(treeCtrl, delegate
			{
				playerIdle = true;
				RemoveFromMultiTargetSelection(ts);
				workedCount++;
				UpdateGauge();
				ApplyData(treeCtrl);
			}), false);
		}, delegate
		{
			RemoveFromMultiTargetSelection(ts);
			playerIdle = true;
		});
	}

	private void ApplyData(TreeController treeCtrl)
	{
		if (po != null && po.TreeChangeList != null)
		{
			// Matches state-change entries, not remove entries, by tree number.
			TreeChangeBase treeChangeBase = po.TreeChangeList.Find((TreeChangeBase obj) => obj.TreeChangeState != null && obj.TreeChangeState.TreeNo == (int)treeCtrl.ID.id);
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
			gaugeSlider.value = (float)workedCount / (float)targetCount;
		}
	}

	/// <summary>
	/// Sends nothing while locked. An empty selection returns to the basic state. Otherwise one
	/// request carries every selected tree number.
	/// </summary>
	public override void TryAllTargets()
	{
		if (isSelectLock)
		{
			return;
		}
		if (multiTargets.Count == 0)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			return;
		}
		List<int> list = new List<int>();
		foreach (WorkStateBase.TargetSelection multiTarget in multiTargets)
		{
			Identity component = multiTarget.gameObject.GetComponent<Identity>();
			TreeController treeController = ManagerBase<TreeManager>.Instance.FindController(component.instanceID);
			list.Add((int)treeController.ID.id);
		}
		NetworkHelper.SendTreePickFruit(list, delegate(TreeFruitCollectAck a)
		{
			// Every selected tree is unlocked and the basket cleared whatever the result, so no
			// reservation outlives the request.
			foreach (WorkStateBase.TargetSelection multiTarget2 in multiTargets)
			{
				Identity component2 = multiTarget2.gameObject.GetComponent<Identity>();
				TreeController treeController2 = ManagerBase<TreeManager>.Instance.FindController(component2.instanceID);
				treeController2.Locked = false;
			}
			if (a.Result == 0)
			{
				playerIdle = true;
				// The reply is stored only on success. On failure the state is left.
				po = a;
			}
			else
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			}
			GetAssetBasket().Clear();
		});
	}
}
