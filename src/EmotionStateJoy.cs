/// <summary>
/// The JOY emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateJoy : EmotionStateBase
{
    public EmotionStateJoy(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.JOY, loopType, duration)
    {
    }
}
