/// <summary>
/// The SERIOUS emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateSerious : EmotionStateBase
{
    public EmotionStateSerious(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.SERIOUS, loopType, duration)
    {
    }
}
