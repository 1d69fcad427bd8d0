/*
 * Builds one mission card of the mission widget: an On or Off panel, the equipment reward and up
 * to six supply box slots made from missionItemPrefab. SetMissionSlot fills the card from the
 * mission blueprint and the player's mission record, and decides whether the reward can be
 * claimed. onClickItem then sends the close request once and blocks further taps until
 * SetMissionSlot runs again.
 */
using UnityEngine;

public class DwellerMissionSlot : MonoBehaviour {
	public GameObject missionItemPrefab;

	int dwellerGroupId;
	QuavaRix.DwellerMission myMission;
	bool canReceiveItem;

	UIScrollView scrollView;

	/// <summary>
	/// Set after a close request is sent; only SetMissionSlot clears it.
	/// </summary>
	bool isRequestLock = false;

	#region method | set slot
	public void SetMissionSlot(int dwellerGroupId, QuavaRix.Blueprint.DwellerMission mission, QuavaRix.DwellerMission myMission) {
		isRequestLock = false;
		this.dwellerGroupId = dwellerGroupId;
		this.myMission = myMission;

		Transform on = transform.FindChild("On");
		Transform off = transform.FindChild("Off");
		
		// A missing player record is treated like a closed mission and shows the Off panel.
		bool isClosed = myMission == null || myMission.State == QuavaRix.MissionState.Closed;

		if(isClosed) {
			on.gameObject.SetActive(false);
			off.gameObject.SetActive(true);
		} else {
			off.gameObject.SetActive(false);
			on.gameObject.SetActive(true);
		}

		// initialize
		Transform grid = transform.FindChild("Slots/Grid");
		Transform resetBtn = transform.FindChild("Off/ResetBtn");

		grid.gameObject.SetActive(true);
		resetBtn.gameObject.SetActive(false);

		// set open slot
		if(mission.EquipmentReward != 0) {
			QuavaRix.Blueprint.Equipment reward = BlueprintStorage.Instance.Tables.Equipment[mission.EquipmentReward];
			if(isClosed) {
				off.FindChild("Reward").gameObject.SetActive(true);
				off.FindChild("Reward").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureByName(reward.BundleNumber, reward.Name);
				GUIUtil.SetEquipmentGrade(off.Find("Reward/Grade").GetComponent<UISprite>(), reward.Grade);
			} else {
				on.FindChild("Reward").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureByName(reward.BundleNumber, reward.Name);	
				GUIUtil.SetEquipmentGrade(on.Find("Reward/Grade").GetComponent<UISprite>(), reward.Grade);
				on.FindChild("Reward").gameObject.SetActive(true);
			}
		} else {
			if(isClosed) {
				off.FindChild("Reward").gameObject.SetActive(false);
			} else {
				on.FindChild("Reward").gameObject.SetActive(false);
			}
		}

		// set slot
		bool isCompleted = true;
		scrollView = transform.FindChild("Slots").GetComponent<UIScrollView>();
		// The non-short-circuit & keeps every SetItem call running after one returns false, so all
		// six box slots are refreshed. isCompleted ends true only if every present box is closed,
		// and absent boxes count as done.
		isCompleted = isCompleted & SetItem(1, grid, mission.Box1);
		isCompleted = isCompleted & SetItem(2, grid, mission.Box2);
		isCompleted = isCompleted & SetItem(3, grid, mission.Box3);
		isCompleted = isCompleted & SetItem(4, grid, mission.Box4);
		isCompleted = isCompleted & SetItem(5, grid, mission.Box5);
		isCompleted = isCompleted & SetItem(6, grid, mission.Box6);

		grid.GetComponent<UIGrid>().Reposition();

		// The reward is claimable only when the player's mission is Opened and all its boxes are
		// closed.
		canReceiveItem = false;
		if(myMission != null && myMission.State == QuavaRix.MissionState.Opened && isCompleted) {
			canReceiveItem = true;
		} 
		on.FindChild("Reward/Button").gameObject.SetActive(canReceiveItem);
	}

	/// <summary>
	/// Box number index uses grid child index-1. A null box destroys that child, and because Unity
	/// defers Destroy to the end of the frame, later indices in this call still refer to the same
	/// children. Returns true for an absent box or a box whose player record is Closed.
	/// </summary>
	private bool SetItem(int index, Transform grid, QuavaRix.MaterialItem box) {
		if(box == null) {
			if(grid.childCount > index - 1) {
				Destroy(grid.GetChild(index - 1).gameObject);
			}
			return true;
		}

		QuavaRix.DwellerMissionBox myBox = null;
		if(myMission != null) {
			myBox = myMission.MissionBoxList.Find(obj => { return obj.BoxNo == index; });
		}

		GameObject itemSlot;
		if(grid.childCount > index - 1) {
			itemSlot = grid.GetChild(index - 1).gameObject;
		} else {
			itemSlot = NGUITools.AddChild(grid.gameObject, missionItemPrefab);
		}

		itemSlot.name = index.ToString();
		// Mission number 0 is passed when there is no player mission, which makes the item slot
		// ignore taps.
		itemSlot.GetComponent<DwellerMissionItemSlot>().SetItemSlot(scrollView, box, myBox, index, dwellerGroupId, myMission != null ? myMission.MissionNo : 0);

		return (myBox != null && myBox.BoxState == QuavaRix.MissionBoxState.Closed);
	}

	#endregion

	/// <summary>
	/// Raises the click item event.
	/// </summary>
	public void onClickItem() {
		if(isRequestLock) {
			return;
		}

		if(canReceiveItem && dwellerGroupId != 0) {
			DwellerData myDweller = DataManager.Instance.GetTown().Dwellers.Find(obj => { return obj.GroupID == dwellerGroupId; });
			NetworkHelper.SendDwellerMissionClose(myDweller.DwellerRef.ID, myMission.MissionNo);	

			isRequestLock = true;
		}
	}
	
	public void onShowToolTip() {
		Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Message");
		TooltipMessage tooltip = widget as TooltipMessage;
		tooltip.UpdateViewByText(StringUtil.GetUIString("Dweller_Tooltip_Mission_Desc"), transform, 2f);
	}
}
