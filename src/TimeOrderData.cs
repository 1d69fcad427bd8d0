/// <summary>
/// The avatar's current time order as the quest manager keeps it. isLock is set while a request
/// about the order is on its way, so the dialog does not send a second one.
/// </summary>
public class TimeOrderData
{
    public TimeOrderData(QuavaRix.TimeOrder timeOrder)
    {
        TimeOrder = timeOrder;
    }

    public QuavaRix.TimeOrder TimeOrder { get; private set; }

    public bool isLock;
}
