/*
 * Runs GOActions at given network times, using one coroutine that repeatedly waits for the
 * earliest active slot. An action already due runs at once while the object is active; otherwise
 * it is stored and run after the next enable. dirtySlot tells the waiting coroutine to pick again
 * when a slot is added. StopAll and freeing to the pool drop every slot and stop the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TraitTimeTrigger : PoolableComponent
{
    /// <summary>
    /// active becomes false once the action has run, which makes the slot reusable.
    /// </summary>
    class Slot
    {
        public System.DateTime when;
        public GOAction action;
        public bool active;
    }

    List<Slot> slots;
    bool dirtySlot = false;
    bool activeCoroutine = false;

    void AddToSlot(Slot slot)
    {
        if (slots == null)
        {
            slots = new List<Slot>();
        }

        dirtySlot = true;
        // Reuses the first inactive slot before growing the list.
        for (int i = 0; i < slots.Count; i++)
        {
            if (!slots[i].active)
            {
                slots[i] = slot;
                return;
            }
        }
        slots.Add(slot);
    }

    Slot GetEarlestSlot()
    {
        Slot slot = null;
        if (slots != null)
        {
            // Sorts the whole list in place by time, inactive slots included, then returns the
            // earliest active slot or null. It also clears dirtySlot.
            slots.Sort((Slot obj1, Slot obj2) =>
            {
                return obj1.when.CompareTo(obj2.when);
            });
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots[i].active)
                {
                    slot = slots[i];
                    break;
                }
            }
        }
        dirtySlot = false;
        return slot;
    }

    public void Run(System.DateTime when, GOAction action)
    {
        System.DateTime now = ManagerBase<NetworkManager>.Instance.Now;
        if (now < when)
        {
            Slot slot = new Slot
            {
                when = when,
                action = action,
                active = true
            };
            AddToSlot(slot);
            // Only one coroutine runs. A running coroutine notices the new slot through dirtySlot
            // within about a second.
            if (!activeCoroutine && gameObject.activeInHierarchy)
            {
                StartCoroutine(WaitAndRun());
            }
        }
        else
        {
            if (gameObject.activeInHierarchy)
            {
                action.Do();
            }
            else
            {
                Slot slot = new Slot
                {
                    when = when,
                    action = action,
                    active = true
                };
                AddToSlot(slot);
            }
        }
    }

    public void StopAll()
    {
        if (slots != null)
            slots.Clear();

        StopAllCoroutines();
        activeCoroutine = false;
    }

    IEnumerator WaitAndRun()
    {
        activeCoroutine = true;
        Slot slot = GetEarlestSlot();

        bool foundNew = false;
        while (slot != null)
        {
            // The int cast truncates, so this loop exits when less than a second remains (for
            // example, 0.7 s becomes 0). The remainder is waited exactly further down.
            while ((int)(slot.when - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds > 0)
            {
                yield return new WaitForSecondsRealtime(1f);
                if (dirtySlot)
                {
                    slot = GetEarlestSlot();
                    foundNew = true;
                    break;
                }
            }
            // Restarts the outer loop with the newly picked earliest slot instead of running the
            // old one.
            if(foundNew)
            {
                foundNew = false;
                continue;
            }

            var dt = (slot.when - ManagerBase<NetworkManager>.Instance.Now).TotalSeconds;
            if (dt > 0)
            {
                yield return new WaitForSecondsRealtime((float)dt);
            }
            slot.action.Do();
            // Marked inactive after running, so it is not picked again and can be reused.
            slot.active = false;
            slot = GetEarlestSlot();
        }
        activeCoroutine = false;
    }

    /// <summary>
    /// Unity stops coroutines on deactivation, so the flag is reset to let OnEnable start a new
    /// one.
    /// </summary>
    void OnDisable()
    {
        activeCoroutine = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (slots == null)
        {
            return;
        }
        
        // Slots kept while disabled, including overdue ones, resume here; an overdue slot runs
        // without waiting.
        Slot slot = GetEarlestSlot();
        if (slot != null)
        {
            StartCoroutine(WaitAndRun());
        }
    }

    protected override void OnFreePool()
    {
        StopAll();
    }

    // getter
    public System.DateTime GetEarlestTime()
    {
        if (slots != null && slots.Count > 0)
            return slots[0].when;
        else
            return System.DateTime.MinValue;
    }
}
