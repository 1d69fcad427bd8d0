using System.Collections;

/// <summary>
/// An emotion a character plays over its body state: the clip "emotion_{name}01" of the emotion
/// anim set. ONCE (and DEFAULT) plays the clip once; LOOP keeps it for the given duration. When
/// it is over the emotion manager is emptied, so the character's emotion reads DEFAULT again.
/// </summary>
public class EmotionStateBase : StateBaseEx
{
    protected CharacterBase character;
    private string clipName;
    private E_EMOTION_LOOP_TYPE loopType;
    private float duration;

    protected EmotionStateBase(E_EMOTION_STATE emotion, E_EMOTION_LOOP_TYPE loopType, float duration)
        : base((int)emotion)
    {
        this.clipName = "emotion_" + emotion.ToString().ToLowerInvariant() + "01";
        this.loopType = loopType;
        this.duration = duration;
    }

    public void Setup(CharacterBase character)
    {
        this.character = character;
    }

    public override IEnumerator Run()
    {
        float length = character.ChangeCharacterAnimation(clipName, true);
        yield return new StateWaitForSeconds(loopType == E_EMOTION_LOOP_TYPE.LOOP ? duration : length);
        manager.ReleaseState();
    }
}
