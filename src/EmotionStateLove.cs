/// <summary>
/// The LOVE emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateLove : EmotionStateBase
{
    public EmotionStateLove(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.LOVE, loopType, duration)
    {
    }
}
