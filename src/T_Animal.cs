/*
 * Tutorial script featuring the Pierre NPC agent and an animal. Prepare warps outdoors when
 * indoors and waits until the transition is over. Play runs its steps only when an animal
 * controller exists: it places the animal at a fixed spot, turns it toward Pierre, plays a movie,
 * points at the animal until the UI enters the KickAnimal state and waits for the basic state
 * before Pierre's closing line and walk back. The tutorial is saved as closed either way.
 */
using UnityEngine;
using System.Collections;
using Core;

public class T_Animal : TutorialBase, ICutscene
{
    #region ICutscene implement

    public bool GetPlayerSpawnPointOnGameStart(out Vector3 pos, out Vector3 eulerAngles)
    {
        pos = Vector3.zero;
        eulerAngles = Vector3.zero;
        return true;
    }


    public IEnumerator Prepare()
    {
        if (!ManagerBase<DataManager>.Instance.IsOutdoor())
        {
            // 인도어에 있다면 아웃도어로 이동
            Warp warp = SceneHelper.FindExitWarp();
            warp.OnWarp();

            yield return NTAgentHelper.WaitUntil(() => ManagerBase<DataManager>.Instance.IsOutdoor() && ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Transition);
        }
    }

    public IEnumerator Play()
    {
        var animalCtrl = ManagerBase<AnimalManager>.Instance.GetAnimalController();
        if (animalCtrl != null)
        {
            var pierre = NTAgentHelper.GetAgent(NpcRefID_Pierre);

            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);

            yield return new WaitForSeconds(2f);

            yield return NTAgentHelper.TalkAndWait(pierre, "g_animal_help", false);

            animalCtrl.UpdateIdleStateForce();

            // The same spot is written three ways, grid data, transform and 2D physics position:
            // grid (-5, 50) is world x -5, z 50, and the Vector2 carries x and z. Change all three
            // together.
            animalCtrl.GetData().GridPos = new GridPos(-5, 50);
            animalCtrl.AnimalObject.transform.position = new Vector3(-5f, 0f, 50f);
            animalCtrl.AnimalObject.GetComponent<PhysicalObject>().SetPosition(new Vector2(-5f, 50f));

            // The animal heads toward Pierre while Pierre looks at the spot "-5,50" where it was
            // placed.
            animalCtrl.AnimalObject.GetComponent<PhysicalObject>().UpdateTargetPosition(pierre.character.transform.position);
            NTAgentHelper.LookAt(pierre, false, new Reactive.TargetPos("-5,50"));

            yield return new WaitForSeconds(1);

            animalCtrl.UpdateIdleStateForce();

            yield return NTAgentHelper.PlayAndWait(StartMovie(GetType().Name));
            // The arrow stays on the animal until the UI enters KickAnimal, and the next line
            // waits until that state ends.
            yield return NTAgentHelper.ShowArrowBackAndWait(animalCtrl.AnimalObject, () => ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.KickAnimal);
            yield return new WaitUntil(() => ManagerBase<UIManager>.Instance.IsBasicState());
            
            GameManager.Scene.CameraController.SetLookAtTarget(PlayerHelper.GetPlayer().transform);

            yield return NTAgentHelper.TalkAndWait(pierre, "g_animal_thanks");
            NTAgentHelper.MoveTo(pierre, true, true, new Reactive.TargetWaypoint("fixed", (int)pierre.agentID.id));            
        }

        // Runs whether or not an animal controller was found, so the tutorial is closed even when
        // the steps above were skipped.
        bool isLock = true;
        NetworkHelper.SendTutorialSave(0, QuavaRix.TutorialState.Closed, () => isLock = false);

        yield return NTAgentHelper.WaitUntil(() => !isLock);
    }
    #endregion
}
