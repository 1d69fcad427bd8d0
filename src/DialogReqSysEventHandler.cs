/*
 * Handles REQ_Timer_ and REQ_Sys_ request events; Process has only a default case, so every ID
 * routed here is logged as an unknown request.
 */
using BehaviorTree;
using UnityEngine;
using Talkative;

public class DialogReqSysEventHandler
{
    /// <summary>
    /// Resolves actors the same way as DialogManager.GetNPCActor.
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
        switch (eventID)
        {
        default: {
                QCon.LogError("[Dialog] Unknown request event: " + eventID);
                break;
            }
        }
    }
}
