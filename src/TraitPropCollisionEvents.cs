/*
 * Turns trigger contacts by characters into configured action messages: an enter or exit becomes a
 * CollisionEvent, and each configured event for that phase whose optional triggerIf expression
 * holds sends its action name with targetID to this GameObject.
 */
using BehaviorTree;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropCollisionEvents : MonoBehaviour
{
    public enum CollisionEvent
    {
        Enter, Exit
    }

    public enum EventAction
    {
        None,
        Touch,
        Untouch,
        ZoneEnter,
        ZoneExit
    }

    [Serializable]
    public class PropCollisionEvent
    {
        public CollisionEvent when;
        public EventAction action;
        public string targetID;
        public string triggerIf;
    }

    public List<PropCollisionEvent> collisionEvents;

    /// <summary>
    /// These drop repeats from one character: an enter fires only for a character other than the
    /// last one entered, and an exit clears it. Example: A's first collider enters (fires), A's
    /// second enters (ignored), A exits (fires, resets), A enters again (fires).
    /// </summary>
    private CharacterBase lastEnter;
    private CharacterBase lastExit;
    
    void OnTriggerEnter(Collider other)
    {
        CharacterBase c = other.GetComponentInParent<CharacterBase>();
        if (c != null && lastEnter != c)
        {
            lastEnter = c;
            lastExit = null;
            OnCollisionEvent(CollisionEvent.Enter);
        }
    }

    void OnTriggerExit(Collider other)
    {
        CharacterBase c = other.GetComponentInParent<CharacterBase>();
        if (c != null && lastExit != c)
        {
            lastExit = c;
            lastEnter = null;
            OnCollisionEvent(CollisionEvent.Exit);
        }
    }

    void OnCollisionEvent(CollisionEvent when)
    {
        foreach (PropCollisionEvent cEvent in collisionEvents)
        {
            if (when == cEvent.when)
            {
                Blackboard blackboard = ManagerBase<DataManager>.Instance.Blackboard;
                if (String.IsNullOrEmpty(cEvent.triggerIf))
                {
                    SendMessage(cEvent.action.ToString(), cEvent.targetID);
                }
                else 
                {
                    BoolValue result = blackboard.GetBoolFromExpr(cEvent.triggerIf) as BoolValue;
                    if (result == Const.True)
                    {
                        SendMessage(cEvent.action.ToString(), cEvent.targetID);
                    }
                }
            }
        }
    }
}
