/// <summary>
/// The THINK emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateThink : EmotionStateBase
{
    public EmotionStateThink(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.THINK, loopType, duration)
    {
    }
}
