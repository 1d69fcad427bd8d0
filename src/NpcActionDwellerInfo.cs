/*
 * Offers the dweller info action on NPCs that match one of the town's dwellers, and opens the
 * dweller detail widget for that dweller. A dweller matches when its DwellerRef.ID equals the
 * target's instance id cast to int, and the check runs only in the player's own town.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionDwellerInfo : TargetActionBase
{
	public NpcActionDwellerInfo () : base (ActionButtonID.DwellerInfo)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionDwellerInfo();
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

		// Run repeats the lookup instead of keeping the result from UpdateTarget, and opens
		// nothing if the dweller is no longer found.
		DwellerData dwellerData = ManagerBase<DataManager>.Instance.GetTown().Dwellers.Find(obj => obj.DwellerRef.ID == (int)context.identity.instanceID.id);
		
		if (dwellerData != null)
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<DwellerDetailWidget>("Dweller Detail Widget", GUIViewOption.Default, (DwellerDetailWidget obj) =>
			{
				obj.myDwellerData = dwellerData;
				obj.dwellerRef = dwellerData.DwellerRef;
			});
		}
	}
}
