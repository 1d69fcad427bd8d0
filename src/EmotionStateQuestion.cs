/// <summary>
/// The QUESTION emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateQuestion : EmotionStateBase
{
    public EmotionStateQuestion(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.QUESTION, loopType, duration)
    {
    }
}
