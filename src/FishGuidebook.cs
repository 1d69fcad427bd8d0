/*
 * Handles the outdoor fish guidebook: a lock icon while the resident is below the fishing permit
 * level, and a locator widget plus a nest bird while any entry has an unclaimed grade reward.
 * TOWN_CONFIGURED captures the avatar in the own town and flags the guidebook as changed. Update
 * rechecks only while that flag is set, then clears it. Indoor instances never register for
 * events, so they keep no avatar and skip all of this.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

[RequireComponent(typeof(TraitTouchable))]
public class FishGuidebook : MonoBehaviour, EventListener {

	public bool indoor;
	GameObject levLock;
	MyAvatarData avatarData;

	CueBirdNest birdNest;

	// Use this for initialization
	void Start () {
		GOHelper.GetComponent<Identity>(gameObject).instanceID.idType = IdentifierType.FishGuidebook;
		birdNest = this.GetComponent<CueBirdNest>();

		if(!indoor)
		{
			ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
		}
	}

	void OnDestroy()
	{
		if(!indoor)
		{
			ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
			DestroyLevelLock();
		}
	}

	void OnEnable()
	{
		if(levLock != null)
		{
			levLock.gameObject.SetActive(true);
		}
	}

	void OnDisable()
	{
		if(levLock != null)
		{
			levLock.gameObject.SetActive(false);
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

	void Update()
	{
		if(!GameManager.IsTownActive())
			return;

		if(GameManager.CurrentScene != SceneType.Outdoor)
			return;

		// Stays null for indoor instances and outside the own town.
		if(avatarData == null)
			return;

		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
			return;

		// Checks wait while the UI is in FishingFloatThrow; the flag stays set so a later frame
		// runs them.
		if(avatarData.FishGuidebookStateChanged && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.FishingFloatThrow)
		{
			CheckActionMark();
			avatarData.FishGuidebookStateChanged = false;
		}
	}

	void UpdateLevelLock()
	{
		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			DestroyLevelLock();
			return;
		}

		if(ManagerBase<DataManager>.Instance.GetResident().Level < BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Fishing))
		{
			if(levLock == null)
			{
				levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01", GameManager.Scene.FXGroup.transform);
			}

			levLock.transform.position = this.transform.position + new Vector3(0f, 5f, 0f);
			levLock.gameObject.SetActive(this.gameObject.activeSelf);
		}
		else
		{
			DestroyLevelLock();
		}
	}

	void CheckActionMark()
	{
		// The own-town test comes first, so avatarData is not read after being set to null.
		if(!ManagerBase<DataManager>.Instance.IsInMyTown() || GameManager.CurrentScene != SceneType.Outdoor)
			return;

		FishBook fishGuidebook = avatarData.FishGuidebook;

		if(fishGuidebook == null || fishGuidebook.FishBookItemList == null)
		{
			return;
		}

		bool show = false;
		foreach(FishBookItem fb in fishGuidebook.FishBookItemList)
		{
			if(fb == null)
				continue;

			// A grade counts when it has a recorded size but its reward is not yet taken, for
			// example SizeGrade2 = 12 with RewardGrade2 false.
			if(fb.SizeGrade1 != 0 && !fb.RewardGrade1)
			{
				show = true;
				break;
			}
			if(fb.SizeGrade2 != 0 && !fb.RewardGrade2)
			{
				show = true;
				break;
			}
			if(fb.SizeGrade3 != 0 && !fb.RewardGrade3)
			{
				show = true;
				break;
			}
		}

		UpdateActionMark(show);
	}

	void UpdateActionMark(bool show) 
	{
		// The bird's presence serves as the current shown state.
		if(birdNest.HasBird() == show)
			return;

		WidgetHolder fishGuidebookPanel = GOHelper.GetComponent<WidgetHolder>(gameObject);

		if( show ) {
			ObjectLocatorWidget widget = fishGuidebookPanel.Show("Object Locator Widget") as ObjectLocatorWidget;
			widget.attachTo = this.transform;
			birdNest.AppearBird(GOHelper.FindChild(gameObject, "NestSocket", false).transform);
		} else {
			fishGuidebookPanel.Hide("Object Locator Widget");
			birdNest.DisappearBird();
		}
	}

	public bool OnMessage(EventBase msg)
	{
		if(msg is WorldEvent)
		{
			E_WORLD_EVENT worldMsgType = (E_WORLD_EVENT)msg.MsgType;

			switch(worldMsgType)
			{
			case E_WORLD_EVENT.TOWN_CONFIGURED:
				if(ManagerBase<DataManager>.Instance.IsInMyTown())
				{
					avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
					avatarData.FishGuidebookStateChanged = true;
				}
				else
				{
					avatarData = null;
				}

				UpdateLevelLock();
				CheckActionMark();
				break;

			case E_WORLD_EVENT.PLAYER_LEVEL_UP:
				UpdateLevelLock();
				break;
			}
		}
		return false;
	}
}
