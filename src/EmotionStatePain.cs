/// <summary>
/// The PAIN emotion (see EmotionStateBase).
/// </summary>
public class EmotionStatePain : EmotionStateBase
{
    public EmotionStatePain(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.PAIN, loopType, duration)
    {
    }
}
