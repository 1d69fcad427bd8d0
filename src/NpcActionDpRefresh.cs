/*
 * Offers the display refresh action on NPCs indoors in the player's own town. When run, it walks
 * to the NPC, opens its dialog and fills in the time left until the shop's display expires. The
 * action runs as default when refresh is the NPC's default action string, and is active when it
 * only appears in the NPC's action list.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionDpRefresh : TargetActionBase
{
	public NpcActionDpRefresh () : base (ActionButtonID.ObjRefresh)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionDpRefresh();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		// 家門口且非戶外場景
		if (inputTarget.idType == IdentifierType.Npc &&
		    ManagerBase<DataManager>.Instance.IsInMyTown () && 
		    !ManagerBase<DataManager>.Instance.IsOutdoor ())
		{
			QuavaRix.Blueprint.Npc npcRef = inputTarget.target.GetComponent<NPC>().GetNpcData().npcRef;
            
			if (npcRef.DefaultActionString == Action.ObjRefresh)
			{
				SetActionRunAsDefault();
			}
			else if (npcRef.ActionStrings != null)
			{
				if (npcRef.ActionStrings.FindIndex(obj => obj == Action.ObjRefresh) != -1)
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
		// The dialog state is entered before the shop lookups, so if the interior is not a shop,
		// or its building is not ShopData, the dialog stays open without the refresh view.
		ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().MoveTo(context.target.transform.position, 1.5f, delegate {
			ManagerBase<UIManager>.Instance.ChangeState( new UIStateDialog(null, context.identity));
			
			ShopInteriorData shopInterior = ManagerBase<DataManager>.Instance.GetInterior<ShopInteriorData>(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
			if (shopInterior == null)
				return;
			ShopData shopData = ManagerBase<DataManager>.Instance.GetBuilding(shopInterior.BuildingId) as ShopData;
			if (shopData == null)
				return;
			
			// Time left until the display expires; for 2 h 30 min, the whole hours passed are 2, and
			// whole days are counted in them.
			var expireSpan = shopData.DpExpireAt - ManagerBase<NetworkManager>.Instance.Now;
			string text = StringUtil.GetUIString("Display_Item_Refresh", StringUtil.GetFullTimeSpanString(expireSpan));
			
			DialogWidget dialog = ManagerBase<WidgetManager>.Instance.GetWidget<DialogWidget>("Dialog Widget");
			// The cast truncates toward zero, so an expiry that passed half an hour ago (-0.5 h)
			// also gives 0.
			dialog.SetRefreshItemView((int)expireSpan.TotalHours);
			dialog.SetText(text);
		});
	}
}
