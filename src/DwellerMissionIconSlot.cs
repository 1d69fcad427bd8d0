/*
 * Renders one dweller grade's card in a scroll list and routes taps on it. UpdateView must run
 * first. It finds the player's dweller of the same group, and the card is lit only when that
 * dweller's grade reaches the card's grade. It also marks the card complete from the town's
 * mission records and fills the reward slots from the card's three mission IDs. OnClickIcon then
 * opens the detail widget or the mission widget, and OnPressItem and OnRelease show and hide an
 * equipment tooltip for one reward slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class DwellerMissionIconSlot : MonoBehaviour {
	const string bgS = "ActionIcon_NBg2OnS";
	const string bgA = "ActionIcon_NBg2OnA";
	const string bgB = "ActionIcon_NBg2OnB";
	const string gradePreFix = "Npc_Grade";
	const string bgNone = "ActionIcon_NBg2Off";

	/// <summary>
	/// Set by UpdateView from town data. It stays null when the player owns no dweller of this
	/// group, and then OnClickIcon opens the detail widget.
	/// </summary>
	DwellerData myDweller;
	QuavaRix.Blueprint.Dweller dwellerRef;
	
	/// <summary>
	/// update view when changed datas
	/// </summary>
	public void UpdateView(UIScrollView scrollView, QuavaRix.Blueprint.Dweller dwellerRef) {
		this.dwellerRef = dwellerRef;

		TownData townData = DataManager.Instance.GetTown();

		// Matches by GroupID, not ID, so the owned dweller can be a different grade of the group
		// than the card shows. With no match the method returns before touching any view, so the
		// card keeps its previous look.
		myDweller = townData.Dwellers.Find(obj => { return obj.DwellerRef.GroupID == dwellerRef.GroupID; });
		if(myDweller == null) {
			return;
		}
		
		Transform frame = transform.Find("Frame");
		frame.GetComponent<UIDragScrollView>().scrollView = scrollView;

		// load data from resouce
		Transform face = transform.Find("Face");

		Texture faceTexture = ResourceHelper.GetNpcIconTexture(BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID].Name + "_" + dwellerRef.Grade.ToString());
		face.GetComponent<UITexture>().mainTexture = faceTexture;
		// A branch lights the card only if the card's grade is S, A or B and is not above the
		// owned grade by enum value. Any other grade, or a grade not yet reached, gets the off
		// background and the DwellerFaceOff material.
		if(dwellerRef.Grade == QuavaRix.Blueprint.DwellerGradeType.S &&
		   dwellerRef.Grade <= myDweller.DwellerRef.Grade) {
			face.Find("BG").GetComponent<UISprite>().spriteName = bgS;
			face.GetComponent<UITexture>().material = Resources.Load("Materials/DwellerFaceOn") as Material;
		} else if(dwellerRef.Grade == QuavaRix.Blueprint.DwellerGradeType.A &&
		   dwellerRef.Grade <= myDweller.DwellerRef.Grade) {
			face.Find("BG").GetComponent<UISprite>().spriteName = bgA;
			face.GetComponent<UITexture>().material = Resources.Load("Materials/DwellerFaceOn") as Material;
		} else if(dwellerRef.Grade == QuavaRix.Blueprint.DwellerGradeType.B &&
		   dwellerRef.Grade <= myDweller.DwellerRef.Grade) {
			face.Find("BG").GetComponent<UISprite>().spriteName = bgB;
			face.GetComponent<UITexture>().material = Resources.Load("Materials/DwellerFaceOn") as Material;
		} else {
			face.Find("BG").GetComponent<UISprite>().spriteName = bgNone;
			face.GetComponent<UITexture>().material = Resources.Load("Materials/DwellerFaceOff") as Material;
		}
		List<QuavaRix.DwellerMission> missions = new List<QuavaRix.DwellerMission>();
		if(townData.DwellerMissions != null) {
			foreach(QuavaRix.DwellerMission mission in townData.DwellerMissions) {
				if(mission.DwellerRef == dwellerRef.ID) {
					missions.Add(mission);
				}
			}
		}
		// Complete means at least one mission record exists for this dweller and none is Opened.
		// With no records the card counts as incomplete, so the Complete marker stays hidden.
		bool isIncomplete = missions.Count == 0;
		for(int n = 0; n < missions.Count; n++) {
			if(missions[n].State == QuavaRix.MissionState.Opened) {
				isIncomplete = true;
				break;
			}
		}

		transform.Find("Complete").gameObject.SetActive(!isIncomplete);
		transform.Find("Face/Grade").GetComponent<UISprite>().spriteName = gradePreFix + dwellerRef.Grade.ToString();
		
		Transform grid = transform.Find("Grid");
		// Grid child 0 maps to MissionID1, child 1 to MissionID2, and every later child to
		// MissionID3. A mission the table cannot resolve hides its slot.
		for(int n = 0; n < grid.childCount; n++) {
			Transform slot = grid.GetChild(n);

			QuavaRix.Blueprint.DwellerMission mission = null;
			if(n == 0) {
				mission = BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID1];				
			} else if(n == 1) {
				mission = BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID2];
			} else {
				mission = BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID3];
			}

			if(mission == null) {
				slot.gameObject.SetActive(false);
				continue;
			}

			slot.Find("Icon").GetComponent<UITexture>().mainTexture = mission != null ? ResourceHelper.GetEquipmentIconTextureById(mission.EquipmentReward) : null;
			slot.Find("Grade").GetComponent<UISprite>().spriteName = gradePreFix + dwellerRef.Grade.ToString();
		}
	}

	public void OnClickIcon() {
		// Grades are compared as enum values. If nothing is owned or the card's grade is above the
		// owned one, the detail view opens. Otherwise the mission widget opens, and a tap while it
		// is already showing does nothing.
		if(myDweller == null || dwellerRef.Grade > myDweller.DwellerRef.Grade) {
			Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Detail Widget");
			DwellerDetailWidget detailWidget = widget as DwellerDetailWidget;
			detailWidget.myDwellerData = myDweller;
			detailWidget.dwellerRef = dwellerRef;
		} else {
			if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Mission Widget")) {
				return;
			}
			
			Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Dweller Mission Widget");
			DwellerMissionWidget missionWidget = widget as DwellerMissionWidget;
			missionWidget.dwellerRef = dwellerRef;
			missionWidget.myDweller = myDweller;
		}
	}

	public void OnPressItem(GameObject slot) {
		// Slot objects are expected to be named 1, 2 or 3. A non-numeric name makes Parse throw,
		// and any other number leaves equipmentRef at 0.
		int missionOrder = System.Int32.Parse(slot.name);
		int equipmentRef = 0;
		if(missionOrder == 1) {
			equipmentRef = BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID1].EquipmentReward;
		} else if(missionOrder == 2) {
			equipmentRef = BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID2].EquipmentReward;
		} else if(missionOrder == 3) {
			equipmentRef = BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID3].EquipmentReward;
		}

		Widget widget = ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item");
		TooltipStorageItem tooltipStorageItem = widget as TooltipStorageItem;
		tooltipStorageItem.UpdateView(equipmentRef, slot.transform, StorageType.Equipment, true);
	}

	public void OnRelease() {
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
	}
}
