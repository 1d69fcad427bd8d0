/// <summary>
/// Steps of a quest talk, and a yes, no or cancel answer; both enums default to None.
/// </summary>
public enum QuestTalkState
{
	None,
	Open,
	NpcTalk,
	ItemSupplyNotEnough,
	ItemSupplyClose,
	Complete,
}

public enum QuestionResult
{
	None,
	Yes,
	No,
	Cancel,
}
