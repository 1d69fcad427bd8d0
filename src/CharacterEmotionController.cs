/// <summary>
/// Emotion names used by the characters' state checks. EMOTION_END is the state of a character
/// whose emotion is over: no emotion playing.
/// </summary>
public class CharacterEmotionController
{
    public static class EmotionState
    {
        public const E_EMOTION_STATE EMOTION_END = E_EMOTION_STATE.DEFAULT;
    }
}
