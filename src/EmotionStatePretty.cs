/// <summary>
/// The PRETTY emotion (see EmotionStateBase).
/// </summary>
public class EmotionStatePretty : EmotionStateBase
{
    public EmotionStatePretty(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.PRETTY, loopType, duration)
    {
    }
}
