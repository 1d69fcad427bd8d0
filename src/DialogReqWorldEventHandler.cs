/// <summary>
/// Routes dialog request events by ID; with only a default case, every event is logged as unknown.
/// </summary>
public class DialogReqWorldEventHandler
{

    public static void Process(string eventID, string actor, string param, BehaviorTree.Blackboard blackboard)
    {
        switch (eventID)
        {
            default:
            {
                QCon.LogError("[Dialog] Unknown request event: " + eventID);
                return;
            }
        }
    }

}
