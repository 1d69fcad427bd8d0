/// <summary>
/// The LONELINESS emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateLoneliness : EmotionStateBase
{
    public EmotionStateLoneliness(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.LONELINESS, loopType, duration)
    {
    }
}
