/// <summary>
/// The APPLAUD emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateApplaud : EmotionStateBase
{
    public EmotionStateApplaud(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.APPLAUD, loopType, duration)
    {
    }
}
