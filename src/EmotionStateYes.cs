/// <summary>
/// The YES emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateYes : EmotionStateBase
{
    public EmotionStateYes(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.YES, loopType, duration)
    {
    }
}
