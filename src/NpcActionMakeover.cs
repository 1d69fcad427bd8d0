/*
 * Offers the makeover action in the beauty shop interior and seats the player for a makeover when
 * run. FilterTarget lets a tap on the shop chair stand for a tap on a fixed NPC. UpdateTarget
 * requires the current interior's object to carry an IndoorBeautyShop, and Run uses that same
 * interior to set up the scene.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionMakeover : TargetActionBase
{
	public NpcActionMakeover () : base (ActionButtonID.Makeover)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionMakeover();
	}

	public override void  FilterTarget (ref GameObject target, ref Identity identity)
	{
		if (target.GetComponent<BeautyShopChair>() != null)
		{
			// identity is re-read from the substituted object so that target and identity keep
			// referring to the same NPC.
			target = ManagerBase<NPCManager>.Instance.GetNPC(1371).gameObject;
			identity = target.GetComponent<Identity>();
		}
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
			InteriorController interCtrl = ManagerBase<InteriorManager>.Instance.FindController(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
			if (interCtrl != null && 
			    interCtrl.GetGameObject() != null && 
			    interCtrl.GetGameObject().GetComponent<IndoorBeautyShop>() != null) 
			{
				if (npcRef.DefaultActionString == Action.Makeover)
				{
					SetActionRunAsDefault();
				}
				else if (npcRef.ActionStrings != null)
				{
					if (npcRef.ActionStrings.FindIndex(obj => obj == Action.Makeover) != -1)
					{
						SetActionActive();
					}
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
		
		PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		InteriorController interCtrl = ManagerBase<InteriorManager>.Instance.FindController(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
		IndoorBeautyShop indoorScene = interCtrl.GetGameObject().GetComponent<IndoorBeautyShop>();
		// Run does not recheck the interior, so it relies on UpdateTarget having found the
		// IndoorBeautyShop.
		indoorScene.frontWall.gameObject.SetActive(false);
		indoorScene.rearWall.gameObject.SetActive(true);
		CharacterHelper.SetPropAttached(player, indoorScene.seat.GetComponent<TraitPropActionPoint>(), delegate {
			player.ChangeState(new CharacterStateBeautyWait(), false);
		});
		// The UI switches to the beauty shop state right away, but the wait state is entered only
		// when the seat attachment callback fires.
		ManagerBase<UIManager>.Instance.ChangeState(new UIStateBeautyShop());
	}
}
