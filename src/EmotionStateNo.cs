/// <summary>
/// The NO emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateNo : EmotionStateBase
{
    public EmotionStateNo(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.NO, loopType, duration)
    {
    }
}
