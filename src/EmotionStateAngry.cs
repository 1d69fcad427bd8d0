/// <summary>
/// The ANGRY emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateAngry : EmotionStateBase
{
    public EmotionStateAngry(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.ANGRY, loopType, duration)
    {
    }
}
