/*
 * Offers the dweller order action on NPCs that match a town dweller once the avatar reaches the
 * LuckyShop permit level, and opens the dweller order widget when run.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionDwellerOrder : TargetActionBase
{
	public NpcActionDwellerOrder () : base (ActionButtonID.DwellerOrder)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionDwellerOrder();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		// 必須在城內
		if (inputTarget.idType == IdentifierType.Npc && 
            ManagerBase<DataManager>.Instance.IsInMyTown() && 
            ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.LuckyShop))
		{ 
            // Unlike the level gates that mark an action inactive, a level below the LuckyShop
            // permit level leaves this action unavailable, so no button appears at all.
            DwellerData dwellerData = ManagerBase<DataManager>.Instance.GetTown().Dwellers.Find(obj => obj.DwellerRef.ID == (int)inputTarget.identity.instanceID.id);
			if (dwellerData != null)
			{
				SetActionActive();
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

		// The dweller found here only gates opening the widget; it is not passed to the widget.
		DwellerData dwellerData = ManagerBase<DataManager>.Instance.GetTown().Dwellers.Find(obj => obj.DwellerRef.ID == (int)context.identity.instanceID.id);
		
		if (dwellerData != null)
		{
			ManagerBase<UIManager>.Instance.ChangeToGUIView<DwellerOrderWidget>("Dweller Order Widget");
		}
	}
}
