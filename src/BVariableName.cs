/*
 * A set of string constants, each equal to its own member name. They can be referenced as
 * compile-time constants wherever a fixed variable name string is needed.
 */
using System;

public class BVariableName
{
	public const string Unnamed = "Unnamed";

	public const string ItemRef = "ItemRef";

	public const string NpcRef = "NpcRef";

	public const string BuildingRef = "BuildingRef";

	public const string GameConfig = "GameConfig";

	/// <summary>
	/// Inside this class the names String, Math and DateTime refer to these constants, so code
	/// added here needs System.String, System.Math or System.DateTime to reach the types.
	/// </summary>
	public const string String = "String";

	public const string Logic = "Logic";

	public const string Math = "Math";

	public const string DateTime = "DateTime";

	public const string World = "World";

	public const string Town = "Town";

	public const string Player = "Player";

	public const string MyAvatar = "MyAvatar";

	public const string Quest = "Quest";

	public const string Speaker = "Speaker";

	public const string Trigger = "Trigger";

	public const string Event = "Event";

	public const string Target = "Target";

	public const string Who = "Who";

	public const string What = "What";

	public const string Where = "Where";

	public const string Time = "Time";

	public const string Length = "Length";

	public const string Capacity = "Capacity";

	public const string Count = "Count";

	public const string Perception = "Perception";

	public const string NpcMgr = "NpcMgr";

	public const string Agent = "Agent";

	public const string State = "State";

	public const string ActionButton = "ActionButton";
}
