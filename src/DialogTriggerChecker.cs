/*
 * Decides whether a dialog trigger's wait node is satisfied by any event recorded for a speaking
 * character. TestWaitCondition intersects the stored event bits with a mask and walks the stored
 * events under each matching flag. It hands each event to HasMatchingEvent, which switches on the
 * node's own EventBitMask and calls one per-category tester. Every tester walks the node's
 * parallel Properties, Operations and Values lists, AND-ing results and stopping at the first
 * failure; unparseable values and unhandled properties count as failures and are mostly logged.
 * When getVar is set, some categories also fill eventVar and targetVar from the matched event's
 * parameters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BehaviorTree;
using Talkative;
using QuavaRix;
using QuavaRix.Blueprint;

public partial class DialogTriggerChecker
{
    /// <summary>
    /// Names that TestWorldActionEventCondition matches with Enum.Parse against a node's ActionType
    /// value. Parsing is case-sensitive, so a value must spell a member exactly. A numeric string
    /// also parses. A value that fails to parse is logged and the property fails.
    /// </summary>
    public enum WorldActionType { TownConfigured, ScenePreparing, SceneChanged }

    /// <summary>
    /// Matched by Enum.Parse in TestUIActionEventCondition, in the same way as WorldActionType.
    /// </summary>
    public enum UIActionType { ButtonPressed, ActionButtonClicked }

    /// <summary>
    /// Matched by Enum.Parse in TestPlayerActionEventCondition. TestPlayerActionEvent produces only
    /// Speak, LevelUp, PhoneAnswered and StepOnTarget from incoming message types.
    /// </summary>
    public enum PlayerActionType { Speak, Talk, StepOnTarget, LevelUp, PhoneAnswered }

    /// <summary>
    /// Unlike the other action enums, these names are compared as strings through TestOperation. A
    /// node can therefore use NotEqual, StartsWith or NotStartsWith against the action name as well
    /// as Equal.
    /// </summary>
    public enum CharacterActionType { ItemPickedUp, ItemDropped, ItemDonated, GiftReceived, GiftGave, Received, Gave, Arrived, DoorOpened, Encountered, Speak, Talk }

    public enum NoPermitActionType { SupplyStuff, TradeStuff }

    /// <summary>
    /// Only logs the offending event bit and property text with the "[Dialog]" prefix. Every caller
    /// still sets its own checkStatus to false after calling it.
    /// </summary>
    private static void PrintError(Talkative.EventBits eventBit, string paramStr)
    {
        QCon.LogError("[Dialog] Invalid parameter: EventBit=" + eventBit + " " + paramStr);
    }

    /// <summary>
    /// value1 is the event-side text and value2 the node's configured text. Equal and NotEqual use
    /// C# string ==, which is ordinal. StartsWith uses the culture-sensitive
    /// String.StartsWith(string). Example: "hello_world" StartsWith "hello" gives true, and
    /// NotStartsWith gives false. A null value1 throws on the StartsWith cases, so callers wrap
    /// calls in try blocks. Operators outside the four handled ones log a warning and return false.
    /// </summary>
    private static bool TestOperation(Talkative.WaitNode.OperationType operation, string value1, string value2)
    {
        switch (operation) {
            case Talkative.WaitNode.OperationType.Equal: return (value1 == value2);
            case Talkative.WaitNode.OperationType.NotEqual: return (value1 != value2);
            case Talkative.WaitNode.OperationType.StartsWith: return value1.StartsWith(value2);
            case Talkative.WaitNode.OperationType.NotStartsWith: return !value1.StartsWith(value2);
            default: QCon.LogWarning("Not implemented operation for string type: " + operation); return false;
        }
    }

    /// <summary>
    /// value1 is the event side and value2 the configured side, so LessThan reads "event value &lt;
    /// node value". Example: value1 3, LessThan, value2 5 gives true; GreaterThanOrEqual gives
    /// false. Other operators, such as StartsWith, log a warning and return false.
    /// </summary>
    private static bool TestOperation(Talkative.WaitNode.OperationType operation, int value1, int value2)
    {
        switch (operation) {
            case Talkative.WaitNode.OperationType.Equal: return (value1 == value2);
            case Talkative.WaitNode.OperationType.NotEqual: return (value1 != value2);
            case Talkative.WaitNode.OperationType.LessThan: return (value1 < value2);
            case Talkative.WaitNode.OperationType.LessThanOrEqual: return (value1 <= value2);
            case Talkative.WaitNode.OperationType.GreaterThan: return (value1 > value2);
            case Talkative.WaitNode.OperationType.GreaterThanOrEqual: return (value1 >= value2);
            default: QCon.LogWarning("Not implemented operation for int type: " + operation); return false;
        }
    }

    /// <summary>
    /// Same six comparisons as the int overload, widened to long. Actor IDs, which come from
    /// InstanceID.id and blackboard long expressions, are compared here.
    /// </summary>
    private static bool TestOperation(Talkative.WaitNode.OperationType operation, long value1, long value2)
    {
        switch (operation) {
            case Talkative.WaitNode.OperationType.Equal: return (value1 == value2);
            case Talkative.WaitNode.OperationType.NotEqual: return (value1 != value2);
            case Talkative.WaitNode.OperationType.LessThan: return (value1 < value2);
            case Talkative.WaitNode.OperationType.LessThanOrEqual: return (value1 <= value2);
            case Talkative.WaitNode.OperationType.GreaterThan: return (value1 > value2);
            case Talkative.WaitNode.OperationType.GreaterThanOrEqual: return (value1 >= value2);
            default: QCon.LogWarning("Not implemented operation for long type: " + operation); return false;
        }
    }

    /// <summary>
    /// Equal truncates every coordinate toward zero before comparing. Example: position (2.9, -0.5)
    /// equals target (2, 0, any), because (int)-0.5 is 0. DistanceInRange uses targetPos.z as a
    /// radius. The Vector3 converts implicitly to a Vector2 for the distance, dropping z. Example:
    /// position (0,0) and target (3,4,5) give distance 5, which is &lt;= 5, so true.
    /// </summary>
    private static bool TestOperation(Talkative.WaitNode.OperationType operation, UnityEngine.Vector2 position, UnityEngine.Vector3 targetPos)
    {
        switch (operation) {
            case Talkative.WaitNode.OperationType.Equal: return ((int)position.x == (int)targetPos.x && (int)position.y == (int)targetPos.y);
            case Talkative.WaitNode.OperationType.DistanceInRange: return UnityEngine.Vector2.Distance(position, targetPos) <= targetPos.z;
            default: QCon.LogWarning("Not implemented operation for position type: " + operation); return false;
        }
    }

    /// <summary>
    /// Equal and True both return the flag unchanged, and False negates it. The town checks pass
    /// either IsInMyTown() or its negation here, so an IsNotInMyTown property with the False
    /// operator passes when the player is in town.
    /// </summary>
    private static bool TestOperation(Talkative.WaitNode.OperationType operation, bool value)
    {
        switch (operation) {
            case Talkative.WaitNode.OperationType.Equal:
            case Talkative.WaitNode.OperationType.True: return value;
            case Talkative.WaitNode.OperationType.False: return !value;
            default: QCon.LogWarning("Not implemented operation for string type: " + operation); return false;
        }
    }

    /// <summary>
    /// Because T is constrained only to class, == here is reference equality, and any overloaded
    /// operator on T is ignored. Only Equal and NotEqual are supported. Used to compare two
    /// CharacterBase references.
    /// </summary>
    private static bool TestOperation<T>(Talkative.WaitNode.OperationType operation, T value1, T value2) where T : class
    {
        switch (operation) {
            case Talkative.WaitNode.OperationType.Equal: return (value1 == value2);
            case Talkative.WaitNode.OperationType.NotEqual: return (value1 != value2);
            default: QCon.LogWarning("Not implemented operation for type: " + operation); return false;
        }
    }

    /// <summary>
    /// Returns true on the first stored event that satisfies the trigger node, and stores that
    /// event in matchedData. On false, matchedData is left as passed in. eventVar and targetVar are
    /// written only by some event categories, and only when getVar is true and the match succeeds.
    /// Search order is enum value order first, then each list's stored order.
    /// </summary>
    public static bool TestWaitCondition(
        DialogEventStorage triggeredEvents,
        EventBits eventMask,
        DialogTriggerStatus triggerStatus,
        Talk speaker,
        ref EventBase matchedData,
        bool getVar,
        ref IBVariable eventVar,
        ref IBVariable targetVar)
    {
        // When the mask excludes every currently raised bit, this returns at once, without
        // touching the per-bit event lists.
        EventBits eventBits = (triggeredEvents.currentEventBits & eventMask);
        if (eventBits == EventBits.None) {
            return false;
        }
        // Enum.GetValues yields the values sorted by underlying value. A value passes the subset
        // test only when all of its bits lie in the intersection. None also passes, because zero
        // bits are always contained.
        foreach (EventBits mask in System.Enum.GetValues(typeof(EventBits))) {
            if ((mask & eventBits) != mask) {
                continue;
            }
            List<EventBase> events = triggeredEvents.GetEvents(mask);
            for (int i = 0; i < events.Count; i++) {
                EventBase eventBase = events[i];
                // The node's own EventBitMask, not the loop's mask, picks which tester runs. The
                // loop's mask reaches the tester only as eventBit, which only the
                // UIStatusChange/DoorClosed case compares.
                if (HasMatchingEvent(triggerStatus.triggerNode.WaitNode, mask, eventBase, speaker, getVar, ref eventVar, ref targetVar)) {
                    // The first match ends the whole search, so later events and flags are never
                    // examined for this call.
                    matchedData = eventBase;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns false for any EventBitMask not listed in the switch. eventBit is the flag of the
    /// list the event came from. The speaker supplies the GameObject, instance ID and Blackboard
    /// that the category testers compare and resolve against.
    /// </summary>
    private static bool HasMatchingEvent(
        WaitNode waitNode,
        EventBits eventBit,
        EventBase eventData,
        Talk speaker,
        bool getVar,
        ref IBVariable eventVar,
        ref IBVariable targetVar)
    {
        bool checkStatus = false;
        switch (waitNode.EventBitMask) {
            case EventBits.PlayerApporach:
                // Parameter 0 is cast to GameObject, so it must be a GameObject or null. Only an
                // approach to this speaker's own object goes on to the property tests.
                if ((UnityEngine.GameObject)eventData.GetParam(0) == speaker.gameObject) {
                    checkStatus = TestPlayerApporachEvent(waitNode, eventData, speaker);
                }
                break;

            case EventBits.UIStatusChange:
            case EventBits.DoorClosed:
                // While the UI is in the tutorial state or in cinematic mode, these events never
                // match, whatever the node's properties say.
                if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial || ManagerBase<UIManager>.Instance.IsCinematicMode())
                {
                    checkStatus = false;
                }
                else
                {
                    // Requires the event to come from the list for the node's own bit. The event's
                    // object must also be the speaker's GameObject. No properties are consulted
                    // for these two categories.
                    if (eventBit == waitNode.EventBitMask
                    && (UnityEngine.GameObject)eventData.GetParam(0) == speaker.gameObject) {
                        checkStatus = true;
                    }
                }
                break;
            case EventBits.PlayerInRange:
                // PlayerInRange uses the same tutorial and cinematic suppression as the branch
                // above before any distance test.
                if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Tutorial || ManagerBase<UIManager>.Instance.IsCinematicMode())
                {
                    checkStatus = false;
                }
                else
                {
                    checkStatus = TestPlayerInRangeEvent(waitNode, eventData, speaker);
                }
                break;
            case EventBits.SpeakMessage:
                checkStatus = TestSpeakMessageEvent(waitNode, eventData, speaker);
                // On a match, eventVar wraps the spoken text from parameter 0. targetVar is taken
                // from parameter 1 only when the event has more than one parameter. The "as" cast
                // leaves targetVar null if that parameter is not an IBVariable.
                if (checkStatus && getVar) {
                    eventVar = new SpeakMessageEventVariable((string)eventData.GetParam(0));
                    if (eventData.ParamCount > 1) {
                        targetVar = eventData.GetParam(1) as IBVariable;
                    }
                }
                break;
            case EventBits.ChatMessage:
                checkStatus = TestChatMessageEvent(waitNode, eventData);
                if (checkStatus && getVar) {
                    // TestChatMessageEvent accepts every event of this category. On a match with
                    // getVar set, parameter 1 is cast to string and exposed as a primitive string
                    // variable.
                    targetVar = new PrimitiveVariable(new StringValue((string)eventData.GetParam(1)));
                }
                break;
            case EventBits.WidgetActivated:
            case EventBits.WindowActivated:
                // Widget and window activation share one tester, which compares parameter 1
                // against the node's WidgetID values.
                checkStatus = TestWidgetActivatedEvent(waitNode, eventData);
                break;
            case EventBits.TimedOut:
                checkStatus = TestTimedOutEvent(waitNode, eventData);
                if (checkStatus && getVar) {
                    // When parameter 1 is not an IBValue, targetVar keeps whatever value the
                    // caller passed in.
                    IBValue value = eventData.GetParam(1) as IBValue;
                    if (value != null) {
                        targetVar = value.GetReference();
                    }
                }
                break;
            case EventBits.WorldEvent:
                checkStatus = TestWorldActionEvent(waitNode, eventData, speaker, getVar, ref eventVar, ref targetVar);
                break;
            case EventBits.SystemEvent:
                checkStatus = TestSystemActionEvent(waitNode, eventData, speaker, getVar, ref eventVar, ref targetVar);
                break;
            case EventBits.CharacterEvent:
                // Character and player testers resolve node expressions through the speaker's
                // Blackboard, so names such as actor variables are looked up per speaker.
                checkStatus = TestCharacterActionEvent(speaker.Blackboard, waitNode, eventData, speaker, getVar, ref eventVar, ref targetVar);
                break;
            case EventBits.PlayerEvent:
                checkStatus = TestPlayerActionEvent(speaker.Blackboard, waitNode, eventData, speaker, getVar, ref eventVar, ref targetVar);
                break;
            case EventBits.UIEvent:
                checkStatus = TestUIActionEvent(speaker.Blackboard, waitNode, eventData, getVar, ref eventVar, ref targetVar);
                break;
        }
        return checkStatus;
    }
    
    /// <summary>
    /// A node with no properties accepts any approach that passed the GameObject check in
    /// HasMatchingEvent. Otherwise every property must pass, in list order, and the loop stops at
    /// the first failure. IsOutSceneNpc and IsNotOutSceneNpc ignore Operations and read only
    /// DataManager.IsOutdoor().
    /// </summary>
    private static bool TestPlayerApporachEvent(WaitNode waitNode, EventBase eventData, Talk targetTalk)
    {
        bool checkStatus = true;
        if (waitNode.Properties.Count == 0) {
            return true;
        }
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.IsInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsNotInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], !ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if(propertyType == WaitNode.PropertyType.IsOutSceneNpc){
                checkStatus = !(ManagerBase<DataManager>.Instance.IsOutdoor());
            }
            else  if(propertyType == WaitNode.PropertyType.IsNotOutSceneNpc){
                checkStatus = ManagerBase<DataManager>.Instance.IsOutdoor();
            }
            else if (propertyType == WaitNode.PropertyType.InSueLocalTimeRange)
            {
                // The value holds "from,to" hours, compared with the local clock's hour (0–23).
                // Example "9,17": hour 12 passes and hour 18 fails. When from exceeds to, the
                // window wraps past midnight. With "22,6", hours 23 and 3 pass, while 6 and 10
                // fail, because the end is exclusive in the wrapping case. A value without a
                // comma, or with a non-number, throws out of this method, since nothing here
                // catches it.
                string[] times = waitNode.Values[i].Split(',');
                int hourFrom = int.Parse(times[0]);
                int hourTo = int.Parse(times[1]);
                int currentHour = DateTime.Now.Hour;

                if (hourFrom <= hourTo)
                    checkStatus = ((hourFrom <= currentHour) && (currentHour <= hourTo));
                else
                    checkStatus = ((hourFrom <= currentHour) && (currentHour <= 24))
                                || ((currentHour < hourTo));
            }
            else {
                // Any property not handled above fails the node and is logged through PrintError.
                PrintError(waitNode.EventBitMask, "Property=" + waitNode.Properties[i]);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// Parameter 1 is the boxed distance and is unboxed as float. A boxed value of any other type
    /// throws, is swallowed, and yields false. With no properties, the default radius is 5. A
    /// distance of 4.2 or 5.0 passes, and 5.1 fails.
    /// </summary>
    private static bool TestPlayerInRangeEvent(Talkative.WaitNode waitNode, EventBase eventData, Talk targetTalk)
    {
        bool checkStatus = true;
        if (waitNode.Properties.Count == 0) {
            try {
                if ((float)eventData.GetParam(1) <= 5) {
                    return true;
                }
            } catch {
            }
            return false;
        }
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.Range) {
                try {
                    // float.Parse uses the current culture. Example: Value "3.5" with a distance
                    // of 2.0 reaches continue. A distance of 4.0, or an unparseable value, falls
                    // through and fails the property.
                    float range = float.Parse(waitNode.Values[i]);
                    if ((float)eventData.GetParam(1) <= range) {
                        continue;
                    }
                } catch {
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.IsInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsNotInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], !ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if(propertyType == WaitNode.PropertyType.IsOutSceneNpc){
                checkStatus = !(ManagerBase<DataManager>.Instance.IsOutdoor());
            }
            else if(propertyType == WaitNode.PropertyType.IsNotOutSceneNpc){
                checkStatus = ManagerBase<DataManager>.Instance.IsOutdoor();
            }
            else if (propertyType == WaitNode.PropertyType.InSueLocalTimeRange)
            {
                // Same "from,to" hour window as the approach test. The start is inclusive, and the
                // end is inclusive only when the window does not wrap past midnight.
                string[] times = waitNode.Values[i].Split(',');
                int hourFrom = int.Parse(times[0]);
                int hourTo = int.Parse(times[1]);
                int currentHour = DateTime.Now.Hour;

                if (hourFrom <= hourTo)
                    checkStatus = ((hourFrom <= currentHour) && (currentHour <= hourTo));
                else
                    checkStatus = ((hourFrom <= currentHour) && (currentHour <= 24))
                                || ((currentHour < hourTo));
            }
            else {
                PrintError(waitNode.EventBitMask, "Property=" + waitNode.Properties[i]);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// Parameter 0 is cast to FieldObject before the loop, outside any try, so a non-FieldObject
    /// parameter throws out of this method. Range works as in TestPlayerInRangeEvent. ID compares
    /// the item's refID, event side first, with the parsed value. Example: GreaterThan with "100"
    /// passes for refID 150.
    /// </summary>
    private static bool TestPlayerNearItemEvent(Talkative.WaitNode waitNode, EventBase eventData, Talk targetTalk)
    {
        if (waitNode.Properties.Count == 0) {
            return true;
        }
        bool checkStatus = true;
        Identity itemIdentity = ((FieldObject)eventData.GetParam(0)).identity;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.Range) {
                try {
                    float range = float.Parse(waitNode.Values[i]);
                    if ((float)eventData.GetParam(1) <= range) {
                        continue;
                    }
                } catch {
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ID) {
                try {
                    if (TestOperation(waitNode.Operations[i], itemIdentity.refID, int.Parse(waitNode.Values[i]))) {
                        continue;
                    }
                } catch {
                }
                checkStatus = false;
            } else {
                PrintError(waitNode.EventBitMask, "Property=" + propertyType);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// With no properties, any speech matches. Text properties apply their operator to parameter 0
    /// against the configured text. Example: StartsWith "hel" passes for "hello". A null text makes
    /// StartsWith throw, which is caught and fails the property. Any other property type fails.
    /// </summary>
    private static bool TestSpeakMessageEvent(Talkative.WaitNode waitNode, EventBase eventData, Talk targetTalk)
    {
        bool checkStatus = true;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.Text) {
                try {
                    if (TestOperation(waitNode.Operations[i], (string)eventData.GetParam(0), waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                }
                checkStatus = false;
            } else {
                PrintError(waitNode.EventBitMask, "Property=" + propertyType);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// Accepts every chat event regardless of the node's properties, so a ChatMessage node matches
    /// on category alone.
    /// </summary>
    private static bool TestChatMessageEvent(Talkative.WaitNode waitNode, EventBase eventData)
    {
        return true;
    }

    /// <summary>
    /// WidgetID uses exact string equality with parameter 1 and ignores Operations. A non-string
    /// parameter makes the cast throw, which is caught and fails the property. A node with no
    /// properties accepts any activation.
    /// </summary>
    private static bool TestWidgetActivatedEvent(WaitNode waitNode, EventBase eventData)
    {
        bool checkStatus = true;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.WidgetID) {
                try {
                    if (waitNode.Values[i] == (string)eventData.GetParam(1)) {
                        continue;
                    }
                } catch {
                }
                checkStatus = false;
            } else {
                PrintError(waitNode.EventBitMask, "Property=" + propertyType);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// ID compares the node value with parameter 0's ToString(). Example: a boxed int 7 matches "7"
    /// but not "07". A null parameter throws, which is caught and fails the property.
    /// </summary>
    private static bool TestTimedOutEvent(WaitNode waitNode, EventBase eventData)
    {
        bool checkStatus = true;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.ID) {
                try {
                    if (waitNode.Values[i] == eventData.GetParam(0).ToString()) {
                        continue;
                    }
                } catch {
                }
                checkStatus = false;
            } else {
                PrintError(waitNode.EventBitMask, "Property=" + propertyType);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// Maps the message type to a WorldActionType and passes every optional check as disabled.
    /// Message types outside the three cases return false.
    /// </summary>
    private static bool TestWorldActionEvent(
        WaitNode waitNode,
        EventBase eventData,
        Talk targetTalk,
        bool getVar,
        ref IBVariable eventVar,
        ref IBVariable targetVar)
    {
        bool checkStatus = false;
        switch ((E_WORLD_EVENT)eventData.MsgType) {
            case E_WORLD_EVENT.TOWN_CONFIGURED:
                checkStatus = TestWorldActionEventCondition(targetTalk.Blackboard, WorldActionType.TownConfigured, waitNode, false, 0, false, 0, false, 0);
                break;
            case E_WORLD_EVENT.SCENE_PREPARING:
                checkStatus = TestWorldActionEventCondition(targetTalk.Blackboard, WorldActionType.ScenePreparing, waitNode, false, 0, false, 0, false, 0);
                break;
            case E_WORLD_EVENT.SCENE_CHANGED:
                checkStatus = TestWorldActionEventCondition(targetTalk.Blackboard, WorldActionType.SceneChanged, waitNode, false, 0, false, 0, false, 0);
                break;
        }
        return checkStatus;
    }

    /// <summary>
    /// The check flags gate the ID, GroupID and ActorID branches. When a flag is false, a property
    /// of that kind is not skipped. It falls through to the final else, is logged as undefined, and
    /// fails. ID is a plain int.Parse, while GroupID and ActorID are blackboard expressions. Only
    /// ActorID applies the node's operator.
    /// </summary>
    private static bool TestWorldActionEventCondition(Blackboard blackboard, WorldActionType actionType, WaitNode waitNode, bool checkID, int id, bool checkGroupID, int groupID, bool checkActorID, long actorID)
    {
        bool checkStatus = true;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.ActionType) {
                try {
                    // Enum.Parse throws on unknown names; that path logs and fails. A valid name
                    // for a different action fails without logging.
                    if (actionType == (WorldActionType)Enum.Parse(typeof(WorldActionType), waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActionType=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ID && checkID) {
                try {
                    if (id == int.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.GroupID && checkGroupID) {
                try {
                    // The value is evaluated as a blackboard integer expression, not a literal.
                    // Reading .Value throws if the expression yields nothing, which is caught,
                    // logged and fails.
                    if (groupID == blackboard.GetIntFromExpr(waitNode.Values[i]).Value) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "GroupID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ActorID && checkActorID) {
                try {
                    if (TestOperation(waitNode.Operations[i], actorID, blackboard.GetLongFromExpr(waitNode.Values[i]).Value)) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActorID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.IsInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsNotInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], !ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsOutSceneNpc) {
                checkStatus = !(ManagerBase<DataManager>.Instance.IsOutdoor());
            } else if (propertyType == WaitNode.PropertyType.IsNotOutSceneNpc) {
                checkStatus = ManagerBase<DataManager>.Instance.IsOutdoor();
            }
            else {
                QCon.LogError("[Dialog] Undefine property: EventBit=" + waitNode.EventBitMask + " Property=" + propertyType + " Value=" + waitNode.Values[i]);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    private static bool TestSystemActionEvent(WaitNode waitNode, EventBase eventData, Talk targetTalk, bool getVar, ref IBVariable eventVar, ref IBVariable targetVar)
    {
        return false;
    }

    /// <summary>
    /// Same walk as the world version, with a RefID check added. ID, RefID and GroupID are all
    /// plain int.Parse equality here. A disabled check again falls through to the logged failure.
    /// </summary>
    private static bool TestSystemActionEventCondition(Blackboard blackboard, SystemActionType actionType, WaitNode waitNode, bool checkID, int id,
        bool checkRefID, int refID, bool checkGroupID, int groupID)
    {
        bool checkStatus = true;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.ActionType) {
                try {
                    if (actionType == (SystemActionType)Enum.Parse(typeof(SystemActionType), waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActionType=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ID && checkID) {
                try {
                    if (id == int.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.RefID && checkRefID) {
                try {
                    if (refID == int.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "RefID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.GroupID && checkGroupID) {
                try {
                    if (groupID == int.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "GroupID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.IsInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsNotInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], !ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsOutSceneNpc) {
                checkStatus = !(ManagerBase<DataManager>.Instance.IsOutdoor());
            } else if (propertyType == WaitNode.PropertyType.IsNotOutSceneNpc) {
                checkStatus = ManagerBase<DataManager>.Instance.IsOutdoor();
            }
            else {
                QCon.LogError("[Dialog] Undefine property: EventBit=" + waitNode.EventBitMask + " Property=" + propertyType + " Value=" + waitNode.Values[i]);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// Parameter 0 holds the acting CharacterBase for every message type except CHARACTER_TALK,
    /// where it holds an InstanceID. Speak and Talk pass parameter 1's text as the tag, so only
    /// those two can satisfy Tag properties. hasActorProperty, filled by the condition test,
    /// decides whether the event must belong to the speaker itself.
    /// </summary>
    private static bool TestCharacterActionEvent(
        Blackboard blackboard,
        WaitNode waitNode,
        EventBase eventData,
        Talk targetTalk,
        bool getVar,
        ref IBVariable eventVar,
        ref IBVariable targetVar)
    {
        bool checkStatus = false;
        bool hasActorProperty = false;
        CharacterBase characterTalk = null;
        switch ((E_WORLD_EVENT)eventData.MsgType) {
            case E_WORLD_EVENT.CHARACTER_RECEIVED:
                characterTalk = (CharacterBase)eventData.GetParam(0);
                // Received and Gave disable every optional check, so ID, Type, InstanceID or Tag
                // properties on such nodes fail through the logged final else.
                checkStatus = TestCharacterActionEventCondition(blackboard, targetTalk, CharacterActionType.Received, waitNode, characterTalk, characterTalk.identity.instanceID, out hasActorProperty,
                                        false, 0, null, false, string.Empty, null, false, InstanceID.InvalidID, false, string.Empty);
                break;
            case E_WORLD_EVENT.CHARACTER_GAVE:
                characterTalk = (CharacterBase)eventData.GetParam(0);
                checkStatus = TestCharacterActionEventCondition(blackboard, targetTalk, CharacterActionType.Gave, waitNode, characterTalk, characterTalk.identity.instanceID, out hasActorProperty,
                                        false, 0, null, false, string.Empty, null, false, InstanceID.InvalidID, false, string.Empty);
                break;
            case E_WORLD_EVENT.CHARACTER_ARRIVED:
                characterTalk = (CharacterBase)eventData.GetParam(0);
                // Arrived and DoorOpened use the wrapper with every optional check disabled, which
                // behaves like the calls above.
                checkStatus = TestCharacterActionEventConditionWithoutParam(blackboard, targetTalk, CharacterActionType.Arrived, waitNode, characterTalk, characterTalk.identity.instanceID, out hasActorProperty);
                break;
            case E_WORLD_EVENT.CHARACTER_DOOR_OPENED:
                characterTalk = (CharacterBase)eventData.GetParam(0);
                checkStatus = TestCharacterActionEventConditionWithoutParam(blackboard, targetTalk, CharacterActionType.DoorOpened, waitNode, characterTalk, characterTalk.identity.instanceID, out hasActorProperty);
                break;
            case E_WORLD_EVENT.CHARACTER_SPEAK:
                characterTalk = (CharacterBase)eventData.GetParam(0);
                checkStatus = TestCharacterActionEventCondition(blackboard, targetTalk, CharacterActionType.Speak, waitNode, characterTalk, characterTalk.identity.instanceID, out hasActorProperty,
                                        false, 0, null, false, string.Empty, null, false, InstanceID.InvalidID, true, (string)eventData.GetParam(1));
                break;
            case E_WORLD_EVENT.CHARACTER_TALK:
                // No CharacterBase is available for Talk, so actor stays null. InteriorRefID or
                // Position properties then throw inside their try blocks and fail. An Actor
                // expression compares its character against null.
                InstanceID characterTalkID = (InstanceID)eventData.GetParam(0);
                checkStatus = TestCharacterActionEventCondition(blackboard, targetTalk, CharacterActionType.Talk, waitNode, null, characterTalkID, out hasActorProperty,
                                        false, 0, null, false, string.Empty, null, false, InstanceID.InvalidID, true, (string)eventData.GetParam(1));
                // Without an actor property, a Talk event counts only when its instance ID is the
                // speaker's own.
                if (checkStatus && !hasActorProperty && !(targetTalk.identity.instanceID == characterTalkID)) {
                    checkStatus = false;
                }
                break;
        }
        // If the node names no actor property, the event only counts when its character is this
        // speaker's own object. For a Talk event, characterTalk is null here, so the instance IDs
        // are compared in that case instead.
        if (checkStatus && !hasActorProperty && characterTalk != null && characterTalk.gameObject != targetTalk.gameObject) {
            checkStatus = false;
        }
        return checkStatus;
    }

    /// <summary>
    /// Properties are AND-ed in list order, and the loop stops at the first failure.
    /// hasActorProperty becomes true once an Actor, ActorType or ActorID property is reached, even
    /// if that property fails. Properties after a failure are never seen. Optional checks use a
    /// predicate when one is supplied, else plain equality. A disabled check falls through to the
    /// logged final else.
    /// </summary>
    private static bool TestCharacterActionEventCondition(Blackboard blackboard, Talk targetTalk, CharacterActionType actionType, WaitNode waitNode,
        CharacterBase actor, InstanceID actorID, out bool hasActorProperty,
        bool checkID, int id, Core.Func<string, bool> idPredicate,
        bool checkType, string type, Core.Func<string, bool> typePredicate,
        bool checkInstanceID, InstanceID instanceID,
        bool checkTag, string tag)
    {
        bool checkStatus = true;
        hasActorProperty = false;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];

            if (propertyType == WaitNode.PropertyType.ActionType) {
                try {
                    // Compares the action name as a string with the node's operator. Example:
                    // NotEqual "Speak" passes for a Talk event.
                    if (TestOperation(waitNode.Operations[i], actionType.ToString(), waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActionType=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Actor) {
                hasActorProperty = true;
                try {
                    // The literal "Self" compares the event's actor ID with the speaker's instance
                    // ID. Any other value is a blackboard expression that must resolve to a
                    // CharacterVariable. Its Character is compared by reference with the event's
                    // actor. A missing or wrongly typed variable fails the property.
                    if (waitNode.Values[i] == "Self") {
                        if (targetTalk.identity.instanceID == actorID) {
                            continue;
                        }
                    } else {
                        CharacterVariable variable = blackboard.GetReferenceFromExpr(waitNode.Values[i]).GetReference() as CharacterVariable;
                        if (variable != null && TestOperation<CharacterBase>(waitNode.Operations[i], variable.Character, actor)) {
                            continue;
                        }
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "Actor=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ActorType) {
                hasActorProperty = true;
                try {
                    // Compares the name of the actor ID's idType with the node value using the
                    // node's operator, so StartsWith can match a family of type names.
                    if (TestOperation(waitNode.Operations[i], actorID.idType.ToString(), waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActorType=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ActorID) {
                hasActorProperty = true;
                try {
                    if (TestOperation(waitNode.Operations[i], actorID.id, blackboard.GetLongFromExpr(waitNode.Values[i]).Value)) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActorID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.InteriorRefID) {
                try {
                    // Only zero versus non-zero matters, and Operations are ignored. "0" requires
                    // an outdoor actor. Any other number requires an indoor actor whose GameObject
                    // is active. Example: Value "12" with an indoor, active actor passes.
                    int value = int.Parse(waitNode.Values[i]);
                    if (value == 0) {
                        checkStatus = actor.isOutdoor;
                    } else {
                        checkStatus = !actor.isOutdoor && actor.gameObject.activeSelf;
                    }
                    continue;
                } catch {
                    PrintError(waitNode.EventBitMask, "InteriorRefID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Position) {
                try {
                    UnityEngine.Vector2 position = actor.currentPosition;
                    // The node text is converted to a Vector3f through ConvertibleString. Its X
                    // and Y are the target point, and Z is the radius used by DistanceInRange. A
                    // conversion failure or a null actor is caught, logged and fails.
                    Vector3f targetPos = (Vector3f)Convert.ChangeType(new ConvertibleString(waitNode.Values[i]), typeof(Vector3f));
                    checkStatus = TestOperation(waitNode.Operations[i], position, new UnityEngine.Vector3(targetPos.X, targetPos.Y, targetPos.Z));
                    continue;
                } catch {
                    PrintError(waitNode.EventBitMask, "Position=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ID && checkID) {
                try {
                    // With a predicate, the raw node text decides the match. Otherwise the text is
                    // parsed and must equal id exactly.
                    if (idPredicate != null) {
                        if (idPredicate(waitNode.Values[i])) {
                            continue;
                        }
                    } else if (int.Parse(waitNode.Values[i]) == id) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Type && checkType) {
                try {
                    if (typePredicate != null) {
                        if (typePredicate(waitNode.Values[i])) {
                            continue;
                        }
                    } else if (waitNode.Values[i] == type) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "Type=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.InstanceID && checkInstanceID) {
                try {
                    // A value that does not resolve to an InstanceIDVariable leaves variable null.
                    // Reading its InstanceID then throws, which is caught, logged and fails the
                    // property.
                    InstanceIDVariable variable = blackboard.GetReferenceFromExpr(waitNode.Values[i]).GetReference() as InstanceIDVariable;
                    if (instanceID.Equals(variable.InstanceID)) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "InstanceID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Tag && checkTag) {
                try {
                    // tag is the spoken text for Speak and Talk events. Example: StartsWith "yes"
                    // passes for "yes please".
                    if (TestOperation(waitNode.Operations[i], tag, waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "Tag=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.IsInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsNotInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], !ManagerBase<DataManager>.Instance.IsInMyTown());
            }else if (propertyType == WaitNode.PropertyType.IsOutSceneNpc) {
                checkStatus = !(ManagerBase<DataManager>.Instance.IsOutdoor());
            } else if (propertyType == WaitNode.PropertyType.IsNotOutSceneNpc) {
                checkStatus = ManagerBase<DataManager>.Instance.IsOutdoor();
            } else {
                QCon.LogError("[Dialog] Undefine property: EventBit=" + waitNode.EventBitMask + " Property=" + propertyType);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// Equivalent to the full condition test with ID, Type, InstanceID and Tag checks disabled.
    /// </summary>
    private static bool TestCharacterActionEventConditionWithoutParam(Blackboard blackboard, Talk targetTalk, CharacterActionType actionType, WaitNode waitNode,
        CharacterBase actor, InstanceID actorID, out bool hasActorProperty)
    {
        return TestCharacterActionEventCondition(blackboard, targetTalk, actionType, waitNode, actor, actorID, out hasActorProperty,
                        false, 0, null, false, string.Empty, null, false, InstanceID.InvalidID, false, string.Empty);
    }

    /// <summary>
    /// Translates a player message into the matching optional check, then runs the shared property
    /// walk. Message types not listed return false.
    /// </summary>
    private static bool TestPlayerActionEvent(
        Blackboard blackboard,
        WaitNode waitNode,
        EventBase eventData,
        Talk speaker,
        bool getVar,
        ref IBVariable eventVar,
        ref IBVariable targetVar)
    {
        bool checkStatus = false;
        switch ((E_WORLD_EVENT)eventData.MsgType) {
            case E_WORLD_EVENT.PLAYER_SPEAK:
                // Speak enables only the Tag check, against the spoken text in parameter 0.
                checkStatus = TestPlayerActionEventCondition(blackboard, PlayerActionType.Speak, waitNode, false, 0, false, string.Empty, false, 0, false, 0, false, InstanceID.InvalidID,
                                     false, 0, true, (string)eventData.GetParam(0));
                break;
            case E_WORLD_EVENT.PLAYER_LEVEL_UP:
                // Parameter 0 is unboxed as short, so it must be boxed exactly as a short or the
                // cast throws out of this method. The Level property then needs exact equality.
                // Example: level 10 matches "10".
                checkStatus = TestPlayerActionEventCondition(blackboard, PlayerActionType.LevelUp, waitNode, false, 0, false, string.Empty, false, 0, false, 0, false, InstanceID.InvalidID,
                                        true, (short)eventData.GetParam(0), false, string.Empty);
                break;
            case E_WORLD_EVENT.PLAYER_PHONE_ANSWERED:
                // A positive parameter 0 is the RefID to check. Otherwise the text in parameter 2
                // is checked as a Tag. Example: 42 matches RefID "42"; with 0, a Tag "abc" must
                // match parameter 2's text.
                if (((int)eventData.GetParam(0)) > 0)
                {
                    checkStatus = TestPlayerActionEventCondition(blackboard, PlayerActionType.PhoneAnswered, waitNode, false, 0, false, string.Empty, false, 0, true, (int)eventData.GetParam(0), false, InstanceID.InvalidID,
                                      false, 0, false, string.Empty);
                }
                else
                {
                    checkStatus = TestPlayerActionEventCondition(blackboard, PlayerActionType.PhoneAnswered, waitNode, false, 0, false, string.Empty, false, 0, false, 0, false, InstanceID.InvalidID,
                                      false, 0, true, (string)eventData.GetParam(2));
                }
                break;
            case E_WORLD_EVENT.PLAYER_STEP_ON_TARGET:
                // Only a PlayerCharacter stepping counts. Parameter 1, unboxed as int, becomes the
                // GroupID to compare.
                if (eventData.GetParam(0) is PlayerCharacter) {
                    checkStatus = TestPlayerActionEventCondition(blackboard, PlayerActionType.StepOnTarget, waitNode, false, 0, false, string.Empty, true, (int)eventData.GetParam(1),
                                            false, 0, false, InstanceID.InvalidID, false, 0, false, string.Empty);
                }
                break;
        }
        return checkStatus;
    }

    /// <summary>
    /// ActionType is matched by Enum.Parse equality, not through an operator. ID, GroupID and RefID
    /// use int equality, and Level uses short.Parse equality. Only Tag and the town checks use
    /// Operations. A disabled check falls through to the logged failure.
    /// </summary>
    private static bool TestPlayerActionEventCondition(Blackboard blackboard, PlayerActionType actionType, WaitNode waitNode,
        bool checkID, int id, bool checkType, string type, bool checkGroupID, int groupID, bool checkRefID, int refID, bool checkInstanceID, InstanceID instanceID,
        bool checkLevel, short level, bool checkTag, string tag)
    {
        bool checkStatus = true;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.ActionType) {
                try {
                    if (actionType == (PlayerActionType)Enum.Parse(typeof(PlayerActionType), waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActionType=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ID && checkID) {
                try {
                    if (int.Parse(waitNode.Values[i]) == id) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Type && checkType) {
                try {
                    // ToString on a string returns the same text. A null type throws, which is
                    // caught, logged and fails.
                    if (waitNode.Values[i] == type.ToString()) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "Type=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.GroupID && checkGroupID) {
                try {
                    if (groupID == int.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "GroupID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.RefID && checkRefID) {
                try {
                    if (int.Parse(waitNode.Values[i]) == refID) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "RefID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.InstanceID && checkInstanceID) {
                try {
                    InstanceIDVariable variable = blackboard.GetReferenceFromExpr(waitNode.Values[i]).GetReference() as InstanceIDVariable;
                    if (instanceID.Equals(variable.InstanceID)) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "InstanceID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Level && checkLevel) {
                try {
                    if (level == short.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "Level=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Tag && checkTag) {
                try {
                    if (TestOperation(waitNode.Operations[i], tag, waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "Tag=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.IsInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if (propertyType == WaitNode.PropertyType.IsNotInMyTown) {
                checkStatus = TestOperation(waitNode.Operations[i], !ManagerBase<DataManager>.Instance.IsInMyTown());
            } else if(propertyType == WaitNode.PropertyType.IsOutSceneNpc){
                checkStatus = !(ManagerBase<DataManager>.Instance.IsOutdoor());
            }
            else if(propertyType == WaitNode.PropertyType.IsNotOutSceneNpc){
                checkStatus = ManagerBase<DataManager>.Instance.IsOutdoor();
            }
            else {
                QCon.LogError("[Dialog] Undefine property: EventBit=" + waitNode.EventBitMask + " Property=" + propertyType);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    private static bool TestPlayerActionEventConditionWithoutParam(Blackboard blackboard, PlayerActionType actionType, WaitNode waitNode)
    {
        return TestPlayerActionEventCondition(blackboard, actionType, waitNode, false, 0, false, string.Empty, false, 0, false, 0, false, InstanceID.InvalidID,
                    false, 0, false, string.Empty);
    }

    /// <summary>
    /// Only button presses and action-button clicks are mapped. Each enables just the WidgetID
    /// check, with the button's identifier as text. Other widget message types return false.
    /// </summary>
    private static bool TestUIActionEvent(
        Blackboard blackboard,
        WaitNode waitNode,
        EventBase eventData,
        bool getVar,
        ref IBVariable eventVar,
        ref IBVariable targetVar)
    {
        bool checkStatus = false;
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        switch ((E_WIDGET_EVENT)eventData.MsgType) {
            case E_WIDGET_EVENT.BUTTON_PRESSED:
                // The widget identifier is parameter 1's ToString(), so a null parameter throws
                // out of this method.
                checkStatus = TestUIActionEventCondition(blackboard, UIActionType.ButtonPressed, waitNode, player, false, InstanceID.InvalidID,
                                                        false, 0, false, string.Empty, false, 0, true, eventData.GetParam(1).ToString());
                break;
            case E_WIDGET_EVENT.USER_ACTION_BUTTON_CLICKED:
                // Parameter 0 must be an ITargetAction. Its ButtonID, as text, becomes the widget
                // identifier.
                checkStatus = TestUIActionEventCondition(blackboard, UIActionType.ActionButtonClicked, waitNode, player, false, InstanceID.InvalidID,
                                                        false, 0, false, string.Empty, false, 0, true, ((ITargetAction)eventData.GetParam(0)).ButtonID.ToString());
                break;
        }
        return checkStatus;
    }

    /// <summary>
    /// Handles only ActionType, ID, Type, InstanceID, GroupID and WidgetID. Town and outdoor
    /// properties fall to the final else and fail here, unlike the other condition tests. A
    /// disabled check also fails through that else.
    /// </summary>
    private static bool TestUIActionEventCondition(Blackboard blackboard, UIActionType actionType, WaitNode waitNode, PlayerCharacter actor,
        bool checkInstanceID, InstanceID instanceID,
        bool checkID, int id, bool checkType, string type, bool checkGroupID, int groupID, bool checkWidgetID, string widgetID)
    {
        bool checkStatus = true;
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.ActionType) {
                try {
                    if (actionType == (UIActionType)Enum.Parse(typeof(UIActionType), waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActionType=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.ID && checkID) {
                try {
                    if (id == int.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.Type && checkType) {
                try {
                    if (waitNode.Values[i] == type) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "Type=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.InstanceID && checkInstanceID) {
                try {
                    InstanceIDVariable variable = blackboard.GetReferenceFromExpr(waitNode.Values[i]).GetReference() as InstanceIDVariable;
                    if (instanceID.Equals(variable.InstanceID)) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "InstanceID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.GroupID && checkGroupID) {
                try {
                    if (groupID == int.Parse(waitNode.Values[i])) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "GroupID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else if (propertyType == WaitNode.PropertyType.WidgetID && checkWidgetID) {
                try {
                    // WidgetID uses exact ordinal equality with the node value. Operations are
                    // ignored, so NotEqual is not honored here.
                    if (widgetID == waitNode.Values[i]) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "WidgetID=" + waitNode.Values[i]);
                }
                checkStatus = false;
            } else {
                QCon.LogError("[Dialog] Undefine property: EventBit=" + waitNode.EventBitMask + " Property=" + propertyType);
                checkStatus = false;
            }
        }
        return checkStatus;
    }

    /// <summary>
    /// Equivalent to the full UI condition test with every optional check disabled, so only
    /// ActionType properties can pass.
    /// </summary>
    private static bool TestUIActionEventConditionWithoutParam(Blackboard blackboard, UIActionType actionType, WaitNode waitNode, PlayerCharacter actor)
    {
        return TestUIActionEventCondition(blackboard, actionType, waitNode, actor, false, InstanceID.InvalidID,
                    false, 0, false, string.Empty, false, 0, false, string.Empty);
    }

    
    /// <summary>
    /// Parameter 0 is cast to PermitActionType outside any try, and its name must equal each
    /// ActionType value exactly. There is no else branch, so property types other than ActionType
    /// are passed over without failing the node.
    /// </summary>
    private static bool TestNoPermitActionEvent(
        Blackboard blackboard,
        WaitNode waitNode,
        EventBase eventData,
        bool getVar,
        ref IBVariable eventVar,
        ref IBVariable targetVar)
    {
        bool checkStatus = true;
        string ActionType = ((PermitActionType)eventData.GetParam(0)).ToString();
        for (int i = 0, count = waitNode.Properties.Count; i < count && checkStatus; i++) {
            WaitNode.PropertyType propertyType = waitNode.Properties[i];
            if (propertyType == WaitNode.PropertyType.ActionType) {
                try {
                    if (ActionType == waitNode.Values[i]) {
                        continue;
                    }
                } catch {
                    PrintError(waitNode.EventBitMask, "ActionType=" + waitNode.Values[i]);
                }
                checkStatus = false;
            }
        }
        return checkStatus;
    }

}
