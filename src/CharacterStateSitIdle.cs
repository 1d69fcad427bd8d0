using System.Collections;

/// <summary>
/// Sitting idle on a seat, with the pose of the seat's kind; the handlers come from
/// CharacterStateSitStart.
/// </summary>
public class CharacterStateSitIdle : CharacterState
{
    public CharacterStateSitIdle(SitType sitType, Core.Action sitHandler = null, Core.Action cancelHandler = null)
        : base(E_CHARACTER_STATE.SIT_IDLE)
    {
        this.sitType = sitType;
        this.sitHandler = sitHandler;
        this.cancelHandler = cancelHandler;
    }

    public override void Enter()
    {
        string animName = "sit_idle01";
        switch (sitType)
        {
        case SitType.Recliner:
            animName = "sit_recliner_idle01";
            break;
        case SitType.Swing:
            animName = "sit_swing_idle01";
            break;
        case SitType.BenchTable:
            animName = "sit_bench_idle01";
            break;
        }
        character.ChangeCharacterAnimation(animName, reset, false);
    }

    public override void Leave()
    {
        // canceled turns false only after 0.3 s, so leaving sooner frees the seat and reports a
        // cancel.
        if (canceled)
        {
            character.UnoccupyProp();
            if (cancelHandler != null)
                cancelHandler();
        }
        base.Leave();
    }

    public override IEnumerator Run()
    {
        yield return new StateWaitForSeconds(0.3f);
        canceled = false;
        if (sitHandler != null)
            sitHandler();
    }

    private SitType sitType;
    private Core.Action sitHandler;
    private Core.Action cancelHandler;
    private bool canceled = true;
}
