/*
 * Turns inspector-listed events into AnimationEvents on a prop's clips and, when one fires, sends
 * the event's action name as a message with its targetID to this GameObject, where the action
 * components receive it. SimulateEvent fires all of a clip's events at once without playback.
 */
using BehaviorTree;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TraitPropAnimEvents : MonoBehaviour
{
    public enum EventAction
    {
        None,
        GameObjectOn,
        GameObjectOff,
        ParticleOn,
        ParticleOff,
        AnimationPlay,
        AnimationStop,
        MaterialPropertySet = 10
    }

    [Serializable]
    public class PropAnimEvent
    {
        public string clipName;
        public EventAction action;
        public string targetID;
        public float time;
        public string triggerIf;
    }

    public List<PropAnimEvent> animEvents;

    public void PrepareEvent(AnimationClip clip)
    {
        if (animEvents == null)
            return;

        // A clip that already has any events is skipped, so repeated calls each time a clip plays
        // do not add duplicates.
        if (clip.events.Length > 0)    // clip set events already
            return;

        for (int i=0; i<animEvents.Count; i++)
        {
            var animEvent = animEvents[i];
            if (animEvent.clipName == clip.name)
            {
                var e = new AnimationEvent();
                e.functionName = "OnAnimEvent";
                // The list index is the event's only link back to its entry, so reordering
                // animEvents after a clip is prepared makes later firings run a different entry.
                e.intParameter = i;
                e.time = animEvent.time;
                clip.AddEvent(e);
            }
        }
    }

    public void SimulateEvent(string clipName)
    {
        for (int i=0; i<animEvents.Count; i++)
        {
            if (animEvents[i].clipName == clipName)
            {
                OnAnimEvent(i);
            }
        }
    }

    void OnAnimEvent(int index)
    {
        var animEvent = animEvents[index];

        Blackboard blackboard = ManagerBase<DataManager>.Instance.Blackboard;
        if (String.IsNullOrEmpty(animEvent.triggerIf))
        {
            // SendMessage here uses the default RequireReceiver option, so a component handling
            // the action's name is expected on this GameObject.
            SendMessage(animEvent.action.ToString(), animEvent.targetID);
        }
        else 
        {
            BoolValue result = blackboard.GetBoolFromExpr(animEvent.triggerIf) as BoolValue;
            if (result == Const.True)
            {
                SendMessage(animEvent.action.ToString(), animEvent.targetID);
            }
        }
    }
}
