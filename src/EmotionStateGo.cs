/// <summary>
/// The GO emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateGo : EmotionStateBase
{
    public EmotionStateGo(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.GO, loopType, duration)
    {
    }
}
