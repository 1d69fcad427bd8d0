using System.Collections.Generic;

/// <summary>
/// Events caught for the agents since the last agent update, kept per event kind; the set kinds are
/// ORed in currentEventBits.
/// </summary>
public class AgentEventStorage
{
    public Reactive.EventBits currentEventBits;

    private readonly Dictionary<Reactive.EventBits, List<EventBase>> events = new Dictionary<Reactive.EventBits, List<EventBase>>();
    private int eventCount;

    public void Reset()
    {
        currentEventBits = Reactive.EventBits.None;
        foreach (List<EventBase> list in events.Values)
        {
            list.Clear();
        }
        eventCount = 0;
    }

    public int GetCount()
    {
        return eventCount;
    }

    /// <summary>
    /// A kind with nothing caught gives an empty list.
    /// </summary>
    public List<EventBase> GetEvents(Reactive.EventBits eventBit)
    {
        List<EventBase> list;
        if (!events.TryGetValue(eventBit, out list))
        {
            list = new List<EventBase>();
            events[eventBit] = list;
        }
        return list;
    }

    public void SetTriggered(Reactive.EventBits eventBit, EventBase eventData)
    {
        currentEventBits |= eventBit;
        GetEvents(eventBit).Add(eventData);
        ++eventCount;
    }
}
