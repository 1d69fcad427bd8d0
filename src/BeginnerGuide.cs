/*
 * Points one follow-arrow widget at the next chore for a low-level player in their own town, and
 * removes it once the player taps that chore. Update searches only while the UI is in the Normal
 * state, no arrow is shown and the tap cooldown has passed; it tries each guide type in enum order
 * through CheckType and stops at the first one that finds a target. The OnClick methods are called
 * from elsewhere and clear the arrow only when they match the type CheckType recorded. Static
 * methods keep a single instance, and world events enable, disable or destroy it.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using System;
using Core;

public class BeginnerGuide : MonoBehaviour , EventListener
{
    /// <summary>
    /// Highest avatar level that still gets the guide: SpawnBeginnerGuide refuses above it and
    /// OnLevelUp destroys the guide past it, so reaching level 7 keeps it and level 8 removes it.
    /// </summary>
    private const int LOCK_LEVEL = 7;

    /// <summary>
    /// The numeric order of these values is the search priority in Update. UNDEFINED matches no
    /// case in CheckType and means no target is waiting for a tap.
    /// </summary>
    private enum E_BEGINNER_GUIDE
    {
        UNDEFINED = 0,
        BOARD_ORDER_COLLECT,
        BOARD_ORDER_SUPPLY,
        FACTORY_COLLECT,
        CROP_HAVEST,
        LIVESTOCK_COLLECT,
        CROP_SEED,
        LIVESTOCK_FEED,
        TALK_TREE
    }

    private static BeginnerGuide _beginnerGuide;
    /// <summary>
    /// Earliest time Update may search again. It starts at the default DateTime, so the first
    /// search runs at once, and OnClickTarget pushes it 10 seconds ahead.
    /// </summary>
    private DateTime nextShowTime;
    /// <summary>
    /// Type of the arrow last shown; the OnClick methods compare against it so a tap on an
    /// unrelated object leaves the arrow in place.
    /// </summary>
    private E_BEGINNER_GUIDE currentType;
    /// <summary>
    /// Ranch chosen by the last livestock check; OnClickRanch accepts only a tap on this ID and
    /// then resets it to 0.
    /// </summary>
    private long ranchId;

    private ArrowWidget arrowWidget;

	private void Start () 
    {
        // Registers for world events so OnMessage can toggle the guide on scene and town changes
        // and remove it on level-up.
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        // OnMessage disabling the component lands here, so leaving the own town or going indoors
        // also hides the arrow; the search resumes once re-enabled.
        if (arrowWidget != null)
        {
            arrowWidget.Hide();
            arrowWidget = null;
        }
    }

	private void Update () 
    {
        // In any UI state other than Normal the arrow is hidden instead of searched for.
        bool isNormalState = ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal;

        if (isNormalState)
        {
            if (arrowWidget == null)
            {
                if (DateTime.Now > nextShowTime)
                {
                    // Enum.GetValues returns the values sorted by number, so BOARD_ORDER_COLLECT
                    // is tried first and TALK_TREE last; a found target sets arrowWidget, which
                    // ends the loop.
                    foreach (E_BEGINNER_GUIDE type in Enum.GetValues(typeof(E_BEGINNER_GUIDE)))
                    {
                        CheckType(type);
                        if (arrowWidget != null) break;
                    }
                }
            }
        }
        else
        {
            if (arrowWidget != null)
            {
                arrowWidget.Hide();
                arrowWidget = null;
            }
        }
	}

    /// <summary>
    /// 파랑 화살표 UI 표시를 위한 대상체(UI 또는 데코)를 찾음
    /// </summary>
    private void CheckType(E_BEGINNER_GUIDE type)
    {
        GameObject target = null;

        switch (type)
        {
            case E_BEGINNER_GUIDE.BOARD_ORDER_COLLECT:
                // Both board cases also require DeliveringOrder to be null, so no board arrow
                // appears while an order is being delivered.
                BoardOrderItemData deliveredOrder = ManagerBase<DataManager>.Instance.GetMyAvatar().GetDeliveredOrder();
                if (deliveredOrder != null)
                {
                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder == null)
                    {
                        target = GameManager.Scene.Ground.GetComponent<Ground>().hotAirBalloon.gameObject;
                    }
                }
                break;
            case E_BEGINNER_GUIDE.BOARD_ORDER_SUPPLY:
                if (ManagerBase<DataManager>.Instance.GetMyAvatar().GetDeliverableOrder() != null)
                {
                    if(ManagerBase<DataManager>.Instance.GetMyAvatar().DeliveringOrder == null)
                    {
                        target = GameManager.Scene.Ground.GetComponent<Ground>().orderBoard.gameObject;
                    }
                }
                break;
            case E_BEGINNER_GUIDE.FACTORY_COLLECT:
                // The loop does not break, so with several finished factories the last one in
                // enumeration order that has a controller becomes the target.
                foreach (var data in ManagerBase<DataManager>.Instance.GetFactoryList())
                {
                    if (data.Value.HasCompleteProduct())
                    {
                        FactoryController fatoryController = ManagerBase<FactoryManager>.Instance.FindController(data.Value.FactoryID);
                        if (fatoryController != null)
                        {
                            target = fatoryController.GetGameObject();
                        }
                    }
                }
                break;
            case E_BEGINNER_GUIDE.CROP_HAVEST:
                FarmController hasCropFarm = ManagerBase<FarmManager>.Instance.FindController(obj =>
                    {
                        return obj.GetData().HasCrop() && obj.GetData().CanHavest();
                    });

                if(hasCropFarm != null)
                {
                    target = hasCropFarm.GetGameObject();
                }
                break;
            case E_BEGINNER_GUIDE.CROP_SEED:
                FarmController plantCropFarm = ManagerBase<FarmManager>.Instance.FindController(obj =>
                    {
                        // Any empty field qualifies, but because CROP_SEED comes after
                        // LIVESTOCK_COLLECT it is tried only when no ranch has produce.
                        return !obj.GetData().HasCrop();
                    });

                if(plantCropFarm != null)
                {
                    target = plantCropFarm.GetGameObject();
                }
                break;
            case E_BEGINNER_GUIDE.LIVESTOCK_COLLECT:
                RanchController ranchCtrl = ManagerBase<RanchManager>.Instance.FindController(obj => { return obj.GetData().CalcLivestockCountHasProduct() > 0; });
                if (ranchCtrl != null)
                {
                    target = ranchCtrl.GetGameObject();
                    // The ranch ID is stored with the target so OnClickRanch can match the tap to
                    // this ranch.
                    ranchId = ranchCtrl.ID.id;
                }
                break;
            case E_BEGINNER_GUIDE.LIVESTOCK_FEED:
                RanchController ranchCtrl1 = ManagerBase<RanchManager>.Instance.FindController(obj => { return obj.GetData().CalcHungryLivestockCount() > 0; });
                if (ranchCtrl1 != null)
                {
                    int itemRefID = 0;

                    // Each ranch type maps to one fixed item reference ID, and a type without a
                    // case leaves it 0. A hungry ranch gets an arrow only when the storage lookup
                    // for that ID returns more than zero.
                    switch (ranchCtrl1.GetData().RanchRef.Type)
                    {
                        case RanchType.Egg:
                            itemRefID = 20119;
                            break;
                        case RanchType.Milk:
                            itemRefID = 20122;
                            break;
                        case RanchType.Pork:
                            itemRefID = 20257;
                            break;
                    }

                    if (ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.FindItemByRefID(itemRefID, null) > 0)
                    {
                        target = ranchCtrl1.GetGameObject();
                        ranchId = ranchCtrl1.ID.id;
                    }
                }
                break;
            case E_BEGINNER_GUIDE.TALK_TREE:
                GameObject talkTree = GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().talkTree;
                if (talkTree != null && talkTree.GetComponent<Talktree>().HasBird())
                {
                    target = talkTree;
                }
                break;
        }

        if (target != null)
        {
            // The widget follows the target's transform through TFollowObject; currentType changes
            // only here, when an arrow actually appears.
            arrowWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Touch Arrow Back Widget") as ArrowWidget;
            arrowWidget.GetComponent<TFollowObject>().target = target.transform;

            currentType = type;
        }
    }

    #region onClick
    /// <summary>
    /// 게시판 버튼을 눌렀을 때 호출
    /// </summary>
    public void OnClickBoardOrder()
    {
        switch (currentType)
        {
            case E_BEGINNER_GUIDE.BOARD_ORDER_COLLECT:
            case E_BEGINNER_GUIDE.BOARD_ORDER_SUPPLY:
                OnClickTarget();
                break;
        }
    }
    /// <summary>
    /// 밭을 눌렀을 때 호출
    /// </summary>
    public void OnClickFarm()
    {
        switch (currentType)
        {
            case E_BEGINNER_GUIDE.CROP_HAVEST:
            case E_BEGINNER_GUIDE.CROP_SEED:
                OnClickTarget();
                break;
        }
    }
    /// <summary>
    /// 목장을 눌렀을 때 호출
    /// </summary>
    public void OnClickRanch(long ranchId)
    {
        switch (currentType)
        {
            case E_BEGINNER_GUIDE.LIVESTOCK_COLLECT:
            case E_BEGINNER_GUIDE.LIVESTOCK_FEED:
                if (ranchId == this.ranchId)
                {
                    OnClickTarget();
                    this.ranchId = 0;
                }
                break;
        }
    }
    /// <summary>
    /// 나무를 눌렀을 때 호출
    /// </summary>
    public void OnClickTalkTree()
    {
        switch (currentType)
        {
            case E_BEGINNER_GUIDE.TALK_TREE:
                OnClickTarget();
                break;
        }
    }

    private void OnClickTarget()
    {
        // The 10-second delay keeps Update from putting an arrow back right after a tap.
        nextShowTime = DateTime.Now.AddSeconds(10.0);

        if (arrowWidget != null)
        {
            arrowWidget.Hide();
            arrowWidget = null;
        }

        // 대상체를 클릭했으므로 현재 타입 초기화
        currentType = E_BEGINNER_GUIDE.UNDEFINED;
    }

    #endregion onClick

    #region Static Function
    public static BeginnerGuide GetBeginnerGuide()
    {
        return _beginnerGuide;
    }

    public static void SpawnBeginnerGuide()
    {
        // These conditions are checked only at spawn; later changes are handled by OnMessage and
        // OnLevelUp.
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().Level > LOCK_LEVEL
            || ManagerBase<UIManager>.Instance.HasTutorial()
            || !ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            // 레벨이 너무 높거나, 튜토리얼 중이거나, 내 마을이 아닐때는 만들지 않음.
            return; 
        }

        if (_beginnerGuide == null)
        {
            // A fresh GameObject named "Beginner Guide" gets this component through GOHelper, and
            // its Start then registers for world events.
            _beginnerGuide = GOHelper.GetComponent<BeginnerGuide>(new GameObject { name = "Beginner Guide" });
        }
    }

    public static void DestroyBeginnerGuide()
    {
        if (_beginnerGuide != null)
        {
            // Unity destroys the object at the end of the frame, but the field is cleared at once
            // so GetBeginnerGuide returns null from here on.
            Destroy(_beginnerGuide.gameObject);
            _beginnerGuide = null;
        }
    }
    #endregion
    
    #region EventListener

    public bool OnMessage(EventBase msg)
    {
        WorldEvent evt = msg as WorldEvent;
        if (evt != null)
        {
            E_WORLD_EVENT eventType = (E_WORLD_EVENT)evt.MsgType;

            switch (eventType)
            {
                case E_WORLD_EVENT.SCENE_CHANGED:
                case E_WORLD_EVENT.TOWN_CONFIGURED:
                    {
                        // The guide runs only in the own town and outdoors; setting enabled to
                        // false triggers OnDisable, which hides the arrow.
                        if (ManagerBase<DataManager>.Instance.IsInMyTown() && ManagerBase<DataManager>.Instance.IsOutdoor())
                        {
                            if (_beginnerGuide != null)
                            {
                                _beginnerGuide.enabled = true;
                            }
                        }
                        else
                        {
                            if (_beginnerGuide != null)
                            {
                                _beginnerGuide.enabled = false;
                            }
                        }
                    }
                    break;

                case E_WORLD_EVENT.PLAYER_LEVEL_UP:
                    {
                        // The first event parameter is unboxed as a short before the level check.
                        short level = (short)evt.GetParam(0);
                        {
                            OnLevelUp(level);
                        }
                    }
                    break;
            }
        }

        return false;
    }
    #endregion
    
    private void OnLevelUp(short level)
    {
        if (level > LOCK_LEVEL)
        {
            DestroyBeginnerGuide();
        }
    }
}
