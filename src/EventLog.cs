using System.Collections.Generic;

/// <summary>
/// One analytics entry: a sequence number, the source that caused it, its key and value fields,
/// and numbered sets of fields for lists (one set per changed item). ToJson writes it for the hub.
/// </summary>
public class EventLog
{
    public uint seqID;
    public EventSources source;

    private readonly Dictionary<string, object> data = new Dictionary<string, object>();
    private readonly List<Dictionary<string, object>> sets = new List<Dictionary<string, object>>();

    public EventLog(uint seqID, EventSources source)
    {
        this.seqID = seqID;
        this.source = source;
    }

    /// <summary>
    /// An entry holding just one field, to be copied into others with AddFrom.
    /// </summary>
    public static EventLog WithData(EventKeys key, object value)
    {
        return new EventLog(0, default(EventSources)).AddData(key, value);
    }

    /// <summary>
    /// Numbers and text are kept as they are; other values (enums, exceptions, ...) as their text. A
    /// key added again replaces its value.
    /// </summary>
    public EventLog AddData(EventKeys key, object value)
    {
        data[key.ToString()] = ToValue(value);
        return this;
    }

    /// <summary>
    /// A set not started yet is started (the board order's log numbers its sets by the material's index).
    /// </summary>
    public EventLog AddData(int setIndex, EventKeys key, object value)
    {
        while (sets.Count <= setIndex)
            sets.Add(new Dictionary<string, object>());
        sets[setIndex][key.ToString()] = ToValue(value);
        return this;
    }

    /// <summary>
    /// Starts a new set and gives its index for AddData.
    /// </summary>
    public int GetNewSetIndex()
    {
        sets.Add(new Dictionary<string, object>());
        return sets.Count - 1;
    }

    public int GetSetCount()
    {
        return sets.Count;
    }

    /// <summary>
    /// Copies the other entry's fields and sets into this one.
    /// </summary>
    public void AddFrom(EventLog other)
    {
        foreach (KeyValuePair<string, object> field in other.data)
        {
            data[field.Key] = field.Value;
        }
        foreach (Dictionary<string, object> set in other.sets)
        {
            sets.Add(new Dictionary<string, object>(set));
        }
    }

    public string ToJson()
    {
        var json = new Dictionary<string, object>(data);
        json["seq"] = seqID;
        json["source"] = source.ToString();
        if (sets.Count > 0)
        {
            json["sets"] = sets;
        }
        return System.Text.Json.JsonSerializer.Serialize(json);
    }

    private static object ToValue(object value)
    {
        if (value == null || value is string || value is bool || value is int || value is long || value is uint
            || value is short || value is float || value is double)
        {
            return value;
        }
        return value.ToString();
    }
}
