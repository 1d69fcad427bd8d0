/*
 * Runs the beauty shop hair designer NPC. A scene change into a beauty shop interior spawns it at
 * the shopkeeper socket, and any other scene despawns it; once spawned, it stands facing the
 * player. Entering the beauty shop UI queues a sequence that walks it to the makeover spot and
 * starts the haircut. Leaving the UI queues a sequence that returns it to its reference indoor
 * position. Each UI event queues a stop of all sequences before the new one, so only the latest
 * sequence runs.
 */
using System.Collections;
using UnityEngine;

public class NTAgentStateHairDesigner_Default : NTAgentHelper, INTAgentState
{
    AgentData agentData;

    public NTAgentStateHairDesigner_Default(AgentData agentData)
    {
        this.agentData = agentData;
    }

    public static string StateID
    {
        get { return "HairDesigner_Default"; }
    }
    public string ID
    {
        get { return StateID; }
    }
    public string GroupID
    {
        get { return string.Empty; }
    }
    public int Level
    {
        get { return 0; }
    }
    public Reactive.EventBits WaitEventMask
    {
        get {
            return Reactive.EventBits.WorldAction
                 | Reactive.EventBits.CharacterAction
                 | Reactive.EventBits.UIAction;
        }
    }

    #region [ Response Functions ]

    void OnCatchSceneChanged()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Catch SceneChanged (Indoor)", ID));

        var beautyShopInteriorCtrl = ManagerBase<InteriorManager>.Instance.FindController<BeautyShopInteriorController>();
        var beautyShopInterior = beautyShopInteriorCtrl.GetGameObject();
        var shopKeeper = beautyShopInterior.transform.Find("SOCK/shopkeeper");
        // The socket's world position is converted to the logic position that spawn targets use.
        var shopKeeperPos = MathFunctions.GetLogicPosByPhysicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), shopKeeper.position);

        NpcData npcData = NPCManager.Instance.GetData(agentData.agentID);
        // The interior ID is built from the BeautyShopInterior type and the NPC's building ID, not
        // read from the current world scene.
        NTAgentHelper.SpawnAtIndoor(agentData, new InstanceID(IdentifierType.BeautyShopInterior, npcData.npcRef.BuildingID), new Reactive.TargetPos(shopKeeperPos.x, shopKeeperPos.y), false);
    }

    void OnCatchSpawned()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Catch Spawned", ID));

        // Faces the player and steps away with a range of 3.
        NTAgentHelper.Stand(agentData, true, true, 3.0f);
    }

    #endregion


    public void OnCatch(EventBase eventData)
    {
        WorldEvent msg = eventData as WorldEvent;
        switch ((E_WORLD_EVENT)msg.MsgType)
        {
            case E_WORLD_EVENT.SCENE_CHANGED:
                if (ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType == IdentifierType.BeautyShopInterior)
                    OnCatchSceneChanged();
                else
                    NTAgentHelper.Despawn(agentData);
                break;

            case E_WORLD_EVENT.CHARACTER_SPAWNED:
                if ((InstanceID)msg.GetParam(0) == agentData.agentID)
                    OnCatchSpawned();
                break;

            case E_WORLD_EVENT.UI_STATE_BEAUTYSHOP_ENTER:
                // Queuing the stop before the start ensures the return sequence cannot run
                // alongside the makeover.
                NTAgentHelper.StopAllSequence(agentData);
                NTAgentHelper.StartSequence(agentData, MoveToMakeover());
                break;

            case E_WORLD_EVENT.UI_STATE_BEAUTYSHOP_LEAVE:
                NTAgentHelper.StopAllSequence(agentData);
                NTAgentHelper.StartSequence(agentData, BackToWelcomeStage());
                break;
        }
    }


    public void OnEnter()
    {
        NTAgentHelper.EnableLog(agentData);
        NTAgentHelper.Log(agentData, string.Format("{0}:Enter", ID));
    }

    public void OnLeave()
    {
        NTAgentHelper.Log(agentData, string.Format("{0}:Leave", ID));
    }

    public void OnUpdate()
    {
    }


    #region [ Coroutines ]

    IEnumerator MoveToMakeover()
    {
        // Perform MoveTo
        NTAgentHelper.MoveTo(agentData, false, true, new Reactive.TargetPos(-2.0f, -0.96f), 0.0f);
        yield return NTAgentHelper.WaitUntilArrive(agentData, true);

        // Perform HairCut Animation
        yield return new WaitForSeconds(1.0f);
        // The haircut state starts one second after arrival, without force.
        agentData.character.ChangeState(new CharacterStateHairCut(), false);
    }

    IEnumerator BackToWelcomeStage()
    {
        // Switching to idle first ends the haircut animation before the walk back. The walk is
        // issued without waiting, so the sequence finishes immediately.
        agentData.character.ChangeState(new CharacterStateIdle(), false);

        var npcData = NPCManager.Instance.GetData(agentData.agentID);
        NTAgentHelper.MoveTo(agentData, false, true, new Reactive.TargetPos(npcData.npcRef.IndoorPos.X, npcData.npcRef.IndoorPos.Y), 0.0f);
        yield break;
    }

    #endregion
}
