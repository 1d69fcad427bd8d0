/*
 * Runs the naming tutorial scene. Prepare brings the player outdoors, places two NPCs and centers
 * the camera on the player. Play repeats Wiz's dialogue until the avatar's nickname has been
 * changed, sends Wiz to a waypoint and waits for a tutorial save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Reactive;

public class T_ChangeName : TutorialBase, ICutscene  // name tutorial scene
{
    public IEnumerator Prepare()
	{
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            var warp = SceneHelper.FindExitWarp();

            warp.OnWarp();
            yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() &&
                                                !(ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Transition));
        }

        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        yield return NTAgentHelper.WaitUntil(() => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Wiz), new Vector2(-28f, 17f));
        NTAgentHelper.SetPosition(NTAgentHelper.GetAgent(NpcRefID_Pierre), new Vector2(-33f, 10.5f));
        PlayerHelper.LookAt(true, new TargetNpc(NpcRefID_Wiz));

        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);
        yield return new WaitForSeconds(1.0f);
    }

    
    public IEnumerator Play()
    {
        PlayerCharacter playerCharacter = PlayerHelper.GetPlayer();
        AgentData wiz = NTAgentHelper.GetAgent(NpcRefID_Wiz);

        // Waits for the player to be idle and to have arrived before any dialogue.
        yield return NTAgentHelper.WaitUntil(() => playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE);
        yield return PlayerHelper.WaitUntilArrive();

        // The dialogue replays as long as NicknameChangeCount is 0; one change ends the loop, and
        // a count already above 0 skips it.
        while (ManagerBase<DataManager>.Instance.GetMyAvatar().NicknameChangeCount == 0)
        {
            yield return NTAgentHelper.TalkAndWait(wiz, "t13_finish", true, true);
        }

        // The waypoint is named "fixed" and keyed by Wiz's own agent id.
        NTAgentHelper.MoveTo(wiz, true, true, new TargetWaypoint("fixed", (int)wiz.agentID.id), 0f);

        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () =>
        {
            isLock = false;
        });
        // Completes only after the save callback clears isLock.
        yield return NTAgentHelper.WaitUntil(() => !isLock);
    }
}
