/// <summary>
/// The SHY emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateShy : EmotionStateBase
{
    public EmotionStateShy(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.SHY, loopType, duration)
    {
    }
}
