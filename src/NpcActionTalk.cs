/*
 * Offers the talk action on stranger NPCs and, when run, focuses on and moves to the NPC before
 * trying a quest conversation. UpdateTarget returns unavailable without storing a context in three
 * cases: the NPC has no enabled Talk component, it is flagged BeyondBridge while the resident is
 * below the Bridge permit level, or its agent is in the OutdoorFixed_RunAndDisappear state.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class NpcActionTalk : TargetActionBase
{
	public NpcActionTalk () : base (ActionButtonID.Talk)
	{
	}

	public override ITargetAction New ()
	{
		return new NpcActionTalk();
	}

	public override ActionState UpdateTarget (InputTarget inputTarget)
	{
		SetActionUnavailable();
		if (inputTarget.idType == IdentifierType.Npc)
		{
			NpcData npcData = inputTarget.target.GetComponent<NPC>().GetNpcData();
			QuavaRix.Blueprint.Npc npcRef = npcData.npcRef;
			Talk talkComp = inputTarget.target.GetComponent<Talk>();
			// 沒有聊天組件或是聊天組件沒啟用
			if (talkComp == null || !talkComp.enabled)
				return state;
            if (npcRef.BeyondBridge && ManagerBase<DataManager>.Instance.GetResident().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Bridge))
                return state;
            if (ManagerBase<AgentManager>.Instance.GetCurrentState(npcData.id) == "OutdoorFixed_RunAndDisappear")
                return state;
            
			// Only NPCs with no entry in the Dweller table can get Talk here; an NPC with a
			// Dweller record stays unavailable.
			Dweller dwellerRef = BlueprintStorage.Instance.Tables.Dweller[npcRef.ID];

			// 是陌生人，而且可以普通聊天，這會在場景上覆蓋原來的東西。
			if (dwellerRef == null)
			{
				if (npcRef.DefaultActionString == Action.Talk)
				{
					state = ActionState.RunAsDefault;
				}
				else if (npcRef.ActionStrings != null)
				{
					if (npcRef.ActionStrings.FindIndex(obj => obj == Action.Talk) != -1)
					{
						state = ActionState.Active;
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
		if (!ManagerBase<UIManager>.Instance.IsBasicState ())
			return;
		
		if (context.target != null)
		{
			ManagerBase<UIManager>.Instance.ChangeState( new UIStateFocusTargetAndMoveTo(context.target.transform, 1.5f, delegate (Transform obj) {
				if (obj != null)
				{
					// A quest conversation comes first; the approach event is sent only when
					// TryQuestTalk returns false.
					if (!ManagerBase<QuestManager>.Instance.TryQuestTalk(context.identity))
                    {
						ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.PLAYER_APPROACH_TARGET, context.target);
                    }
				}
				else
				{
					// A null transform from the focus state drops the UI back to the basic state.
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
				}
			} ));
		}
	}
}
