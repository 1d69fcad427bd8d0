/// <summary>
/// The LAUGHTER emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateLaughter : EmotionStateBase
{
    public EmotionStateLaughter(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.LAUGHTER, loopType, duration)
    {
    }
}
