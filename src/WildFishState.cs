/*
 * Behaviour states for a wild fish. Idle waits until the fish has somewhere to go and then hands
 * over to Run. Run moves the fish slowly when near its target and quickly when far. Appear gives a
 * new fish its water color and an animation phase. Disappear dives the fish while fading it out,
 * hides it after two seconds, and has the leader remove the whole flock.
 */
using UnityEngine;

public class WildFishStateIdle : WildFishState
{
    ActionState action;

    int length;

    public WildFishStateIdle () : base (E_WILD_FISH_STATE.IDLE)
    {
    }

    public override void Enter ()
    {
        wildFish.ChangeAnimation ("idle01", false);
        this.length = UnityEngine.Random.Range (0, 3);
    }

    public override void Update ()
    {
        // Any remaining distance above 0.0001, such as a new target from MoveTo, starts Run.
        if (wildFish.DistanceToStop > 0.0001f) {
            manager.ChangeState (new WildFishStateRun ());
            return;
        }
    }
}

public class WildFishStateRun : WildFishState
{
    private bool isWalk;

    public WildFishStateRun () : base (E_WILD_FISH_STATE.RUN)
    {
    }

    public override void Enter ()
    {
        // Targets closer than 1 unit start at walking speed with the idle clip, and farther ones
        // use the swim clip at run speed.
        isWalk = wildFish.DistanceToStop < 1.0f;
        ChangeAnimation ();
    }

    void ChangeAnimation ()
    {
        if (isWalk) {
            wildFish.ChangeAnimation ("idle01", false);
        } else {
            wildFish.ChangeAnimation ("walk01", false);
        }
    }

    public override void Update ()
    {
        if (isWalk) {
            if (wildFish.DistanceToStop <= 0.0001f) {
                manager.ChangeState (new WildFishStateIdle ());
            } else {
                wildFish.Move (wildFish.walkSpeed);
            }
        } else {            
            // Once a running fish gets within 1 unit, it switches for good to walking speed and
            // the idle clip until it stops.
            if (wildFish.DistanceToStop < 1.0f) {
                isWalk = true;
                ChangeAnimation ();
            } else {
                wildFish.Move (wildFish.runSpeed);
            }
        }
    }
}

public class WildFishStateAppear : WildFishState
{
    public WildFishStateAppear () : base (E_WILD_FISH_STATE.APPEAR)
    {
    }

    public override void Enter ()
    {
        wildFish.SetColor (GameConfig.FishColorInWater);
        // A random start of 0 to 0.7 of the clip keeps the fish of one flock from swimming in
        // step.
        wildFish.ChangeAnimation ("walk01", true, UnityEngine.Random.Range (0.0f, 0.7f));
    }

    public override void Update ()
    {
    }
}

public class WildFishStateDisappear : WildFishState
{
    private bool dueToLifetime;

    public WildFishStateDisappear (bool dueToLifetime) : base (E_WILD_FISH_STATE.DISAPPEAR)
    {
        this.dueToLifetime = dueToLifetime;
    }

    public override void Enter ()
    {
        // A fish at the end of its path dives 8 units ahead along its direction; a dismissed fish
        // dives 10 units back. Both go 3 units deeper.
        var diveTarget = dueToLifetime ? wildFish.currentPosition + (wildFish.CurrentDirection * 8) : wildFish.currentPosition - (wildFish.CurrentDirection * 10);
        var diveHeight = wildFish.currentHeight - 3.0f;

        var diveTargetPosition = MathFunctions.GetWorldPhysicPosByLogicPos (true, diveTarget, diveHeight);

        wildFish.UpdateTargetPosition (diveTargetPosition);
        wildFish.ChangeAnimation ("walk01", true);
        wildFish.SetRotateSpeed (5.0f);
    }

    public override void Update ()
    {
        if (stateTime > 0.6f) {
            // The fade runs from the in-water alpha to 0 between 0.6 s and 1.6 s, eased with
            // easeOutQuad.
            wildFish.SetAlpha ((1.0f - MathFunctions.TweenCurve (LeanTweenType.easeOutQuad, 0.0f, 1.0f, Mathf.Clamp01 (stateTime - 0.6f))) * GameConfig.FishColorInWater.a);
        }

        if (stateTime > 2.0f) {
            // Each fish hides itself at 2 s. The leader also has the manager destroy its flock,
            // which releases every fish controller in it, including ones still fading.
            wildFish.gameObject.SetActive (false);

            if (wildFish.leader) {
                ManagerBase<WildFishManager>.Instance.DestroyController (new InstanceID (IdentifierType.WildFishFlock, wildFish.flockID));
            }

            return;
        }

        // Move runs only while the fish has not yet been hidden; after that Update returns first.
        wildFish.Move (3.0f);
    }
}
