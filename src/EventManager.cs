using System.Collections.Generic;

/// <summary>
/// Queues events and hands them to the listeners on Update or Flush, in the order sent. A listener
/// that returns true has handled the event, and the listeners after it do not get it.
/// </summary>
public class EventManager
{
    private readonly List<EventListener> listeners = new List<EventListener>();
    private readonly Queue<EventBase> events = new Queue<EventBase>();

    public void AddEventListener(EventListener listener)
    {
        // Managers add themselves again when they are awoken again, so a listener is kept once.
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    public void RemoveEventListener(EventListener listener)
    {
        listeners.Remove(listener);
    }

    public void SendEvent(EventBase msg)
    {
        events.Enqueue(msg);
    }

    public void Update()
    {
        Flush();
    }

    /// <summary>
    /// Events sent while dispatching are dispatched in the same call. Listeners are copied per
    /// event, so one may add or remove listeners from its handler.
    /// </summary>
    public void Flush()
    {
        while (events.Count > 0)
        {
            EventBase msg = events.Dequeue();
            foreach (EventListener listener in listeners.ToArray())
            {
                if (listener.OnMessage(msg))
                {
                    break;
                }
            }
        }
    }

    public void ClearEvents()
    {
        events.Clear();
        listeners.Clear();
    }
}
