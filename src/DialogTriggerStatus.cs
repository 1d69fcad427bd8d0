/*
 * Decides whether a trigger node may fire again, using its Count limit, its Period cooldown and
 * its Ratio chance. SetTriggered must be called after each firing to raise the count and restart
 * the cooldown.
 */
using UnityEngine;
using BehaviorTree;
using Talkative;

public class DialogTriggerStatus
{
    public TriggerNode  triggerNode;
    public int          dialogPriority;

    private int         triggeredCount;
    private float       lastTriggerTime;

    private DialogTriggerStatus()
    {
    }

    public DialogTriggerStatus(TriggerNode triggerNode)
    {
        Reset();
        this.triggerNode = triggerNode;

        EventBitMask = triggerNode.WaitNode.EventBitMask;
    }

    public EventBits EventBitMask
    {
        get;
        set;
    }

    public int QuestPriority
    {
        get;
        set;
    }

    public int Priority
    {
        get
        {
            return triggerNode.Priority;
        }
    }

    public int EventPriority
    {
        get;
        set;
    }

    public int TriggeredCount
    {
        get
        {
            return triggeredCount;
        }
    }

    void Reset()
    {
        triggeredCount = 0;
        lastTriggerTime = Time.time;
    }

    public bool CanTrigger()
    {
        // A Count of -1 means unlimited firings; any other value caps triggeredCount.
        if (triggerNode.Count != -1 && triggeredCount >= triggerNode.Count)
        {
            return false;
        }
        // lastTriggerTime starts at construction, so even the first firing waits one full Period.
        if (triggerNode.Period > 0 && lastTriggerTime + triggerNode.Period > Time.time)
        {
            return false;
        }
        // The integer Random.Range excludes its upper bound and yields 1 to 99. A Ratio of 99 or
        // more therefore always passes, and 0 or less never does.
        if (triggerNode.Ratio < UnityEngine.Random.Range(1, 100))
        {
            return false;
        }
        return true;
    }

    public void SetTriggered()
    {
        triggeredCount++;
        lastTriggerTime = Time.time;
    }
}
