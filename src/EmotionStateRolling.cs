/// <summary>
/// The ROLLING emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateRolling : EmotionStateBase
{
    public EmotionStateRolling(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.ROLLING, loopType, duration)
    {
    }
}
