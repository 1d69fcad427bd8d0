/// <summary>
/// The SAD emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateSad : EmotionStateBase
{
    public EmotionStateSad(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.SAD, loopType, duration)
    {
    }
}
