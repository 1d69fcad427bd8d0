/*
 * Popup that shows one dweller grade's missions beside a 3D view of the NPC. The caller must
 * assign dwellerRef and myDweller right after ShowWidget, before Start runs, because Start builds
 * the mission list and the NPC appearance from them. OnUpdateView sets the grade badge and
 * background and lays out one reused or new slot per mission the player holds. The 3D view is
 * shown once the expand animation ends and released when shrinking begins.
 */
using UnityEngine;
using System.Collections.Generic;

public class DwellerMissionWidget : PopupBaseType1 {
	#region Variables
	public QuavaRix.Blueprint.Dweller dwellerRef;
	public DwellerData myDweller;

	public GameObject missionSlotPrefab;
	public Transform missionGrid;
	string headAccName;
	string bodyAccName;
	string bodyName;

	List<QuavaRix.Blueprint.DwellerMission> dwellerMissions = new List<QuavaRix.Blueprint.DwellerMission>();
	#endregion

	#region method | Monobehaviour
	protected override void Start() {
		base.Start();

		SetupViewTransform(transform.Find("Child"));

		UpdateDataSource();

		QuavaRix.Blueprint.Npc npc = BlueprintStorage.Instance.Tables.Npc[dwellerRef.ID];
		// The appearance comes from the NPC blueprint with the same ID as the dweller blueprint,
		// not from the player's own dweller.
		NpcData workData = new NpcData(new InstanceID(IdentifierType.Npc, npc.ID), npc);

		transform.Find("Child/3DLook").GetComponent<DwellerLookView>().npcAppearence = workData.appearence;
	}

	protected override void OnEndExpand() {
		transform.Find("Child/3DLook").GetComponent<DwellerLookView>().ShowAppearence();
		// The mask shows the shared dwellerViewRT render texture; OnBeginShrink clears it again.
		transform.Find("Child/3DLook/Mask").GetComponent<UITexture>().mainTexture = UIManager.Instance.dwellerViewRT;
	}
	
	protected override void OnBeginShrink() {
		transform.Find("Child/3DLook").GetComponent<DwellerLookView>().HideAppearence();
		transform.Find("Child/3DLook/Mask").GetComponent<UITexture>().mainTexture = null;
	}
	#endregion

	#region Private
	private void UpdateDataSource() {
		// Cleared first so a repeated call does not duplicate missions. Zero IDs mean no mission
		// and are skipped, keeping the order 1, 2, 3.
		dwellerMissions.Clear();

		if(dwellerRef.MissionID1 != 0) {
			dwellerMissions.Add(BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID1]);
		}
		if(dwellerRef.MissionID2 != 0) {
			dwellerMissions.Add(BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID2]);
		}
		if(dwellerRef.MissionID3 != 0) {
			dwellerMissions.Add(BlueprintStorage.Instance.Tables.DwellerMission[dwellerRef.MissionID3]);
		}
	}
	#endregion

	#region Public
	public void RefreshView() {
		// Redraws from the current town records, then sets the 3D view and mask again as
		// OnEndExpand does.
		ManagerBase<WidgetManager>.Instance.SetDirtyStackWidgets();

		ForceUpdateView();
		transform.Find("Child/3DLook").GetComponent<DwellerLookView>().ShowAppearence();
		transform.Find("Child/3DLook/Mask").GetComponent<UITexture>().mainTexture = UIManager.Instance.dwellerViewRT;
	}
	#endregion

	#region Override
	protected override void OnUpdateView() {
		transform.Find("Child/Grade").gameObject.SetActive(true);
		transform.Find("Child/Locked").gameObject.SetActive(false);

		// set view
		transform.Find("Child/3DLook/BG").GetComponent<UITexture>().mainTexture = ResourceHelper.Get3DCharacterBGTexture("Bg" + dwellerRef.Grade.ToString());

		// grade
		Transform grade = transform.Find("Child/Grade");
		grade.FindChild("S").gameObject.SetActive(dwellerRef.Grade == QuavaRix.Blueprint.DwellerGradeType.S);
		grade.FindChild("A").gameObject.SetActive(dwellerRef.Grade == QuavaRix.Blueprint.DwellerGradeType.A);
		grade.FindChild("B").gameObject.SetActive(dwellerRef.Grade == QuavaRix.Blueprint.DwellerGradeType.B);
			
		ResetMissionView();
	}

	private void ResetMissionView() {
		int slotCount = 0;
		for(int n = 0; n < dwellerMissions.Count; n++) {
			// Existing slots are reused in order; a new slot is added only when no existing
			// slot is left to reuse.
			if(slotCount < missionGrid.childCount) {
				// A blueprint mission with no player record is skipped and uses no slot, so the
				// filled slots stay packed at the front of the grid.
				QuavaRix.DwellerMission dwellerMission = DataManager.Instance.GetTown().DwellerMissions.Find(obj => { return obj.MissionRef == dwellerMissions[n].ID; });
				if(dwellerMission == null) {
					continue;
				}

				GameObject slot = missionGrid.GetChild(slotCount).gameObject;
				// Group ID 0 is passed when no owned dweller was supplied. That makes the slot's
				// claim button and its item taps do nothing.
				slot.GetComponent<DwellerMissionSlot>().SetMissionSlot(myDweller != null ? myDweller.GroupID : 0, dwellerMissions[n], dwellerMission);
				slotCount++;
			} else {
				QuavaRix.DwellerMission dwellerMission = DataManager.Instance.GetTown().DwellerMissions.Find(obj => { return obj.MissionRef == dwellerMissions[n].ID; });
				if(dwellerMission == null) {
					continue;
				}

				GameObject slot = NGUITools.AddChild(missionGrid.gameObject, missionSlotPrefab); 
				slot.GetComponent<DwellerMissionSlot>().SetMissionSlot(myDweller != null ? myDweller.GroupID : 0, dwellerMissions[n], dwellerMission);
				slotCount++;
			}
		}

		missionGrid.GetComponent<UIGrid>().Reposition();
	}
	#endregion

	#region OnEvent
	public void OnClickClose() {
		if(ManagerBase<WidgetManager>.Instance.IsWidgetActive("Dweller Widget")) {
			// Both paths hide this popup. Only when the Dweller Widget is not open underneath does
			// the UI also return to its basic state.
			Hide();
		} else {
			Hide();
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}
	
	private void OnNavigateBack() {
		OnClickClose();
	}
	#endregion
}
