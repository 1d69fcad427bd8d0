using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Talkative;
using BehaviorTree;
using QuavaRix.Blueprint;


/// <summary>
/// NPC 마다 붙어있음. 대사 관리, 실행 요청
/// 대사 표시 또는 트리거 동작에 대한 이벤트 매칭은
/// DialogManager 를 참조하세요.
/// </summary>
public class Talk : MonoBehaviour
{
    public Identity identity;
    public PhysicalObject actor;

    private bool isTrackingPlayer;
    private CharacterBase playerCharacter;
    private DialogTriggerStatus lastInRangeBubbleTalk;

    private Blackboard blackboard = new Blackboard();

    private List<Talkative.DialogResource> resources = new List<Talkative.DialogResource>();
    private List<DialogTriggerStatus> dialogTriggers = new List<DialogTriggerStatus>();
    /// <summary>
    /// Talk 가 생성될때마다 cache 를 확인하여 없는 경우 생성한다. 따라서 부모 개체가 비활성화될때 쓰레기 처리해줌.
    /// </summary>
    private bool resourceExpired = true;
    private bool loaded = false;

    /// <summary>
    /// Local 변수를 지속 저장하고 제공
    /// </summary>
    public BehaviorTree.Blackboard Blackboard
    {
        get { return blackboard; }
    }

    /// <summary>
    /// st_trigger 설정에서 EventID 로 나열된 Event 들의 비트플래그
    /// </summary>
    public EventBits EventBitMask
    {
        get;
        set;
    }

    /// <summary>
    /// dialogFieldID 가 0 이 아닌 npc 가 마지막으로 대사를 표시한 시간<br/>
    /// 다른 npc 가 연속으로 이야기를 이어가는 경우 ApplyInterval 에서 체크됨
    /// </summary>
    public float LastTalkTime
    {
        get;
        set;
    }

    private void Start()
    {
        if (GameManager.IsMapToolMode())
        {
            return;
        }
        identity = GetComponent<Identity>();
        actor = GetComponent<PhysicalObject>();

        EventBitMask = EventBits.NONE;

        resources.Clear();
        dialogTriggers.Clear();
        blackboard.Clear();

        LastTalkTime = Time.time;
        lastInRangeBubbleTalk = null;

        // Load Dialog Resources
        if (identity.instanceID.idType == IdentifierType.Avatar)
        {
            if (ManagerBase<DataManager>.Instance.GetMyAvatarID() == identity.instanceID.id)
            {
                AddDialogResource("Player");
            }
            else
            {
                AddDialogResource("Friend");
            }
        }
        else if (identity.instanceID.idType == IdentifierType.Npc)
        {
            if (identity.refID == 0)
            {
                QCon.LogError("RefID is invalid");
                return;
            }
            Npc npc = BlueprintStorage.Instance.Tables.Npc[identity.refID];
            if(npc==null)
            {
                QCon.LogError("Cannot find Npc QuavaRix.Blueprint. RefID=" + identity.refID);
                return;
            }
            List<string> dialogFiles = npc.DialogFiles;
            if (dialogFiles != null)
            {
                foreach (var cv in dialogFiles)
                {
                    if (string.IsNullOrEmpty(cv) == false)
                    {
                        AddDialogResource(cv);
                    }
                }
            }
        }
        else if (identity.instanceID.idType == IdentifierType.Talktree)
        {
            AddDialogResource("TalkTree");
        }
        else
        {
            AddDialogResource("System");
        }

        if (resources.Count > 0)
        {
            MakeTriggerStatusList();
            SetStaticVariables();
            ExecuteInitializers();

            ManagerBase<DialogManager>.Instance.AddTalk(this);
        }

        resourceExpired = false;
        loaded = true;
    }

    void OnEnable()
    {
        if (loaded && resourceExpired)
        {
            Start();
        }
        if (isTrackingPlayer)
        {
            DiscardInRange();
        }
    }

    private void OnDisable()
    {
        if (GameManager.IsTownScene() == false)
        {
            return;
        }
        if (loaded == false)
        {
            return;
        }

        if (resourceExpired == false)
        {
            if (resources.Count > 0)
            {
                ManagerBase<DialogManager>.Instance.RemoveTalk(this);
            }
            resourceExpired = true;
        }
    }

    public void AddDialogResource(string resourceName)
    {
        if (DialogStorage.Instance.Contains(resourceName))
        {
            resources.Add(DialogStorage.Instance.GetDialog(resourceName));
        }
        else
        {
            Talkative.DialogResource res = DialogStorage.Instance.Load(resourceName);
            if (res != null)
            {
                resources.Add(res);
            }
            else
            {
                QCon.LogWarning("Cannot load dialog resource: " + resourceName);
            }
        }
    }

    public void Refresh()
    {
        if (loaded == false)
        {
            return;
        }
        if (resourceExpired)
        {
            return;
        }

        ManagerBase<DialogManager>.Instance.RemoveTalk(this);
        MakeTriggerStatusList();
        ManagerBase<DialogManager>.Instance.AddTalk(this);
    }

    void MakeTriggerStatusList()
    {
        dialogTriggers.Clear();
        EventBitMask = EventBits.NONE;

        // Make List
        foreach (Talkative.DialogResource res in resources)
        {
            foreach (Talkative.TriggerNode triggerNode in res.Triggers)
            {
                DialogTriggerStatus status = new DialogTriggerStatus(triggerNode);
                dialogTriggers.Add(status);
                EventBitMask |= status.EventBitMask;
            }
        }

        // higher priority first
        dialogTriggers.Sort(delegate(DialogTriggerStatus lhs, DialogTriggerStatus rhs)
        {
            return (rhs.Priority - lhs.Priority);
        });
    }

    void SetStaticVariables()
    {
        blackboard.SetStaticVar("NpcRef", new NpcRefVariable());            // NPC 대사 참조
        blackboard.SetStaticVar("BuildingRef", new BuildingRefVariable());  // Building 대사 참조
        blackboard.SetStaticVar("GameConfig", new GameConfigVariable());    // g_Config 값 참조
        blackboard.SetStaticVar("String", new StringDictionaryVariable());  // 완성된 Dict 에서 해당하는 string 을 리턴
        blackboard.SetStaticVar("Logic", new LogicVariable());              // 변수의 등식 검사
        blackboard.SetStaticVar("Math", new MathVariable());                // 포맷 스트링을 이용한 숫자 변환(ex: 0~9 => n > 99 ? 0 : n/10)
        blackboard.SetStaticVar("DateTime", new DateTimeVariable());        // 진행된 날짜 비교
        blackboard.SetStaticVar("World", new WorldSceneVariable());         // WorldScene 관련 변수
        blackboard.SetStaticVar("Town", new TownVariable());
        blackboard.SetStaticVar("Player", new CharacterVariable(ManagerBase<AvatarManager>.Instance.GetMyAvatar().Identity, ManagerBase<AvatarManager>.Instance.GetMyAvatar().Character));    // 플레이어 캐릭터(대사 재생중에는 평가되지 않음)
        blackboard.SetStaticVar("MyAvatar", new AvatarDataVariable(ManagerBase<DataManager>.Instance.GetMyAvatar()));                  // Model.Avatar.Avatar 클래스(대사 재생중에는 평가되지 않음)
        blackboard.SetStaticVar("Perception", new PerceptionVariable(this));// 본인(경비병의 경계심 같은 것을 가져올때 하는 용도)
#if USE_NEW_AVATAR_SYSTEM
        blackboard.SetStaticVar("LocalUserCharacter", new LocalUserCharacterVariable(ManagerBase<AvatarManager>.Instance.GetMyAvatar()));
#else
        blackboard.SetStaticVar("LocalUserCharacter", new LocalUserCharacterVariable());
#endif
        blackboard.SetStaticVar("NpcMgr", new NpcManagerVariable());        // NPCManager
    }

    void ExecuteInitializers()
    {
        // Execute all Initializers
        foreach (DialogResource resource in resources)
        {
            foreach (InitializerNode node in resource.Initializers)
            {
                ExecuteInitializerNode(node);
            }
        }
    }

    void ExecuteInitializerNode(InitializerNode node)
    {
        DialogContext context = DialogExecutor.CreateContext(node);
        context.Blackboard = Blackboard;

        FlowControl result = DialogExecutor.Run(context);
        switch (result)
        {
            case FlowControl.Return:
                QCon.LogError("[" + name + "] DialogException : " + context.message);
                break;
            case FlowControl.Finish:
                break;
            default:
                QCon.LogError("[" + name + "] DialogException : Unexpected flow ctrl=" + result);
                break;
        }
    }

    public Node FindNode(Node currentRoot, string refID)
    {
        Node foundNode = null;

        if (refID.StartsWith("#"))
        {
            bool done = false;
            do
            {
                switch (currentRoot.Name)
                {
                    case "Trigger":
                    case "Dialog":
                    case "BubbleTalk":
                        done = true;
                        break;
                }
                if (!done)
                {
                    currentRoot = currentRoot.Parent;
                }
            } while (!done);
            foundNode = DialogExecutor.FindNode(currentRoot, refID.Substring(1));
            if (foundNode != null)
            {
                return foundNode;
            }
            QCon.LogError("Cannot find RefID=" + refID + " in " + identity.GetUIName() + "'s resources");
        }
        else
        {
            for (int i = 0; i < resources.Count; i++)
            {
                Talkative.DialogResource res = resources[i];
                foundNode = DialogExecutor.FindNode(res.Root, refID);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }

            QCon.LogError("Cannot find RefID=" + refID + " in " + identity.GetUIName() + "'s resources");
        }

        return null;
    }

    public bool HasChance(DialogEventStorage triggeredEvents, bool onlyForcedTrigger, ref List<DialogTriggerStatus> matchedTriggers)
    {
        bool dialogNow = ManagerBase<DialogManager>.Instance.DialogNow;

        for (int i = 0; i < dialogTriggers.Count; i++)
        {
            DialogTriggerStatus status = dialogTriggers[i];

            if ((triggeredEvents.EventBits & status.EventBitMask) == EventBits.NONE)
            {
                continue;
            }

            bool isNpc = ((status.EventBitMask & EventBits.ANY_ACTION) > 0);

            if (isNpc && (dialogNow || (LastTalkTime + GameConfig.TalkInterval > Time.time)))
            {
                continue;
            }

            //트리거상태가 거리판정에 따른 말풍선 이벤트이고 같은 상태의 트리거가 중복 실행되지 않도록
            if (lastInRangeBubbleTalk != null && lastInRangeBubbleTalk == status) continue;

            if (onlyForcedTrigger)
            {
                // 토크트리의 고정 우선도가 50 미만인 경우 제거
                if (status.triggerNode.EventPriority < 50)
                {
                    continue;
                }
            }

            IBVariable target = null;
            IBVariable evtVar = null;
            EventBase evt = null;
            bool rt = DialogTriggerChecker.TestWaitCondition(triggeredEvents, status.EventBitMask, status, this, ref evt, false, ref evtVar, ref target);
            if (rt)
            {
                if (status.CanTrigger())
                {
                    matchedTriggers.Add(status);
                }
            }
        }
        return matchedTriggers.Count > 0;
    }

    public void TrackPlayerInRange(DialogTriggerStatus triggerStatus)
    {
        //행동을 취한 NPC에 한하여 실행
        lastInRangeBubbleTalk = triggerStatus;

        if (resources.Count > 0)
        {
            playerCharacter = ManagerBase<AvatarManager>.Instance.GetMyAvatar().Character as PlayerCharacter;
            if (isTrackingPlayer == false)
            {
                isTrackingPlayer = true;
                StartCoroutine(TrackingPlayerInRange());
            }
        }
    }

    /// <summary>
    /// 게임을 접속했을 때와 플레이어와 가까워질 때만 판단해서 실행(이동하는 npc가 판단)
    /// why?: 플레이어가 근처에 이미 있으면 OnTriggerEnter가 실행이 되지 않기 때문!!!!!!
    /// </summary>
    private IEnumerator TrackingPlayerInRange()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(GameConfig.TalkTrackingInterval);
            var gridDistance = playerCharacter.CurrentGridPos.Distance(actor.CurrentGridPos);
            if (gridDistance > GameConfig.TalkOutOfRangeDistance)
            {
                DiscardInRange();

                ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.CHARACTER_PLAYER_OUT_OF_RANGE,
                    new object[] {gameObject});
                break;
            }
        }
    }

    public void DiscardInRange()
    {
        lastInRangeBubbleTalk = null; //최근 트리거 없음
        isTrackingPlayer = false; //코루틴 비활성화
    }
}
