/// <summary>
/// An event passed to listeners: an int message type (a world or widget event enum value) and the
/// parameters it was sent with.
/// </summary>
public class EventBase
{
    private readonly int msgType;
    private readonly object[] param;

    public EventBase(int msgType, object[] param)
    {
        this.msgType = msgType;
        this.param = param ?? new object[0];
    }

    public int MsgType
    {
        get { return msgType; }
    }

    public int ParamCount
    {
        get { return param.Length; }
    }

    /// <summary>
    /// A missing parameter reads as null, so listeners can test optional ones.
    /// </summary>
    public object GetParam(int index)
    {
        return (index >= 0 && index < param.Length) ? param[index] : null;
    }
}
