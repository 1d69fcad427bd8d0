/// <summary>
/// Delegate for handling a network job; it gets the payload as object plus its NetJobContext.
/// </summary>
public delegate void NetJobHandler(object payload, NetJobContext context);
