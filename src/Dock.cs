/*
 * Controls the dock building. It floats a lock icon while the resident, in their own town, is
 * below the Dock slot-building level limit. It shows a raft locator widget when the raft is
 * Playing and an open box's column can be filled from stuff storage. The lock is refreshed on
 * TOWN_CONFIGURED and PLAYER_LEVEL_UP, while the locator is recomputed every outdoor frame and
 * changed only when its result flips.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class Dock : MonoBehaviour, EventListener
{
	bool isShowLocator;
	public Transform broken;
	public Transform unbroken;
	GameObject levLock;

	void Start()
	{
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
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

	void Update()
	{
		if(!GameManager.IsTownActive())
			return;

		if(GameManager.CurrentScene != SceneType.Outdoor)
			return;

		CheckActionMark();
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
		if(!ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			DestroyLevelLock();
			return;
		}

		// The first SlotBuilding record of type Dock supplies the limit; the value stays 0 if
		// there is none.
		int permitLevel = 0;
		foreach(var pair in BlueprintStorage.Instance.Tables.SlotBuilding.Records)
		{
			if(pair.Value.Type == SlotBuildingType.Dock)
			{
				permitLevel = pair.Value.LevLimit;
				break;
			}
		}

		if(ManagerBase<DataManager>.Instance.GetResident().Level < permitLevel)
		{
			if(levLock == null)
			{
				levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01_Big01", GameManager.Scene.FXGroup.transform);
			}

			levLock.transform.position = this.transform.position + new Vector3(0f, 3.5f, 0f);
			levLock.gameObject.SetActive(this.gameObject.activeSelf);
		}
		else
		{
			DestroyLevelLock();
		}
	}

	public void UpdateDockState(bool dockIsBroken)
	{
		broken.gameObject.SetActive(dockIsBroken);
		unbroken.gameObject.SetActive(!dockIsBroken);
	}

	void CheckActionMark()
	{
		if(GameManager.CurrentScene != SceneType.Outdoor)
			return;

		RaftData rftData = ManagerBase<DataManager>.Instance.GetRaft();
		if( rftData == null ) {
			return;
		}

		if( rftData.State != QuavaRix.RaftState.Playing ) {
			return;
		}

		bool show = false;

		// Outside the own town, show stays false, which hides any locator already shown.
		if(ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			for(int i = 0; i < rftData.Boxes.Count; i++)
			{
				if(rftData.Boxes[i].BoxState == RaftBoxState.Closed)
					continue;

				// Boxes map to columns by the last decimal digit of BoxNo, so box 23 uses column
				// 3, whose ItemRef and ItemCount are checked against stuff storage.
				RaftColumn col = rftData.Columns.Find(obj => obj.ColumnNo == rftData.Boxes[i].BoxNo % 10);
				int itemcount = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(col.ItemRef);
				if(col.ItemCount <= itemcount)
				{
					show = true;
					break;
				}
			}
		}

		UpdateActionMark( show ); 
	}

	void UpdateActionMark(bool show)
	{
		// Compares with the last result so the widget is shown or hidden only on a change.
		if( isShowLocator == show ) {
			return;
		}

		isShowLocator = show;

		WidgetHolder dockPanel = GOHelper.GetComponent<WidgetHolder>(gameObject);

		if( show ) {
			RaftLocatorWidget widget = dockPanel.Show("Raft Locator Widget") as RaftLocatorWidget;
			widget.attachTo = this.transform;
		} else {
			dockPanel.Hide("Raft Locator Widget");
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
			case E_WORLD_EVENT.PLAYER_LEVEL_UP:
				UpdateLevelLock();
				break;
			}
		}

		return false;
	}
}
