/*
 * Shows a title, a remaining-time text and an optional crystal button for the targeted object.
 * UpdateView clears the previous target and sets the title from the localized name of the matching
 * data. It also decides whether the view is active and records whether a tree or livestock needs
 * live updates. Update refreshes the countdown and crystal cost every frame for those two kinds
 * only. OnClickCrystal sends a finish-now request for the tree or the chosen animal, with
 * callbacks that reselect the target or open the diamond shop.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Collections.Generic;

public class TargetActionInfoView : MonoBehaviour
{
	public UILabel title;
	public UILabel remainedTime;
	public UILabel crystalCount;
	public Transform crystalView;

	/// <summary>
	/// UpdateView clears both, so at most one of them is set; a Livestock type can still have a
	/// null controller.
	/// </summary>
	private TreeController treeCtrl = null;
	private LivestockController livestockCtrl = null;

	private enum TargetInfoType
	{
		None,
		Tree,
		Livestock
	}
	private TargetInfoType currentInfoType = TargetInfoType.None;
	private Transform targetTr;

	public void UpdateView(Identity identity, Transform targetTr)
	{
		this.targetTr = targetTr;
		InstanceID instanceID = identity.instanceID;

		// Clears the previous target first, so a kind that sets only the title leaves no stale
		// time text or crystal view.
		this.treeCtrl = null;
		this.livestockCtrl = null;
		this.title.text = string.Empty;
		this.remainedTime.text = string.Empty;
		this.crystalView.gameObject.SetActive(false);
		this.currentInfoType = TargetInfoType.None;

		// NPCs get a title but the view is hidden; kinds not listed below are hidden as well.
		if (instanceID.idType == IdentifierType.Npc)
		{
			NPC npc = ManagerBase<NPCManager>.Instance.GetNPC(instanceID);
			this.title.text = npc.GetNpcData().npcRef.L10N().ExtName;
			this.gameObject.SetActive(false);
		}
		else if (instanceID.idType == IdentifierType.Shellfish)
		{
			ShellfishData shellfishData = ManagerBase<DataManager>.Instance.Shellfishes[instanceID.id];
			this.title.text = shellfishData.ShellfishRef.L10N().ExtName;
			this.gameObject.SetActive(true);
		}
		else if (instanceID.idType == IdentifierType.Tree)
		{
			this.currentInfoType = TargetInfoType.Tree;
			this.treeCtrl = ManagerBase<TreeManager>.Instance.FindController (instanceID);
			this.title.text = this.treeCtrl.GetData ().TreeRef.L10N().ExtName;
			this.gameObject.SetActive (true);
		}
		else if (instanceID.idType == IdentifierType.Ranch)
		{
			this.UpdateLivestockInfoView (instanceID);
		}
		else if (instanceID.idType == IdentifierType.Farm)
		{
			var farmController = ManagerBase<FarmManager>.Instance.FindController(instanceID);
			FarmData farmData = farmController.GetData();
			// A planted farm is titled by its crop, an empty farm by the farm itself.
			if (farmController.GetData().HasCrop())
			{
				title.text = farmController.GetData().CropRef.L10N().ExtName;
			}
			else
			{
				title.text = farmData.FarmRef.L10N().ExtName;
			}
			this.gameObject.SetActive(true);
		}
		else if (instanceID.idType == IdentifierType.House)
		{
			// In the player's own town the house gets the own-house label; elsewhere the
			// resident's nickname is inserted into the string.
			if (ManagerBase<DataManager>.Instance.IsInMyTown())
			{
				title.text = StringUtil.GetUIString("FieldProp_MyHouse");
			}
			else
			{
				string name = ManagerBase<DataManager>.Instance.GetResident().Nickname;
				title.text = StringUtil.GetUIString("FieldProp_ResidentHouse", name);
			}

			this.gameObject.SetActive(true);
		}
		else if (instanceID.idType == IdentifierType.SlotBuilding)
		{
			// For every building kind, a refID of 0 skips the table lookup and leaves the title
			// empty and the active state unchanged.
			if (identity.refID != 0)
			{
				var building = BlueprintStorage.Instance.Tables.SlotBuilding[identity.refID];
				this.title.text = building.L10N().ExtName;
				this.gameObject.SetActive(true);
			}
		}
		else if (instanceID.idType == IdentifierType.Aquarium)
		{
			if (identity.refID != 0)
			{
				var aquarium = BlueprintStorage.Instance.Tables.Aquarium[identity.refID];
				this.title.text = aquarium.L10N().ExtName;
				this.gameObject.SetActive(true);
			}
		}
		else if (instanceID.idType == IdentifierType.Laboratory)
		{
			if (identity.refID != 0)
			{
				var laboratory = BlueprintStorage.Instance.Tables.Laboratory[identity.refID];
				this.title.text = laboratory.L10N().ExtName;
				this.gameObject.SetActive(true);
			}
		}
		else if (instanceID.idType == IdentifierType.Shop)
		{
			if (identity.refID != 0)
			{
				var shop = BlueprintStorage.Instance.Tables.Shop[identity.refID];
				this.title.text = shop.L10N().ExtName;
				this.gameObject.SetActive(true);
			}
		}
		else if (instanceID.idType == IdentifierType.BeautyShop)
		{
			if (identity.refID != 0)
			{
				var beautyShop = BlueprintStorage.Instance.Tables.BeautyShop[identity.refID];
				this.title.text = beautyShop.L10N().ExtName;
				this.gameObject.SetActive(true);
			}
		}
		else if (instanceID.idType == IdentifierType.WareHouse)
		{
			if (identity.refID != 0)
			{
				var wareHouse = BlueprintStorage.Instance.Tables.WareHouse[identity.refID];
				this.title.text = wareHouse.L10N().ExtName;
				this.gameObject.SetActive(true);
			}
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Picks the animal whose product is ready soonest among those that are fed, hold no product
	/// and are not locked. With animals ready in 5 and 2 minutes plus a hungry one, the 2-minute
	/// animal is picked.
	/// </summary>
	private void UpdateLivestockInfoView(InstanceID instanceID)
	{
		this.currentInfoType = TargetInfoType.Livestock;
		RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController (instanceID);
		RanchData ranchData = ranchCtrl.GetData ();
		List<short> livestocks = ranchData.Livestocks;

		LivestockController targetCtrl = null;
		// MaxValue means the first eligible animal always wins the comparison, and the strict >
		// keeps the earlier-listed animal on a tie.
		System.DateTime produceDT = System.DateTime.MaxValue;
		for (int i = 0; i < livestocks.Count; i++)
		{
			short animalNo = livestocks [i];
			LivestockController livestockCtrl = ManagerBase<LivestockManager>.Instance.FindController ((int)ranchData.RanchID, animalNo);

			if (!livestockCtrl.GetData().IsHungry() && !livestockCtrl.GetData().HasProduct() && !livestockCtrl.Locked && produceDT > livestockCtrl.GetData().ProduceAt)
			{
				targetCtrl = livestockCtrl;
				produceDT = livestockCtrl.GetData ().ProduceAt;
			}
		}

		// With no eligible animal, the ranch name and its fill count (for example "3 / 8") are
		// shown. livestockCtrl stays null, so the per-frame update returns at once.
		if (targetCtrl != null)
		{
			this.livestockCtrl = targetCtrl;
			this.gameObject.SetActive (true);
			this.crystalView.gameObject.SetActive(true);
		}
		else
		{
			this.title.text = ranchData.RanchRef.L10N().ExtName;
			this.remainedTime.text = string.Format ("{0} / {1}", ranchData.Livestocks.Count, ranchData.RanchRef.MaxLivestockQty);
			this.gameObject.SetActive (true);
			this.crystalView.gameObject.SetActive(false);
		}
	}

	private void UpdateTreeInfoViewForEverySec()
	{
		// A missing or locked tree hides the crystal view on every frame.
		if (this.treeCtrl == null || this.treeCtrl.Locked)
		{
			this.crystalView.gameObject.SetActive(false);
			return;
		}

		TreeData treeData = this.treeCtrl.GetData ();
		switch (treeData.State) {
		case TreeData.TreeState.Growing:
			// The countdown uses the network clock, and the crystal cost is recomputed from
			// FruitAt each frame.
			System.TimeSpan diff = treeData.FruitAt - ManagerBase<NetworkManager>.Instance.Now;
			this.remainedTime.text = StringUtil.GetFullTimeSpanString (diff);
			this.crystalCount.gameObject.SetActive (true);
			this.crystalCount.transform.parent.Find ("Free").gameObject.SetActive (false);
			this.crystalCount.text = DataHelper.CalcCrystalOnSkipProductionTime (treeData.FruitAt).ToString ();
			this.crystalView.gameObject.SetActive (true);
			break;
		case TreeData.TreeState.HasFruit:
			// A fruiting tree shows remaining harvests over its life, for example "2/5".
			this.remainedTime.text = treeData.RemainCount + "/" + treeData.TreeRef.Life.ToString ();
			this.crystalView.gameObject.SetActive (false);
			break;
		default:
			this.remainedTime.text = string.Empty;
			this.crystalView.gameObject.SetActive (false);
			break;
		}
	}

	private void UpdateLivestockInfoViewForEverySec()
	{
		if (this.livestockCtrl == null)
		{
			return;
		}

		System.DateTime now = ManagerBase<NetworkManager>.Instance.Now;
		// Once the product time has passed or the animal is locked, the controller is dropped and
		// the view hides; later frames then return at the null check.
		if (!this.livestockCtrl.Locked && this.livestockCtrl.GetData ().ProduceAt > now)
		{
			this.crystalView.gameObject.SetActive (true);

			this.title.text = this.livestockCtrl.GetData ().LivestockRef.L10N().ExtName;
			this.remainedTime.text = StringUtil.GetFullTimeSpanString (this.livestockCtrl.GetData ().ProduceAt - now);

			// Players at or below the constant's level see the free marker instead of a crystal
			// price.
			if (ManagerBase<DataManager>.Instance.GetMyAvatar ().Level <= BlueprintStorage.Instance.GetConstantInt (ConstantType.FreePlayLivestockProductFinishNowLevel))
			{
				this.crystalCount.gameObject.SetActive (false);
				this.crystalCount.transform.parent.Find ("Free").gameObject.SetActive (true);
			}
			else
			{
				this.crystalCount.gameObject.SetActive (true);
				this.crystalCount.transform.parent.Find ("Free").gameObject.SetActive (false);
				this.crystalCount.text = DataHelper.CalcCrystalOnSkipProductionTime (this.livestockCtrl.GetData ().ProduceAt).ToString ();
			}
		}
		else
		{
			this.livestockCtrl = null;
			this.livestockCtrl = null;
			this.gameObject.SetActive (false);
		}
	}

	private void Update()
	{
		switch (this.currentInfoType)
		{
		case TargetInfoType.Tree:
			this.UpdateTreeInfoViewForEverySec();
			break;

		case TargetInfoType.Livestock:
			this.UpdateLivestockInfoViewForEverySec();
			break;

		default:
			break;
		}
	}

	private void ShowDiamondShop()
	{
		// The ack handler does nothing; cancelling returns the UI to its basic state and clears
		// the selection.
		var _w = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
		_w.ackHandler = () => {
		};

		_w.cancelHandler = () => {
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			ManagerBase<UIManager>.Instance.DeselectObject();
		};
	}


	public void OnClickCrystal()
	{
		switch (this.currentInfoType)
		{
		case TargetInfoType.Livestock:
			// Sends the request only for an unlocked animal with no product waiting, with the cost
			// computed from ProduceAt at click time.
			if (this.livestockCtrl != null && !this.livestockCtrl.GetData().HasProduct() && !this.livestockCtrl.Locked)
			{
				NetworkHelper.SendLivestockProductFinishNow (this.livestockCtrl.GetData().AnimalNo, this.livestockCtrl.GetData().RanchNo, DataHelper.CalcCrystalOnSkipProductionTime (this.livestockCtrl.GetData().ProduceAt), this.livestockCtrl
					, GOAction.New(this.gameObject).OnLive(() => 
						{
							// Reselects the target unless tutorial mode is on or targetTr is null.
							if (!ManagerBase<UIManager>.Instance.IsTutorialMode() && this.targetTr != null)
							{
								ManagerBase<UIManager>.Instance.SelectTarget (this.targetTr.gameObject);
							}
						})
					, GOAction.New(this.gameObject).OnLive(() => { this.ShowDiamondShop(); })
				);
			}
			// Deselects whether or not a request was sent.
			ManagerBase<UIManager>.Instance.DeselectObject();
			break;

		case TargetInfoType.Tree:
			// Trees already bearing fruit, locked trees and a null controller get no request.
			if(treeCtrl != null
				&& treeCtrl.GetData().State != TreeData.TreeState.HasFruit 
				&& !treeCtrl.Locked) 
			{
				NetworkHelper.SendTreeFruitBearNow (
					treeCtrl.GetData().ID, 
					DataHelper.CalcCrystalOnSkipProductionTime(this.treeCtrl.GetData().FruitAt),
					this.treeCtrl,
					GOAction.New(this.gameObject).OnLive(() => { this.ShowDiamondShop(); }));
			}

			ManagerBase<UIManager>.Instance.DeselectObject();
			break;
		}
	}
}
