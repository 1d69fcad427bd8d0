/*
 * Shows the aquarium building's fish in two tabs, sea and river, with one slot per fish in the
 * active tab. A full refresh runs in a fixed order: UpdateDataSource reloads the fish list and
 * splits it by habitat, UpdateTab sets the tab visuals and the count-versus-capacity labels, and
 * UpdateView rebuilds the slots. UpdateTab and UpdateView read the lists and interiorData that
 * UpdateDataSource fills, so it must run first. Tab clicks skip the reload and redo only the tab
 * and the view. Selling sends a network request and does a full refresh in its callback.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Fish = QuavaRix.Fish;

public class AquariumWidget : PopupBaseType1
{
	public GameObject slotPrefab;

	public FishHabitat activeHabitat;

	private AquariumInteriorData interiorData;

	private List<Fish> seaFishes = new List<Fish>();
	private List<Fish> riverFishes = new List<Fish>();

	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.FindChild("Child"));
	}

	protected override void OnUpdateView()
	{
		UpdateDataSource();
		UpdateTab(activeHabitat);
		UpdateView();
	}

	private void UpdateDataSource()
	{
		seaFishes.Clear();
		riverFishes.Clear();

		interiorData = ManagerBase<DataManager>.Instance.GetBuilding<AquariumData>().InteriorData;
		// With no fish list, both lists stay cleared, but interiorData is already set, so the
		// capacity labels can still be read.
		if (interiorData.FishList == null) { return; }

		for (int i=0; i<interiorData.FishList.Count; ++i)
		{
			Fish fish = interiorData.FishList[i];

			// Fish whose habitat is neither Sea nor River go into neither list and are not shown.
			if (fish.Habitat == FishHabitat.Sea) { seaFishes.Add(fish); }
			else if (fish.Habitat == FishHabitat.River) { riverFishes.Add(fish); }
		}
	}
	private void UpdateTab(FishHabitat habitat)
	{
		activeHabitat = habitat;

		Transform tabs = transform.Find("Child/Tabs");

		Transform sea = tabs.Find("Sea");
		sea.Find("Active").gameObject.SetActive((habitat == FishHabitat.Sea));
		sea.Find("Inactive").gameObject.SetActive(!(habitat == FishHabitat.Sea));
		// Shows the count against the tank capacity, for example 3 sea fish in a 5-slot tank gives
		// "3/5".
		sea.Find("Qty").GetComponent<UILabel>().text = string.Format("{0}/{1}", seaFishes.Count, interiorData.BuildingInteriorRef.SeaFishTank);

		Transform river = tabs.Find("River");
		river.Find("Active").gameObject.SetActive((habitat == FishHabitat.River));
		river.Find("Inactive").gameObject.SetActive(!(habitat == FishHabitat.River));
		river.Find("Qty").GetComponent<UILabel>().text = string.Format("{0}/{1}", riverFishes.Count, interiorData.BuildingInteriorRef.RiverFishTank);

		transform.Find("Child/R/Sea").gameObject.SetActive(habitat == FishHabitat.Sea);
		transform.Find("Child/R/River").gameObject.SetActive(habitat == FishHabitat.River);
	}
	private void UpdateView()
	{
		// The grid is found by the enum name, so the containers under Child/R must be named
		// exactly "Sea" and "River".
		UIGrid tank = transform.Find("Child/R/" + activeHabitat.ToString()).GetComponent<UIGrid>();

		List<Transform> childs = new List<Transform>();
		// Children are copied out first so that the hierarchy is not changed while it is being
		// enumerated.
		foreach (Transform child in tank.transform) { childs.Add(child); }
		for (int i=0; i<childs.Count; ++i)
		{
			// Unity's Destroy is deferred to the end of the frame, so detaching first keeps the
			// old slots out of the Reposition call below.
			childs[i].parent = null;
			Destroy(childs[i].gameObject);
			childs[i] = null;
		}

		UIScrollView sv = tank.transform.parent.GetComponent<UIScrollView>();
		List<Fish> fishes = (activeHabitat == FishHabitat.Sea) ? seaFishes : riverFishes;
		for (int i=0; i<fishes.Count; ++i)
		{
			GameObject slot = NGUITools.AddChild(tank.gameObject, slotPrefab);
			// The slot name carries FishNo so that OnSellFish can parse it back from the sender.
			slot.name = fishes[i].FishNo.ToString();
			slot.GetComponent<AquariumSlot>().UpdateSlot(fishes[i], sv, new EventDelegate(this, "OnSellFish"));

			slot.transform.FindChild("Sea").gameObject.SetActive(activeHabitat == FishHabitat.Sea);
			slot.transform.FindChild("River").gameObject.SetActive(activeHabitat == FishHabitat.River);
		}
		tank.Reposition();

		transform.Find("Child/NoFish").gameObject.SetActive(fishes.Count == 0);

		string desc = StringUtil.GetUIString("Aqua_Reward_Desc", interiorData.BuildingInteriorRef.CoinLimit.ToNumberString());
		transform.Find("Child/RewardDesc/Label").GetComponent<UILabel>().text = desc;
	}

	public void OnClickSeaTab()
	{
		if (activeHabitat != FishHabitat.Sea)
		{
			UpdateTab(FishHabitat.Sea);
			UpdateView();
		}
	}
	public void OnClickRiverTab()
	{
		if (activeHabitat != FishHabitat.River)
		{
			UpdateTab(FishHabitat.River);
			UpdateView();
		}
	}
	private void RefreshView()
	{
		UpdateDataSource();
		UpdateTab(activeHabitat);
		UpdateView();
	}
	public void OnSellFish(GameObject sender)
	{
		// Input is ignored while IsExpanded reports false.
		if(IsExpanded() == false) { return; }

		int fishNo = int.Parse(sender.name);

		// The sender carries only the fish number, so both habitat lists are searched, river
		// first.
		Fish fish = riverFishes.Find(obj => (obj.FishNo==fishNo));
		if (fish == null)
		{
			fish = seaFishes.Find(obj => (obj.FishNo==fishNo));
		}

		// When the sell response arrives, the callback reloads the fish data and redraws the
		// current tab.
		NetworkHelper.SendAquariumFishSell(fishNo, fish.FishRef, fish.Grade, 
			GOAction.New(gameObject).OnLive(delegate() {

				RefreshView();
		}));
	}

	public void OnClickClose()
	{
		if(IsExpanded() == false) { return; }

		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}
	/// <summary>
	/// Back navigation acts like the close button.
	/// </summary>
	private void OnNavigateBack() { OnClickClose(); }
}
