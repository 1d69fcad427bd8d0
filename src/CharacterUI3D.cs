/// <summary>
/// Three kinds of character cue; ActionCue is the zero default.
/// </summary>
public enum CharacterUI3D
{
	ActionCue,
	QuestCue,
	RewardCue
}
