/// <summary>
/// Emotion states by their older names: no emotion is the default state.
/// </summary>
public static class E_CHARACTER_EMOTION_STATE
{
	public const E_EMOTION_STATE NONE = E_EMOTION_STATE.DEFAULT;
}
