/*
 * Handles REQ_UI_ and REQ_Dialog_ request events: showing or hiding widgets by name, switching
 * cinematic mode, stopping the running dialog, and opening the road shop and board order views.
 * Parameters come from an EventParam built on the dialog's blackboard, and unknown IDs are logged
 * as errors.
 */
using BehaviorTree;
using Talkative;
using UnityEngine;

public class DialogReqUIEventHandler
{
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

    public static void Process(string eventID, string actor, string paramExpr, Blackboard blackboard, Talk talk) {
        EventParam eventParam = new EventParam(paramExpr, blackboard);
        switch (eventID) {
        case "REQ_UI_ShowWidget":
            WidgetManager.Instance.ShowWidget(eventParam.GetString(0));
            break;
        case "REQ_UI_HideWidget":
            WidgetManager.Instance.HideWidget(eventParam.GetString(0));
            break;
        case "REQ_UI_CinematicMode":
            UIManager.Instance.SetCinematicMode(true);
            break;
        case "REQ_UI_BasicMode":
            UIManager.Instance.SetCinematicMode(false);
            // Leaving cinematic mode also returns the UI to its basic state, but only when the
            // running dialog is modeless.
            if (DialogManager.Instance.Current is ModelessTalkDialog)
                UIManager.Instance.ChangeToBasicState();
            break;
        case "REQ_Dialog_Stop":
            // Close ends the dialog from inside its own update, which is why DialogManager.Update
            // checks current again after OnUpdate.
            DialogManager.Instance.Close();
            break;
        case "REQ_Dialog_SetActionPermitLevel":
                OnDialogSetActionPermitLevel(eventParam);
                break;
        case "REQ_UI_OpenRoadShop":
            UIManager.Instance.ChangeState(new UIStateGUIView("RoadShop Widget", GUIViewOption.Default, null));
            break;
        case "REQ_UI_OpenBoardOrder":
            UIManager.Instance.ChangeState(new UIStateGUIView("Board Order Widget", GUIViewOption.Default, null));
            break;
        default:
            QCon.LogError("[Dialog] Unknown request event: " + eventID);
            break;
        }
    }

    public static void OnDialogSetActionPermitLevel(EventParam param)
    {
    }
}
