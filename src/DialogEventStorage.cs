/*
 * Keeps triggered dialog events grouped by flag bit. SetTriggered appends an event to its bit's
 * slot and sets that bit in currentEventBits. RemoveEvent takes the event out and clears the bit
 * once the slot is empty. eventCount holds the total across all slots, so each partial reset
 * subtracts what it clears instead of recounting.
 */
using System.Collections.Generic;
using Talkative;

public class DialogEventStorage
{
    public EventBits currentEventBits;
    /// <summary>
    /// Slot 0 holds Default events, and each other flag bit lives at log2(bit)+1, so a bit of 4
    /// uses slot 3. The array must therefore be long enough for the highest flag ever passed in.
    /// </summary>
    private List<EventBase>[] eventHistory = new List<EventBase>[MathFunctions.LogBase2(4194304u) + 1];
    private int eventCount = 0;

    public DialogEventStorage()
    {
        for (int index = 0; index < eventHistory.Length; ++index)
            eventHistory[index] = new List<EventBase>();
    }

    public EventBits EventBits
    {
        get { return currentEventBits; }
    }

    public void Reset()
    {
        currentEventBits = 0;

        for (int index = 0; index < eventHistory.Length; ++index)
            eventHistory[index].Clear();

        eventCount = 0;
    }

    /// <summary>
    /// ResetExcept and ResetRangeEvents clear the bit 1&lt;&lt;(index-1) for slot index, which matches
    /// GetIndex, where a flag bit is stored at log2(bit)+1.
    /// </summary>
    public void ResetExcept(EventBits exceptEvents)
    {
        for (int index = 0; index < eventHistory.Length; ++index)
        {
            // Slot 0 maps to bit 0, which no mask can match, so the Default slot is always cleared
            // here.
            uint bit = index == 0 ? 0u : (uint)1 << (index - 1);
            if (((uint)exceptEvents & bit) != 0)
                continue;

            currentEventBits &= ~((EventBits)bit);
            eventCount -= eventHistory[index].Count;
            eventHistory[index].Clear();
        }
    }

    public void ResetRangeEvents()
    {
        for(int index =0; index < eventHistory.Length; ++index)
        {
            uint bit = index == 0 ? 0u : (uint)1 << (index - 1);
            switch (bit)
            {
                case (uint)EventBits.Near:
                case (uint)EventBits.Mid:
                case (uint)EventBits.Far:
                case (uint)EventBits.Max:
                case (uint)EventBits.OutOfRange:
                    currentEventBits &= ~((EventBits)bit);
                    eventCount -= eventHistory[index].Count;
                    eventHistory[index].Clear();
                    break;
            }
        }
    }

    public int GetCount()
    {
        return eventCount;
    }

    private int GetIndex(EventBits eventBit)
    {
        if (eventBit == EventBits.Default)
            return 0;
        else
            return MathFunctions.LogBase2((uint)eventBit) + 1;
    }

    /// <summary>
    /// Returns the live list, so changes made through it are not reflected in eventCount or
    /// currentEventBits.
    /// </summary>
    public List<EventBase> GetEvents(EventBits eventBit)
    {
        int index = GetIndex(eventBit);
        return eventHistory[index];
    }

    public void RemoveEvent(EventBits eventBit, EventBase eventData)
    {
        int index = GetIndex(eventBit);

        if (eventHistory[index].Remove(eventData))
            --eventCount;

        // The bit is cleared whenever the slot is empty, even when eventData was not found.
        if (eventHistory[index].Count == 0)
            currentEventBits &= ~eventBit;
    }

    public void SetTriggered(EventBits eventBit, EventBase eventData)
    {
        int index = GetIndex(eventBit);

        currentEventBits |= eventBit;

        // Duplicates are kept and counted separately, and RemoveEvent takes out one occurrence per
        // call.
        eventHistory[index].Add(eventData);
        ++eventCount;
    }
}
