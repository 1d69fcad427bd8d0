/// <summary>
/// The HANDKISS emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateHandKiss : EmotionStateBase
{
    public EmotionStateHandKiss(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.HANDKISS, loopType, duration)
    {
    }
}
