/*
 * Runs the opening greeting cutscene. Prepare warps the player outdoors if needed. Play follows
 * the player with the camera, waits until the player is idle, and sends the player and James to
 * nearby points. Once both have arrived, James says the t0_greet line, and Play then sends a
 * closed tutorial save and waits for its callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using Reactive;
using Vector3 = UnityEngine.Vector3;

public class T_GreetJames : TutorialBase, ICutscene
{
    /// <summary>
    /// Declared with new, so it hides the base method and is only reached through a T_GreetJames
    /// reference. It returns false with zero vectors.
    /// </summary>
    public new bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return false;
    }

    public IEnumerator Prepare()
    {
        if(DataManager.Instance.IsOutdoor() == false)
        {
            var warp = SceneHelper.FindExitWarp();
            warp.OnWarp();

            yield return NTAgentHelper.WaitUntil(() => DataManager.Instance.IsOutdoor() && UIManager.Instance.GetCurrentState() != UIState.Transition);
        }

        yield break;
    }

    public IEnumerator Play()
    {
        var playerCharacter = PlayerHelper.GetPlayer();
        GameManager.Scene.CameraController.SetLookAtTarget(playerCharacter.transform);

        //점프중에 튜토리얼이 시작되면 캐릭터가 대기상태가 아닐수 있으므로 Idle상태가 될때까지 대기한다.
        yield return NTAgentHelper.WaitUntil(() => (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE));

        // 플레이어 이동경로 이동
        PlayerHelper.MoveTo(true, new TargetPos(-17.2f, -21f));

        // james 이동
        var james = NTAgentHelper.GetAgent(NpcRefID_TrainStation);
        // James's arrival is awaited before the player's, so the talk starts only after both have
        // stopped.
        NTAgentHelper.MoveTo(james, false, true, new TargetPos(-16f, -20.5f));
        yield return NTAgentHelper.WaitUntilArrive(james, false);

        // 플레이어 도착까지 대기
        yield return PlayerHelper.WaitUntilArrive();

        // james 대화
        yield return NTAgentHelper.TalkAndWait(james, "t0_greet");

        // 완료 신호 보내기
        bool isLock = true;
        // isLock is cleared by the save callback, so Play does not end until the server has
        // answered.
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () => { isLock = false; });
        yield return NTAgentHelper.WaitUntil(() => isLock == false);
    }
}
