/// <summary>
/// The TEASE emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateTease : EmotionStateBase
{
    public EmotionStateTease(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.TEASE, loopType, duration)
    {
    }
}
