/*
 * Drives global wind shader parameters from named presets, either snapped to at once or blended
 * over time, and cycles through presets with a small state machine. Each frame, Update first ticks
 * the StateManager, whose Idle and Blow states pick a preset and raise blendNow. The controller
 * then starts or continues a blend toward that preset and adds a sine pulse, with extra trembling
 * on its rising half, to the base power. It publishes the result through global shader properties.
 * ApplyWindStyles starts the cycle: Idle holds Calm for a random time, then hands over to Blow
 * with a weighted random style, which returns to Idle when its own time runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class WindSetting
{
    /// <summary>
    /// Must equal a WindPresets member's name, because GetWindSetting matches on this string.
    /// </summary>
    public string state;
    public Vector4 windDirectionRange;          // (x, y) => 이전 Vector2.. (z, w) => 새로운 Vector2. 두 벡터 사이 어딘가로 블렌드
    /// <summary>
    /// When set, applying or blending to this preset leaves the wind direction to its previous
    /// value.
    /// </summary>
    public bool noWindDir;
    public float windPower;
    public float windPulseMagnitude;
    public float windPulseFrequency;
    public float windPulseTremblingMagnitude;
    public float windPulseTremblingFrequency;
    public float tremblingAmplitude;
    public float tremblingFrequency;
}

public class WindController : MonoBehaviour
{
    public Vector2 windDirection;
    public float windPower = 0.1f;
    public float windPulseMagnitude = 0.1f;
    public float windPulseFrequency = 0.1f;
    public float windPulseTremblingMagnitude = 0.05f;
    public float windPulseTremblingFrequency = 2f;
    public float tremblingAmplitude = 0.5f;
    public float tremblingFrequency = 1f;
    public Transform windZone;
    public List<WindSetting> presets;
    public WindPresets currentPreset;
    public float blendSpeed;
    public bool blendNow = false; // 발생시킨 후에는 스스로 false로 바꾼다
    /// <summary>
    /// Blend progress from 0 to 1. A nonzero value keeps Update calling BlendSetting each frame; 0
    /// means no blend is running.
    /// </summary>
    private float blendTime;
    private WindSetting blendSource;
    private WindSetting blendTarget;
    private Vector2 blendSourceDir;
    private Vector2 blendTargetDir;
    public bool updateNow;     // for inspector test
    public bool ignoreState;
    /// <summary>
    /// Direction times pulsed power. Update recomputes it every frame and GetFinalWind reads it.
    /// </summary>
    private Vector2 finalWind;
    private StateManager stateManager = new StateManager();

    // Use this for initialization
    void Start()
    {
        // init state
        blendNow = false;
        updateNow = false;
    }
    public Vector2 GetFinalWind()
    {
        return finalWind;
    }

    private WindSetting GetWindSetting(WindPresets presetType)
    {
        // Returns null when no preset has that name; Update checks for this before applying.
        return presets.Find(preset => { return (preset.state == presetType.ToString()); });
    }

    private void ApplySetting(WindSetting setting)
    {
        // Cancels any running blend so Update does not keep overwriting the values set here. This
        // also clears blendNow, so a blend requested in the same frame is dropped.
        StopBlending();

        if (!setting.noWindDir)
        {
            Vector2 prev = new Vector2(setting.windDirectionRange.x, setting.windDirectionRange.y);
            Vector2 next = new Vector2(setting.windDirectionRange.z, setting.windDirectionRange.w);

            // Turns prev clockwise in (x, y) by a random angle up to the angle between prev and
            // next. For example, prev (0, 1) and next (1, 0) give 0…90°, and 90° lands on (1, 0).
            float angle = Vector2.Angle(prev, next);
            float rndAngle = Mathf.Deg2Rad * UnityEngine.Random.Range(0, angle);

            Vector2 dir = new Vector2(prev.x * Mathf.Cos(rndAngle) + prev.y * Mathf.Sin(rndAngle), prev.y * Mathf.Cos(rndAngle) - prev.x * Mathf.Sin(rndAngle));
            windDirection = dir.normalized;
        }

        windPower = setting.windPower;
        windPulseFrequency = setting.windPulseFrequency;
        windPulseMagnitude = setting.windPulseMagnitude;
        windPulseTremblingFrequency = setting.windPulseTremblingFrequency;
        windPulseTremblingMagnitude = setting.windPulseTremblingMagnitude;

        tremblingAmplitude = setting.tremblingAmplitude;
        tremblingFrequency = setting.tremblingFrequency;
    }

    private void ApplyBlendSetting(WindSetting setting)
    {
        // Snapshots the live values as the blend start; the target is the preset object itself.
        blendSource = new WindSetting();
        blendSource.windPower = windPower;
        blendSource.windPulseFrequency = windPulseFrequency;
        blendSource.windPulseMagnitude = windPulseMagnitude;
        blendSource.windPulseTremblingFrequency = windPulseTremblingFrequency;
        blendSource.windPulseTremblingMagnitude = windPulseTremblingMagnitude;

        blendSource.tremblingAmplitude = tremblingAmplitude;
        blendSource.tremblingFrequency = tremblingFrequency;

        blendSourceDir = windDirection;

        blendTarget = setting;

        // With noWindDir the previous blendTargetDir is kept, so the direction blends toward
        // whatever the last blend aimed at.
        if (!setting.noWindDir)
        {
            Vector2 prev = new Vector2(setting.windDirectionRange.x, setting.windDirectionRange.y);
            Vector2 next = new Vector2(setting.windDirectionRange.z, setting.windDirectionRange.w);

            float angle = Vector2.Angle(prev, next);
            float rndAngle = Mathf.Deg2Rad * UnityEngine.Random.Range(0, angle);

            Vector2 dir = new Vector2(prev.x * Mathf.Cos(rndAngle) + prev.y * Mathf.Sin(rndAngle), prev.y * Mathf.Cos(rndAngle) - prev.x * Mathf.Sin(rndAngle));
            blendTargetDir = dir.normalized;
        }


        blendTime = 0f;
        // Takes the first step now, which makes blendTime nonzero so Update continues the blend.
        // With blendSpeed 0, blendTime stays 0 and the blend ends after this step.
        BlendSetting();
    }

    private void BlendSetting()
    {
        // For example, blendSpeed 0.5 completes the blend in about 2 s of frame time.
        blendTime = Mathf.Min(blendTime + Time.deltaTime * blendSpeed, 1f);

        float angle = Vector2.Angle(blendSourceDir, blendTargetDir);
        // The angle is unsigned, so the source direction always turns the same way, clockwise seen
        // from above, by up to that angle. For example, source (0, 1) with a 90° angle ends at (1,
        // 0).
        Vector3 blendedDir = Quaternion.Euler(0, Mathf.LerpAngle(0, angle, blendTime), 0) * new Vector3(blendSourceDir.x, 0f, blendSourceDir.y);
        windDirection = new Vector2(blendedDir.x, blendedDir.z).normalized;

        windPower = Mathf.SmoothStep(blendSource.windPower, blendTarget.windPower, blendTime);
        // The step is 1 or 0, not blendTime. The pulse frequency switches to the target at the
        // start when the target's pulse magnitude is larger; otherwise it stays at the source
        // until the end below.
        windPulseFrequency = Mathf.SmoothStep(blendSource.windPulseFrequency, blendTarget.windPulseFrequency, (blendTarget.windPulseMagnitude > blendSource.windPulseMagnitude) ? 1 : 0);
        windPulseMagnitude = Mathf.SmoothStep(blendSource.windPulseMagnitude, blendTarget.windPulseMagnitude, blendTime);
        windPulseTremblingFrequency = Mathf.SmoothStep(blendSource.windPulseTremblingFrequency, blendTarget.windPulseTremblingFrequency, (blendTarget.windPulseTremblingMagnitude > blendSource.windPulseTremblingMagnitude) ? 1 : 0);
        windPulseTremblingMagnitude = Mathf.SmoothStep(blendSource.windPulseTremblingMagnitude, blendTarget.windPulseTremblingMagnitude, blendTime);

        tremblingAmplitude = Mathf.SmoothStep(blendSource.tremblingAmplitude, blendTarget.tremblingAmplitude, blendTime);
        tremblingFrequency = Mathf.SmoothStep(blendSource.tremblingFrequency, blendTarget.tremblingFrequency, blendTime);

        // Resetting to 0 ends the blend, since Update continues it only while blendTime > 0.
        if (blendTime >= 1f)
        {
            blendTime = 0;
            if (blendTarget.windPulseMagnitude <= blendSource.windPulseMagnitude)
                windPulseFrequency = blendTarget.windPulseFrequency;
            if (blendTarget.windPulseTremblingMagnitude <= blendSource.windPulseTremblingMagnitude)
                windPulseTremblingFrequency = blendTarget.windPulseTremblingFrequency;
        }
    }

    private void StopBlending()
    {
        blendTime = 0f;
        blendNow = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Ticked first, so a state change this frame can set currentPreset and blendNow before
        // they are read below.
        if (ignoreState == false)
            stateManager.Update();

        // Snaps to the preset at once. This goes through StopBlending, which clears any blendNow
        // set for the same frame.
        if (updateNow)
        {
            if (currentPreset != WindPresets.None)
            {
                WindSetting setting = GetWindSetting(currentPreset);
                if (setting != null)
                    ApplySetting(setting);
            }
            updateNow = false;
        }
        // Starts a blend and clears the request; otherwise an unfinished blend advances one step.
        if (blendNow)
        {
            if (currentPreset != WindPresets.None)
            {
                WindSetting setting = GetWindSetting(currentPreset);
                if (setting != null)
                    ApplyBlendSetting(setting);
            }
            blendNow = false;
        }
        else if (blendTime > 0)
        {
            BlendSetting();
        }

        Vector2 dir = windDirection.normalized;
        // When set, the wind zone overrides the blended direction with its forward axis projected
        // onto XZ. Power still comes from the blended values.
        if (windZone != null)
        {
            Vector3 tmp = windZone.transform.forward;
            dir = new Vector2(tmp.x, tmp.z).normalized;
        }

        // The pulse swings between ±windPulseMagnitude. Trembling is added only on the positive
        // half and scales with the pulse.
        float pluse = Mathf.Sin(Time.time * windPulseFrequency) * windPulseMagnitude;

        float pluseTrembling = 0;
        if (pluse > 0) // 바람이 강해질 때만 떨림 발생
            pluseTrembling = Mathf.Max(Mathf.Sin(Time.time * windPulseTremblingFrequency) * windPulseTremblingMagnitude * pluse, -0.3f);

        // The floor keeps the wind vector from vanishing or flipping. For example, power 0.1,
        // pulse 0.1 and trembling 0.05 × 1 × 0.1 = 0.005 give a length of 0.205.
        finalWind = dir * Mathf.Max(windPower + pluse + pluseTrembling, 0.001f);

        SetShaderParams();
    }

    private void SetShaderParams()
    {
        // Global properties reach every shader that declares these names. The Vector2 is passed
        // with z and w set to zero.
        Shader.SetGlobalFloat("_WindPower", windPower);
        Shader.SetGlobalVector("_WindSpeed", finalWind);
        Shader.SetGlobalFloat("_TremblingAmplitude", tremblingAmplitude);
        Shader.SetGlobalFloat("_TremblingFrequency", tremblingFrequency);
    }

    public void ApplyWindStyles(List<WindStyle> styles)
    {
        // Replacing the state with a new Idle restarts the Calm–Blow cycle with the given styles.
        stateManager.ChangeState(new WindStateIdle(styles, this), true);
    }
}


// state
public class WindState : StateBaseEx
{
    /// <summary>
    /// Passes the enum value as the base class's int state id.
    /// </summary>
    protected WindState(E_WIND_STATE state) : base((int)state)
    {
    }
}

public class WindStateIdle : WindState
{
    WindController controller;
    List<WindStyle> styles;

    float stateTimeOut;

    public WindStateIdle(List<WindStyle> styles, WindController controller) : base(E_WIND_STATE.Idle)
    {
        this.styles = styles;
        this.controller = controller;
    }

    public override void Enter()
    {
        ApplyCalmStyle();
    }

    void ApplyCalmStyle()
    {
        WindStyle calmStyle = null;
        if (styles != null)
            calmStyle = styles.Find(style => { return style.preset == WindPresets.Calm; });

        // durationRange.x and .y bound the random stay, measured in the same units as stateTime.
        // Without a Calm style, the stay is drawn from 60–120.
        if (calmStyle != null)
            stateTimeOut = UnityEngine.Random.Range(calmStyle.durationRange.x, calmStyle.durationRange.y);
        else
            stateTimeOut = UnityEngine.Random.Range(60f, 120f);

        controller.currentPreset = WindPresets.Calm;
        // Requests a blend to Calm, which the controller starts on its next Update.
        controller.blendNow = true;
    }

    // weight based selection
    int GetNextWindStyleIndex()
    {
        // Weighted random pick over the non-Calm styles. For example, weights Calm 5, A 2, B 1
        // give a total of 3; a draw in [0, 2) picks A and one in [2, 3) picks B. Returns -1 when
        // styles is null, when no weight is left, or when the draw lands exactly on the total,
        // which the inclusive float range can return.
        if (styles == null)
            return -1;

        float totalWeight = 0f;
        for (int i = 0; i < styles.Count; i++)
        {
            if (styles[i].preset == WindPresets.Calm)
                continue;
            totalWeight += styles[i].weight;
        }

        float randomWeight = UnityEngine.Random.Range(0f, totalWeight);
        int nextStateIndex = -1;
        totalWeight = 0f;
        for (int i = 0; i < styles.Count; i++)
        {
            if (styles[i].preset == WindPresets.Calm)
                continue;

            if (totalWeight <= randomWeight && randomWeight < (totalWeight + styles[i].weight))
            {
                nextStateIndex = i;
                break;
            }
            totalWeight += styles[i].weight;
        }

        return nextStateIndex;
    }

    public override void Update()
    {
        if (stateTime > stateTimeOut)
        {
            int nextStateIndex = GetNextWindStyleIndex();
            // -1 restarts the Calm period with a new timeout instead of switching state.
            if (nextStateIndex != -1)
                manager.ChangeState(new WindStateBlow(styles, nextStateIndex, controller), false);
            else
            {
                // restart calm
                ResetTime();
                ApplyCalmStyle();
            }
        }
    }
}

public class WindStateBlow : WindState
{
    WindController controller;
    List<WindStyle> styles;
    int styleIndex;
    float stateTimeOut;

    public WindStateBlow(List<WindStyle> styles, int styleIndex, WindController controller) : base(E_WIND_STATE.Blow)
    {
        this.controller = controller;
        this.styles = styles;
        this.styleIndex = styleIndex;
    }

    public override void Enter()
    {
        // styleIndex comes from GetNextWindStyleIndex, so it points at a non-Calm entry of this
        // same list.
        WindStyle targetStyle = styles[styleIndex];
        stateTimeOut = UnityEngine.Random.Range(targetStyle.durationRange.x, targetStyle.durationRange.y);

        controller.currentPreset = targetStyle.preset;
        // Same handoff as Idle: the controller blends to this preset on its next Update.
        controller.blendNow = true;
    }

    public override void Update()
    {
        if (stateTime > stateTimeOut)
        {
            // Returns to a fresh Idle, whose Enter blends to Calm again and draws a new calm
            // duration.
            manager.ChangeState(new WindStateIdle(styles, controller), false);
        }
    }
}
