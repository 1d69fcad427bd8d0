/// <summary>
/// The FRUSTRATION emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateFrustration : EmotionStateBase
{
    public EmotionStateFrustration(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.FRUSTRATION, loopType, duration)
    {
    }
}
