/*
 * Offers the dweller mission action on NPCs in the player's own town whose instance id, cast to
 * int, equals a town dweller's DwellerRef.ID. When run, it opens the dweller mission widget with
 * that dweller's reference and data.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionDwellerMission : TargetActionBase
{
	public NpcActionDwellerMission () : base (ActionButtonID.DwellerMission)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionDwellerMission();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		// 必須在城內
		if (inputTarget.idType == IdentifierType.Npc)
		{
			if (ManagerBase<DataManager>.Instance.IsInMyTown())
			{
                DwellerData dwellerData = ManagerBase<DataManager>.Instance.GetTown().Dwellers.Find(obj => obj.DwellerRef.ID == (int)inputTarget.identity.instanceID.id);
                if (dwellerData != null)
				{
					SetActionActive();
				}
			}
		}
        
		if (state != ActionState.Unavailable)
		{
			context = new UIContextActionButton(inputTarget);
		}
        
		return state;
	}

	public override void Run ()
	{
		ManagerBase<UIManager>.Instance.DeselectObject();


		// The dweller is looked up again at run time; if it is gone, the selection is still
		// cleared but no widget opens.
		DwellerData dwellerData = ManagerBase<DataManager>.Instance.GetTown().Dwellers.Find(obj => obj.DwellerRef.ID == (int)context.identity.instanceID.id);
		
		if (dwellerData != null)
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<DwellerMissionWidget>("Dweller Mission Widget", GUIViewOption.Default, (DwellerMissionWidget obj) => {
				obj.dwellerRef = dwellerData.DwellerRef;
				obj.myDweller = dwellerData;
			});
		}
	}
}
