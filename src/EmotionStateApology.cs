/// <summary>
/// The APOLOGY emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateApology : EmotionStateBase
{
    public EmotionStateApology(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.APOLOGY, loopType, duration)
    {
    }
}
