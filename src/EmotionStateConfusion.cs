/// <summary>
/// The CONFUSION emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateConfusion : EmotionStateBase
{
    public EmotionStateConfusion(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.CONFUSION, loopType, duration)
    {
    }
}
