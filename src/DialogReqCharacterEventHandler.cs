/*
 * Carries out character request events from dialog scripts. Process builds an EventParam from
 * paramExpr against the dialog's blackboard, then switches on the exact event ID to move, stop or
 * emote the player, NPCs or a friend character, change agent states, send give and receive world
 * events, or change UI state. The actor argument names an NPC by numeric id; when it is empty, the
 * NPC on the talk's own object is used. Unknown IDs are logged as errors.
 */
using BehaviorTree;
using Talkative;
using UnityEngine;

public class DialogReqCharacterEventHandler
{
    /// <summary>
    /// Resolves actors the same way as DialogManager.GetNPCActor: a numeric id goes to NPCManager,
    /// non-numeric text gives null, and an empty value uses the talk's NPC component.
    /// </summary>
    public static NPC GetNPCActor(string actor, Talk talk)
    {
        int npcID;
        NPC npcActor = null;
        if (!string.IsNullOrEmpty(actor))
        {
            if (System.Int32.TryParse(actor, out npcID))
                npcActor = NPCManager.Instance.GetNPC(npcID);
        }
        else
        {
            npcActor = talk.GetComponent<NPC>();
        }

        return npcActor;
    }

    public static void Process(string eventID, string actor, string paramExpr, Blackboard blackboard, Talk talk)
    {
        EventParam eventParam = new EventParam(paramExpr, blackboard);

        int npcID;
        NPC npcActor = null;
        switch (eventID)
        {
        case "REQ_Agent_ImplantVariable": {
            // The agent is the talk's own identity; the actor argument plays no part in this
            // request.
            OnReqImplantVariable(blackboard, talk.identity.instanceID, paramExpr);
            break;
        }
        case "REQ_NPC_DiscardInRange": {
                npcActor = GetNPCActor(actor, talk);
                npcActor.GetComponent<Talk>().DiscardInRange();
                break;
            }
        case "REQ_Player_ResetMove": {
                AvatarManager.Instance.GetPlayerCharacter().ResetMove();
                break;
            }
        case "REQ_Player_StopMove": {
                AvatarManager.Instance.GetPlayerCharacter().StandInPlace();
                break;
            }
        case "REQ_Player_Follow": {
                npcActor = GetNPCActor(eventParam.GetString(0), talk);
                AvatarManager.Instance.GetPlayerCharacter().Follow(npcActor.gameObject);
                break;
            }
        case "REQ_Player_SetTeleportLink": {
                npcID = eventParam.GetInt(0);
                // Ids of zero or below leave the teleport link as it was.
                if (npcID > 0)
                {
                    npcActor = NPCManager.Instance.GetNPC(npcID);
                    AvatarManager.Instance.GetPlayerCharacter().teleportLink = npcActor.gameObject;
                }
                
                break;
            }
        case "REQ_Player_ClearTeleportLink": {
                AvatarManager.Instance.GetPlayerCharacter().teleportLink = null;
                break;
            }
        // Recognised so that it does not fall through to the unknown-event error.
        case "REQ_Player_TeleportViaDoor": {
                // Do nothing...
                break;
            }
        case "REQ_Player_Speak": {
                DialogManager.Instance.PlayerSpeak(eventParam.GetString(0));
                break;
            }
        case "REQ_Player_Emotion": {
                CharacterHelper.ExpressEmotion(AvatarManager.Instance.GetPlayerCharacter(), eventParam.GetString(0),
                    false);
                break;
            }
        // Recognised so that it does not fall through to the unknown-event error.
        case "REQ_NPC_MeetFirst": {
                // Do nothing
                break;
            }
        case "REQ_NPC_Emotion": {
                CharacterHelper.ExpressEmotion(GetNPCActor(actor, talk), eventParam.GetString(0), false);
                break;
            }
        case "REQ_Friend_StopMove": {
                // Stopping the friend also clears the player's teleport link.
                AvatarManager.Instance.GetPlayerCharacter().teleportLink = null;
                talk.GetComponent<FriendCharacter>().StandInPlace();
                break;
            }
        case "REQ_Friend_Follow": {
                talk.GetComponent<FriendCharacter>().Follow(
                    AvatarManager.Instance.GetPlayerCharacter().gameObject);
                break;
            }
        case "REQ_Player_Idle": {
                AvatarManager.Instance.GetPlayerCharacter().ChangeState(new CharacterStateIdle(), false);
                break;
            }
        case "REQ_NPC_Give": {
                // Cinematic mode is set before the world event goes out with the talk's object as
                // its payload.
                UIManager.Instance.SetCinematicMode(true);
                WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.REQ_NPC_GIVE, talk.gameObject);
                break;
            }
        case "REQ_NPC_Receive": {
                UIManager.Instance.SetCinematicMode(true);
                WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.REQ_NPC_RECEIVE, talk.gameObject);
                break;
            }
        case "REQ_NPC_VisitTown": {
                // Outside your own town the request does nothing.
                if (DataManager.Instance.IsInMyTown())
                {
                    UIManager.Instance.ChangeState(new UIStateGUIView(
                        "Friend Widget", GUIViewOption.Default | GUIViewOption.NoDim
                                                          | GUIViewOption.CloseOnTouchBG, null));
                }

                break;
            }
        case "REQ_NPC_VisitMyTown": {
                UIManager.Instance.ChangeState(
                    new UIStateTownLeave(DataManager.Instance.GetMyAvatar().HomeTownID));
                break;
            }
        case "REQ_Agent_PushState": {
                npcActor = GetNPCActor(actor, talk);
                // Agent states are keyed by the NPC's data id.
                AgentManager.Instance.PushState(npcActor.GetNpcData().id, eventParam.GetString(0));
                break;
            }
        case "REQ_Agent_PopState": {
                npcActor = GetNPCActor(actor, talk);
                AgentManager.Instance.PopState(npcActor.GetNpcData().id);
                break;
            }
        case "REQ_Agent_ChangeState": {
                npcActor = GetNPCActor(actor, talk);
                NTAgentHelper.ChangeState(npcActor.GetNpcData().id, eventParam.GetString(0));
                break;
            }
        default: {
                QCon.LogError("[Dialog] Unknown request event: " + eventID);
                break;
            }
        }
    }

    /// <summary>
    /// Copies a value from the talk's agent into the dialog blackboard. paramExpr must split on
    /// commas into exactly two non-empty parts: a target variable, with every $ removed, and an
    /// expression evaluated on the agent's blackboard. Example: "$gold, count" stores the agent's
    /// count value as gold; an expression containing a comma fails the length check and logs an
    /// error.
    /// </summary>
    private static void OnReqImplantVariable(Blackboard blackboard, InstanceID agentID, string paramExpr)
    {
        string[] splitted = paramExpr.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        if (splitted.Length != 2)
        {
            QCon.LogError("[Dialog] Invalid parameter");
            return;
        }

        AgentData agent = AgentManager.Instance.GetData(agentID);
        IBValue value = agent.blackboard.GetValueFromExpr(splitted[1].Trim());
        blackboard.SetValueAsVar(splitted[0].Replace("$", string.Empty).Trim(), value);
    }
}
