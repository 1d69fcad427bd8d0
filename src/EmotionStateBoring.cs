/// <summary>
/// The BORING emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateBoring : EmotionStateBase
{
    public EmotionStateBoring(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.BORING, loopType, duration)
    {
    }
}
