/// <summary>
/// Emotion loop modes: DEFAULT 0, ONCE 1 and LOOP 2.
/// </summary>
public enum E_EMOTION_LOOP_TYPE
{
	DEFAULT,
	ONCE,
	LOOP
}
