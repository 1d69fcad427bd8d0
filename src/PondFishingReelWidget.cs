/*
 * Shows the reel control for pond fishing and turns press, release and drag-out into rod calls
 * and, in co-op, network messages. The handlers set state, which OnUpdateState reads each frame to
 * spin and wobble the wheel; whenever the rod is missing or can't take a press, state falls back
 * to Undefined. Until the rod allows a press, the panel stays half transparent and bobs in a
 * ping-pong loop; on the first frame it does, the panel turns opaque, stops bobbing and pops once.
 */
using UnityEngine;

public class PondFishingReelWidget : PopupBaseType1
{
    Transform baseWheel;
    Transform wheel;
    Transform knob;

    /// <summary>
    /// Seconds since the last press in unscaled time; drives the wobble sine waves.
    /// </summary>
    float rotateTime = 0f;

    bool isAnim = false;
    bool isAuto = false;

    /// <summary>
    /// Feeds the spin speeds; at 1, pull spins 550 + 100 / 10 = 560 degrees per second and release
    /// 550 + 10 = 560.
    /// </summary>
    float tension = 1f;

    public ReelState state = ReelState.Undefined;

    UIPanel panel;
    /// <summary>
    /// ID of the bob loop; 0 when none runs, checked before cancelling.
    /// </summary>
    int bounceTweenID;

    public enum ReelState
    {
        Undefined,
        Pull,
        Release
    }

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(this.transform.FindChild("Child"));
    }

    protected override void OnEndShrink()
    {
        if (bounceTweenID != 0)
        {
            LeanTween.cancel(bounceTweenID);
            bounceTweenID = 0;
        }
    }

    protected override void OnUpdateView()
    {
        baseWheel = viewTransform.Find("Base");
        wheel = viewTransform.Find("Wheel");
        wheel.Find("Sprite").gameObject.SetActive(false);
        // After HideReel, the base and wheel are hidden on the next view refresh.
        if (isAuto)
        {
            baseWheel.gameObject.SetActive(false);
            wheel.gameObject.SetActive(false);
        }
        knob = viewTransform.Find("Base/Knob");

        panel = this.GetComponent<UIPanel>();
        // Half alpha marks the reel as not yet usable; OnUpdateState raises it to 1 once the rod
        // allows a press.
        panel.alpha = 0.5f;

        SetKobSprite(false);

        if (bounceTweenID != 0)
            LeanTween.cancel(bounceTweenID);
        // Bobs up 10 units and back, 0.4 s each way, until cancelled.
        bounceTweenID = LeanTween.moveLocal(viewTransform.gameObject, new Vector3(0f, 10f), 0.4f).setEase(LeanTweenType.easeOutQuad).setLoopPingPong().id;
    }

    private void SetKobSprite(bool press)
    {
        knob.Find("On").gameObject.SetActive(press);
        knob.Find("Off").gameObject.SetActive(!press);
    }

    public void HideReel()
    {
        isAuto = true;
    }

    protected override void OnUpdateState()
    {
        if (state == ReelState.Pull)
        {
            float speed = 550f + 100f / (10f * tension);
            
            // Unscaled time keeps the reel moving even when Time.timeScale changes.
            rotateTime += Time.unscaledDeltaTime;
            baseWheel.localPosition = new Vector3(0f, Mathf.Sin(rotateTime * 60f) * 1.5f, 0f);

            // Scale swings between 1 and 1.1.
            float scale = 1f + (Mathf.Sin(rotateTime * 20f) + 1f) * 0.05f;
            baseWheel.localScale = new Vector3(scale, scale, scale);

            // Pull turns the wheel forward; release below turns it the other way.
            wheel.localEulerAngles = new Vector3(
                wheel.localEulerAngles.x,
                wheel.localEulerAngles.y,
                wheel.localEulerAngles.z + Time.unscaledDeltaTime * speed);
        }
        else if (state == ReelState.Release)
        {
            float speed = 550f + 10f * tension;
            
            rotateTime += Time.unscaledDeltaTime;
            baseWheel.localPosition = new Vector3(0f, Mathf.Sin(rotateTime * 60f) * 1.5f, 0f);
            baseWheel.localScale = new Vector3(1f, 1f, 1f);

            wheel.localEulerAngles = new Vector3(
                wheel.localEulerAngles.x,
                wheel.localEulerAngles.y,
                wheel.localEulerAngles.z - Time.unscaledDeltaTime * speed);
        }

        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        // The alpha check makes the pop run once per view refresh, since alpha then stays at 1.
        if (player.pondFishingrod != null && player.pondFishingrod.CanPressWheel() && panel.alpha < 1f)
        {
            panel.alpha = 1f;

            if (bounceTweenID != 0)
            {
                LeanTween.cancel(bounceTweenID);
                bounceTweenID = 0;
            }

            LeanTween.moveLocal(viewTransform.gameObject, Vector3.zero, 0.1f);
            LeanTween.scale(viewTransform.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setEase(LeanTweenType.easeOutCubic).setOnComplete(
                delegate()
                {
                    LeanTween.scale(viewTransform.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeInCubic);
                });

        }

        if (player.pondFishingrod == null || !player.pondFishingrod.CanPressWheel())
        {
            state = ReelState.Undefined;
        }
    }

    public void OnPressWheel()
    {
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        if (player.pondFishingrod == null || !player.pondFishingrod.CanPressWheel())
        {
            return;
        }

        // A repeated press while already pulling does nothing, so rotateTime and the rod aren't
        // reset mid-pull.
        if (state == ReelState.Pull)
        {
            return;
        }

        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Floating Pond Message"))
        {
            FloatingPondMessage message = ManagerBase<WidgetManager>.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
            if (message != null)
            {
                message.Hide(PondAlertMessageType.Pull);
            }
        }

        // Restarts the wobble phase for each new pull.
        rotateTime = 0f;

        state = ReelState.Pull;
        wheel.Find("Sprite").gameObject.SetActive(true);
        SetKobSprite(true);
        player.pondFishingrod.PressWheel();

        // In co-op, the pull is also sent over P2P with this character's sync ID.
        if (GameManager.CurrentMode == GameMode.CoOp)
        {
            CharacterNetSync selfNetSync = player.GetComponent<CharacterNetSync>();
            NetworkHelper.P2P.SendPondFishing(selfNetSync.GetCurrentSyncID(), E_CHARACTER_STATE.POND_FISHING_PULL.ToString());
        }
    }

    public void OnReleaseWheel()
    {
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        if (player.pondFishingrod == null || !player.pondFishingrod.CanPressWheel())
        {
            return;
        }

        if (state == ReelState.Release)
            return;

        state = ReelState.Release;
        SetKobSprite(false);
        player.pondFishingrod.ReleaseWheel();

        if (GameManager.CurrentMode == GameMode.CoOp)
        {
            CharacterNetSync selfNetSync = player.GetComponent<CharacterNetSync>();
            NetworkHelper.P2P.SendPondFishing(selfNetSync.GetCurrentSyncID(), E_CHARACTER_STATE.POND_FISHING_RELEASE.ToString());
        }
    }

    /// <summary>
    /// Same steps as OnReleaseWheel, so dragging off the wheel counts as letting go.
    /// </summary>
    public void OnDragOutWheel()
    {
        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();

        if (player.pondFishingrod == null || !player.pondFishingrod.CanPressWheel())
        {
            return;
        }

        if (state == ReelState.Release)
            return;

        state = ReelState.Release;
        SetKobSprite(false);
        player.pondFishingrod.ReleaseWheel();

        if (GameManager.CurrentMode == GameMode.CoOp)
        {
            CharacterNetSync selfNetSync = player.GetComponent<CharacterNetSync>();
            NetworkHelper.P2P.SendPondFishing(selfNetSync.GetCurrentSyncID(), E_CHARACTER_STATE.POND_FISHING_RELEASE.ToString());
        }
    }
}
