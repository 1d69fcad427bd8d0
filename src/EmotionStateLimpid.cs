/// <summary>
/// The LIMPID emotion (see EmotionStateBase).
/// </summary>
public class EmotionStateLimpid : EmotionStateBase
{
    public EmotionStateLimpid(E_EMOTION_LOOP_TYPE loopType, float duration)
        : base(E_EMOTION_STATE.LIMPID, loopType, duration)
    {
    }
}
