/*
 * Drives the delivery pot building. It swaps between broken and unbroken models by comparing the
 * resident's level with the boat-order permit level, and floats a lock icon while the pot is
 * locked. It shows a locator widget when a boat's reward is due or an open box can be filled from
 * storage. Events and the public SetDragon calls OR reasons into dirtyReason, which
 * CleanDirtyState applies only outdoor before passing them to the DeliveryPotUnbroken child.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using Vector3 = UnityEngine.Vector3;


public class DeliveryPot : MonoBehaviour, EventListener
{
	/// <summary>
	/// Shown while the resident is below the permit level or the town's TownRefID is -1; unbroken
	/// is shown otherwise, through UpdateState.
	/// </summary>
	public Transform broken;
	public Transform unbroken;

	/// <summary>
	/// Set while an add-boat request is in flight, so TryToAddFirstBoat sends at most one until its
	/// OnLive callback clears it.
	/// </summary>
	bool lockedAdd;
	/// <summary>
	/// Bit flags that accumulate from events until CleanDirtyState applies and clears them.
	/// </summary>
	DeliveryPotDirtyReason dirtyReason;
	/// <summary>
	/// Last value given to UpdateActionMark, so the widget changes only when the result flips.
	/// </summary>
	bool isShowLocator;
	GameObject levLock;

	void Start()
	{
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
		GOHelper.GetComponent<Identity>(gameObject).instanceID = new InstanceID(IdentifierType.DeliveryPot, 0);
	}

	void OnDestroy()
	{
		ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
		DestroyLevelLock();
	}

	void OnEnable()
	{
		if(levLock != null)
		{
			levLock.SetActive(true);
		}

		// Flushes reasons still pending, such as ones recorded while not outdoor.
		CleanDirtyState();
	}

	void OnDisable()
	{
		if(levLock != null)
		{
			levLock.SetActive(false);
		}
	}

	void Update()
	{
		if(!GameManager.IsTownActive())
			return;

		if(GameManager.CurrentScene != SceneType.Outdoor)
			return;

		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
			return;

		CheckActionMark();
	}

	void CheckActionMark()
	{
		Dictionary<int, BoatData> boatList = ManagerBase<DataManager>.Instance.GetBoatList();
		bool show = false;
		if(boatList != null)
		{
			foreach(KeyValuePair<int, BoatData> pair in boatList)
			{
				BoatData boatData = pair.Value;
				// A SupplyDone boat counts once the server clock reaches RewardAt; otherwise each
				// non-closed box counts if stuff storage holds at least ItemCount of its item, or
				// seed storage does when stuff storage reports none.
				if(boatData.BoatState == BoatState.SupplyDone)
				{
					DateTime currentServerTime = ManagerBase<NetworkManager>.Instance.Now;
					if (boatData.RewardAt <= currentServerTime)
					{
						show = true;
						break;
					}
				}
				else
				{
					for(int i = 0; i < boatData.BoxList.Count; i++)
					{
						if(boatData.BoxList[i].BoxState == BoatBoxState.Closed)
							continue;

						int itemcount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(boatData.BoxList[i].ItemRef);
						if(itemcount <= 0)
							itemcount = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage.FindItemByRefID(boatData.BoxList[i].ItemRef);

						if(boatData.BoxList[i].ItemCount <= itemcount)
						{
							show = true;
							break;
						}
						else
						{
							show = false;
						}
					}
					if(show)
					{
						break;
					}	
				}
			}
		}
		
		UpdateActionMark(show);
	}

	void UpdateActionMark(bool show)
	{
		if( isShowLocator == show )
		{
			return;
		}

		isShowLocator = show;

		WidgetHolder traitPanel = GOHelper.GetComponent<WidgetHolder>(gameObject);

		if( show ) {
			DragonBoatLocatorWidget widget = traitPanel.Show("DragonBoat Locator Widget") as DragonBoatLocatorWidget;
			widget.attachTo = this.transform;
		}
		else {
			traitPanel.Hide("DragonBoat Locator Widget");
		}
	}

	void DestroyLevelLock()
	{
		if(levLock != null)
		{
			UnityEngine.Object.Destroy(levLock);
			levLock = null;
		}
	}

	public void UpdateLevelLock()
	{
		if(ManagerBase<DataManager>.Instance.GetTown().TownRefID == -1)
		{
			DestroyLevelLock();
			UpdateState(false);
			return;
		}

		// Example: at resident level 4 with a BoatOrder permit level of 6, the lock appears 3.5
		// units above the pot and the broken model shows; at level 6 both go away.
		if(ManagerBase<DataManager>.Instance.GetResident().Level < BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.BoatOrder))
		{
			if(levLock == null)
			{
				levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01_Big01", GameManager.Scene.FXGroup.transform);
			}

			levLock.transform.position = this.transform.position + new Vector3(0f, 3.5f, 0f);
			// Matches the lock to this object's own active flag, which OnEnable and OnDisable then
			// keep in step.
			levLock.gameObject.SetActive(this.gameObject.activeSelf);
			UpdateState(true);
		}
		else
		{
			DestroyLevelLock();
			UpdateState(false);
			if(ManagerBase<DataManager>.Instance.IsInMyTown())
				TryToAddFirstBoat();
		}
	}
	public void UpdateState(bool potIsBroken)
	{
		broken.gameObject.SetActive(potIsBroken);
		unbroken.gameObject.SetActive(!potIsBroken);
	}

	public bool OnMessage(EventBase msg)
	{
		if(msg is WorldEvent)
		{
			E_WORLD_EVENT worldMsgType = (E_WORLD_EVENT)msg.MsgType;

			switch(worldMsgType)
			{
			case E_WORLD_EVENT.TOWN_UNLOADED:
				// Drops pending reasons so nothing from the unloaded town is applied later.
				dirtyReason = DeliveryPotDirtyReason.None;
				break;

			case E_WORLD_EVENT.PLAYER_LEVEL_UP:
				dirtyReason |= DeliveryPotDirtyReason.LevelUp;
				CleanDirtyState();
				break;

			case E_WORLD_EVENT.SCENE_CHANGED:
				if(GameManager.IsTownScene() && ManagerBase<DataManager>.Instance.IsOutdoor())
				{
					dirtyReason |= DeliveryPotDirtyReason.SceneChanged;
					CleanDirtyState();
				}
				break;
			}
		}

		return false;
	}

	void CleanDirtyState()
	{
		if(dirtyReason == DeliveryPotDirtyReason.None)
			return;

		if(!ManagerBase<DataManager>.Instance.IsOutdoor())
			return;

		// Runs first so the broken/unbroken swap is current before the unbroken model's active
		// flag is read.
		UpdateLevelLock();

		if(unbroken.gameObject.activeSelf)
		{
			unbroken.GetComponentInChildren<DeliveryPotUnbroken>(true).UpdateState(ManagerBase<DataManager>.Instance.GetMyAvatar(), dirtyReason);
		}

		dirtyReason = DeliveryPotDirtyReason.None;
	}

	void TryToAddFirstBoat()
	{
		if(!GameManager.IsTownActive())
			return;

		if(lockedAdd)
			return;

		Dictionary<int, BoatData> boatList = ManagerBase<DataManager>.Instance.GetBoatList();

		// With no boats yet, asks the server to add the first Boat record whose Lv is at or below
		// the resident level.
		if(boatList.Count <= 0)
		{
			foreach(var pair in BlueprintStorage.Instance.Tables.Boat.Records)
			{
				if(pair.Value.Lv <= ManagerBase<DataManager>.Instance.GetResident().Level)
				{
					lockedAdd = true;
					NetworkHelper.SendAddBoat(pair.Value.ID, GOAction.New(base.gameObject).OnLive(() => { lockedAdd = false; }));
					break;
				}
			}
		}
	}

	public void SetDragonAdded()
	{
		dirtyReason |= DeliveryPotDirtyReason.DragonAdd;
		CleanDirtyState();
	}

	public void SetDragonLeave(int boatRefID)
	{
		dirtyReason |= DeliveryPotDirtyReason.DragonLeave;
		CleanDirtyState();
	}

	public void SetDragonCall(int boatRefID)
	{
		dirtyReason |= DeliveryPotDirtyReason.DragonCall;
		CleanDirtyState();
	}
}
