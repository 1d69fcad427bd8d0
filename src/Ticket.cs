/*
 * Stores owned tickets keyed by reference id, each holding a count and its blueprint. The lookups
 * either read one entry by key, check whether a blueprint id has enough tickets, or total the
 * counts of a ticket type while optionally collecting the matching entries.
 */
using System;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class TicketItemData
{
    public TicketItemData()
    {
    }

    public int RefID { get; set; }
    public int Count { get; set; }

    public Ticket TicketRef { get; set; }
}

public class TicketData
{
    public TicketData()
    {
        Items = new Dictionary<int, TicketItemData>();
    }

    public Dictionary<int, TicketItemData> Items { get; set; }

    /// <summary>
    /// Scans by TicketRef.ID instead of the key and judges only the first match. For example,
    /// holding 2 answers true for 2 and false for 3.
    /// </summary>
    public bool HasItem(int ticketRefId, int count)
    {
        foreach (var pair in Items)
        {
            if (pair.Value.TicketRef.ID == ticketRefId)
                return count <= pair.Value.Count;
        }

        return false;
    }

    public TicketItemData GetItem(int ticketRefId)
    {
        TicketItemData item;
        Items.TryGetValue(ticketRefId, out item);

        return item;
    }

    /// <summary>
    /// A missing key yields 0 rather than null.
    /// </summary>
    public int FindItemByRefID(int ticketRefId)
    {
        TicketItemData item = GetItem(ticketRefId);

        if (item != null)
        {
            return item.Count;
        }

        return 0;
    }

    /// <summary>
    /// Sums quantities, unlike a per-entry count. For example, entries of the same type with counts
    /// 2 and 5 return 7. Matches are appended to matchedItems when it is not null.
    /// </summary>
    public int FindItemByRefType(TicketType ticketType, List<TicketItemData> matchedItems = null)
    {
        int ticketCount = 0;
        foreach (KeyValuePair<int, TicketItemData> pair in Items)
        {
            TicketItemData ticket = pair.Value;
            if (ticket.TicketRef.Type == ticketType)
            {
                ticketCount += ticket.Count;

                if (matchedItems != null)
                    matchedItems.Add(ticket);
            }
        }

        return ticketCount;
    }
}
