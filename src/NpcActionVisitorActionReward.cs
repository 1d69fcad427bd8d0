/*
 * Offers the reward action on aquarium visitor NPCs and, when run, either collects a visitor's
 * coins or makes the visitor speak. The action runs as default only inside an aquarium interior in
 * the player's own town, only for NPCs whose default agent state is AquariumVisitor_Inactive, and
 * only while the aquarium is unlocked.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionVisitorActionReward : TargetActionBase
{
	public NpcActionVisitorActionReward () : base (ActionButtonID.VisitorReward)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionVisitorActionReward();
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

			if (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.AquariumInterior &&
		        "AquariumVisitor_Inactive".Equals(npcRef.DefaultAgentState) &&
		        !ManagerBase<BuildingManager>.Instance.FindAquariumController().GetData().IsLocked())
    		{
    			SetActionRunAsDefault();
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

		AquariumInteriorData interior = ManagerBase<DataManager>.Instance.GetInterior<AquariumInteriorData>(ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID);
		NPC npcComp = context.target.GetComponent<NPC>();
		QuavaRix.Blueprint.Npc npcRef = npcComp.GetNpcData().npcRef;
		VisitorData visitorData = interior.VisitorList.Find(obj => obj.NpcRef.ID == npcRef.ID);
		// Coins are collected only from 10 up and are capped at CoinLimit: 25 coins with a limit
		// of 20 sends 20. The local count is then set to 0 whatever was sent, and the reward cue
		// is despawned.
		if (visitorData != null && visitorData.Coin >= 10)
		{
			NetworkHelper.SendAquariumFishRewardCollect(Mathf.Min(visitorData.Coin, interior.BuildingInteriorRef.CoinLimit), context.target.transform);
			visitorData.Coin = 0;
			
			CharacterWidgetHolder widgetHolder = npcComp.GetComponent<CharacterWidgetHolder>();
			if ( widgetHolder != null)
			{
				widgetHolder.Despawn(CharacterUI3D.RewardCue);
			}
		}
		else
		{
			// Fewer than 10 coins, or no visitor entry for this NPC, produces a speech event
			// instead.
			ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_SPEAK, npcComp, "aquarium_visitor_click");
		}
	}
}
