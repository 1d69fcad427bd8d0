using BehaviorTree;

/// <summary>
/// The comma-separated parameters of a dialog event or console command. Each one is an
/// expression of the given blackboard, evaluated when read; a missing one reads as empty.
/// </summary>
public class EventParam
{
    private string[] parameters;
    private Blackboard blackboard;

    public EventParam(string paramExpr, Blackboard blackboard)
    {
        this.parameters = string.IsNullOrEmpty(paramExpr) ? new string[0] : paramExpr.Split(',');
        this.blackboard = blackboard;
    }

    public string GetString(int index)
    {
        if (index < 0 || index >= parameters.Length)
        {
            return string.Empty;
        }
        return blackboard.GetStringFromExpr(parameters[index].Trim());
    }

    /// <summary>
    /// 0 when missing or not a number.
    /// </summary>
    public int GetInt(int index)
    {
        if (index < 0 || index >= parameters.Length)
        {
            return 0;
        }
        IntValue value = blackboard.GetIntFromExpr(parameters[index].Trim());
        return value != null ? value.Value : 0;
    }
}
