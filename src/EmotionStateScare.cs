/// <summary>
/// The SCARE emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateScare : EmotionStateBase
{
    public EmotionStateScare(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.SCARE, loopType, duration)
    {
    }
}
