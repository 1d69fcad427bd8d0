/// <summary>
/// The SMILE emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateSmile : EmotionStateBase
{
    public EmotionStateSmile(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.SMILE, loopType, duration)
    {
    }
}
