/// <summary>
/// The SURPRISE emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateSurprise : EmotionStateBase
{
    public EmotionStateSurprise(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.SURPRISE, loopType, duration)
    {
    }
}
