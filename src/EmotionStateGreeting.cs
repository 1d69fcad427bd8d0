/// <summary>
/// The GREETING emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateGreeting : EmotionStateBase
{
    public EmotionStateGreeting(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.GREETING, loopType, duration)
    {
    }
}
