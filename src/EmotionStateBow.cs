/// <summary>
/// The BOW emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateBow : EmotionStateBase
{
    public EmotionStateBow(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.BOW, loopType, duration)
    {
    }
}
