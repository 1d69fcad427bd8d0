namespace BehaviorTree
{
    /// <summary>
    /// Names shared between agents and their scripts.
    /// </summary>
    public static class BehaviorHelper
    {
        /// <summary>
        /// Blackboard name of the agent's current state variable.
        /// </summary>
        public const string StateValueKey = "State";
    }
}
