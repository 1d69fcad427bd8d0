/// <summary>
/// The KISS emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateKiss : EmotionStateBase
{
    public EmotionStateKiss(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.KISS, loopType, duration)
    {
    }
}
