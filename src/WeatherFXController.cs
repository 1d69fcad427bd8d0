/*
 * Switches five ambient particle effects on and off from per-weather presets; the effects are
 * found by child name under fxParent. An effect emits only when the quality setting's
 * enableWeatherEffect is on. Awake seeds the preset list with one entry per weather other than
 * None when the list is empty. Start then finds the effects and silences them, and ApplyWeather or
 * BlendWeather drive emission from there. Presets are matched to E_WEATHER_FX by the enum member's
 * name string. Because of ExecuteInEditMode, Update also runs in the editor, where ticking
 * updateNow reapplies the current preset or, for None, the five inspector toggles.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

[ExecuteInEditMode]
public class WeatherFXController : MonoBehaviour
{
    public Transform fxParent;
    /// <summary>
    /// Manual toggles, read only when Update reapplies while currentPreset is None.
    /// </summary>
    public bool dayEnable = false;
    public bool nightEnable = false;
    public bool snowEnable = false;
    public bool rainEnable = false;
    public bool sakuraEnable = false;
    public E_WEATHER_FX currentPreset;
    public bool updateNow;
    public List<WeatherFXSetting> presets;
    private ParticleEmitter fxDay;
    private ParticleEmitter fxNight;
    private ParticleSystem fxRain;
    private ParticleEmitter fxSnow;
    private ParticleEmitter fxSakura;
    /// <summary>
    /// Full emission range for the legacy emitters. BlendWeather fades between zero and these
    /// values, and SetEmit restores them.
    /// </summary>
    private const float MinEmitterEmission = 35f;
    private const float MaxEmitterEmission = 50f;
    /// <summary>
    /// Full particle cap for the rain ParticleSystem. BlendWeather lowers it and ApplyWeather
    /// restores it.
    /// </summary>
    private const float MaxPSParticles = 1000f;

    private void Awake()
    {
        // Defaults are seeded only when nothing is configured, so edited presets are kept. Each
        // new entry starts with every effect off.
        if (presets.Count == 0)
        {
            foreach (E_WEATHER_FX iter in Enum.GetValues(typeof(E_WEATHER_FX)))
            {
                if (iter == E_WEATHER_FX.None)
                    continue;
                presets.Add(new WeatherFXSetting() { weatherFX = iter.ToString() });
            }

            // Each weather turns on exactly one effect here. The lookups succeed because the
            // entries were just added under the same names.
            WeatherFXSetting setting = GetFXSetting(E_WEATHER_FX.ClearDay);
            setting.dayEnable = true;
            setting = GetFXSetting(E_WEATHER_FX.ClearNight);
            setting.nightEnable = true;

            setting = GetFXSetting(E_WEATHER_FX.RainyMorning);
            setting.rainEnable = true;
            setting = GetFXSetting(E_WEATHER_FX.RainyDay);
            setting.rainEnable = true;
            setting = GetFXSetting(E_WEATHER_FX.RainyNight);
            setting.rainEnable = true;

            setting = GetFXSetting(E_WEATHER_FX.SnowyMorning);
            setting.snowEnable = true;
            setting = GetFXSetting(E_WEATHER_FX.SnowyDay);
            setting.snowEnable = true;
            setting = GetFXSetting(E_WEATHER_FX.SnowyNight);
            setting.snowEnable = true;

            setting = GetFXSetting(E_WEATHER_FX.SakuraMorning);
            setting.sakuraEnable = true;
            setting = GetFXSetting(E_WEATHER_FX.SakuraDay);
            setting.sakuraEnable = true;
            setting = GetFXSetting(E_WEATHER_FX.SakuraNight);
            setting.sakuraEnable = true;
        }
    }

    private void Start()
    {
        if (fxParent == null)
            return ;

        // Child names must match exactly. Snow searches the child's descendants; the others need
        // the component on the child itself.
        fxDay = fxParent.Find("FX_EnvironDay").GetComponent<ParticleEmitter>();
        fxDay.emit = false;

        fxNight = fxParent.Find("FX_EnvironNight").GetComponent<ParticleEmitter>();
        fxNight.emit = false;

        fxRain = fxParent.Find("FX_EnvironRain").GetComponent<ParticleSystem>();
        ParticleSystem.EmissionModule weatherEmission = fxRain.emission;
        weatherEmission.enabled = false;

        fxSnow = fxParent.Find("FX_EnvironSnow").GetComponentInChildren<ParticleEmitter>();
        fxSnow.emit = false;

        fxSakura = fxParent.Find("FX_EnvironSakura").GetComponent<ParticleEmitter>();
        fxSakura.emit = false;
    }

    private WeatherFXSetting GetFXSetting(E_WEATHER_FX fx)
    {
        // Matches by name string. An unknown name, None included, gets a fresh setting with every
        // effect off, so callers never receive null.
        WeatherFXSetting setting = presets.Find(preset => { return (preset.weatherFX == fx.ToString()); });
        if (setting == null)
            setting = new WeatherFXSetting();
        return setting;
    }

    public void ApplyWeather(E_WEATHER_FX fx)
    {
        currentPreset = fx;
        // None clears live particles at once and then applies a null setting, which turns every
        // effect off. The && in the private overload keeps the null setting from being
        // dereferenced.
        if (fx == E_WEATHER_FX.None)
        {
            ClearFX();
            ApplyWeather(null);
        }
        else
        {
            ApplyWeather(GetFXSetting(fx));
        }
    }

    private void ApplyWeather(WeatherFXSetting setting)
    {
        if (fxParent == null)
            return;

        // Quality gate: when weather effects are off in the quality setting, every effect stops
        // emitting whatever the preset says.
        bool enableWeatherEffect = (setting != null && GameManager.Scene.QualityController.currentSetting.enableWeatherEffect);
        if (fxDay != null)
            SetEmit(fxDay, enableWeatherEffect && setting.dayEnable);
        if (fxNight != null)
            SetEmit(fxNight, enableWeatherEffect && setting.nightEnable);
        if (fxRain != null)
        {
            ParticleSystem.EmissionModule weatherEmission = fxRain.emission;
            weatherEmission.enabled = enableWeatherEffect && setting.rainEnable;
            // Restores the full cap, which a BlendWeather fade may have lowered.
            fxRain.maxParticles = (int)MaxPSParticles;
        }

        if (fxSnow != null)
            SetEmit(fxSnow, enableWeatherEffect && setting.snowEnable);
        if (fxSakura != null)
            SetEmit(fxSakura, enableWeatherEffect && setting.sakuraEnable);
        // Clears the inspector trigger so Update does not reapply every frame. This is reached
        // only when fxParent is set.
        updateNow = false;
    }

    private static void SetEmit(ParticleEmitter emitter, bool on)
    {
        emitter.emit = on;
        // Also resets the emission range, undoing any partial fade left by BlendWeather.
        emitter.minEmission = MinEmitterEmission;
        emitter.maxEmission = MaxEmitterEmission;
    }

    private void ApplyWeather()
    {
        if (currentPreset == E_WEATHER_FX.None)
        {
            // Builds a throwaway setting from the inspector toggles, so they can be previewed
            // without a preset.
            ApplyWeather(new WeatherFXSetting
            {
                dayEnable = dayEnable,
                nightEnable = nightEnable,
                snowEnable = snowEnable,
                rainEnable = rainEnable,
                sakuraEnable = sakuraEnable,
            });
        }
        else
        {
            ApplyWeather(GetFXSetting(currentPreset));
        }
    }

    public void BlendWeather(E_WEATHER_FX from, E_WEATHER_FX to, float weight)
    {
        // Passing None on either side yields an all-off setting, so every effect of the other
        // weather fades fully out or in.
        BlendWeather(GetFXSetting(from), GetFXSetting(to), weight);
    }

    /// <summary>
    /// Per effect: on in both or in neither leaves it untouched. On only in from fades it from full
    /// to zero as weight goes 0 to 1 and stops it at 1. On only in to ramps it up from zero. At
    /// weight 0.4 a fading emitter runs 21–30 and a rising one 14–20, and rain's cap becomes 600 or
    /// 400. Unlike ApplyWeather, this does not null-check the effect fields, so Start must have
    /// found every effect.
    /// </summary>
    private void BlendWeather(WeatherFXSetting from, WeatherFXSetting to, float weight)
    {
        if (fxParent == null)
            return;
        bool enableWeatherEffect = GameManager.Scene.QualityController.currentSetting.enableWeatherEffect;
        if(from.dayEnable || to.dayEnable)
        {
            if (from.dayEnable && to.dayEnable)
            {
            }
            else
            {
                // Emission follows the quality gate throughout the fade, not only at its end.
                fxDay.emit = enableWeatherEffect;
                if (from.dayEnable)
                {
                    fxDay.minEmission = Mathf.Lerp(MinEmitterEmission, 0f, weight);
                    fxDay.maxEmission = Mathf.Lerp(MaxEmitterEmission, 0f, weight);
                    if (weight >= 1f)
                        fxDay.emit = false;
                }
                else
                {
                    fxDay.minEmission = Mathf.Lerp(0f, MinEmitterEmission, weight);
                    fxDay.maxEmission = Mathf.Lerp(0f, MaxEmitterEmission, weight);
                }
            }
        }
        if(from.nightEnable || to.nightEnable)
        {
            if (from.nightEnable && to.nightEnable)
            {
            }
            else
            {
                fxNight.emit = enableWeatherEffect;
                if (from.nightEnable)
                {
                    fxNight.minEmission = Mathf.Lerp(MinEmitterEmission, 0f, weight);
                    fxNight.maxEmission = Mathf.Lerp(MaxEmitterEmission, 0f, weight);
                    if (weight >= 1f)
                        fxNight.emit = false;
                }
                else
                {
                    fxNight.minEmission = Mathf.Lerp(0f, MinEmitterEmission, weight);
                    fxNight.maxEmission = Mathf.Lerp(0f, MaxEmitterEmission, weight);
                }
            }
        }
        if(from.rainEnable || to.rainEnable)
        {
            if (from.rainEnable && to.rainEnable)
            {
            }
            else
            {
                ParticleSystem.EmissionModule weatherEmission = fxRain.emission;
                weatherEmission.enabled = enableWeatherEffect;
                if (from.rainEnable)
                {
                    // The int cast truncates, and Mathf.Lerp clamps weight to 0…1.
                    fxRain.maxParticles = (int)Mathf.Lerp(MaxPSParticles, 0, weight);
                    if (weight >= 1f)
                        weatherEmission.enabled = false;
                }
                else
                {
                    fxRain.maxParticles = (int)Mathf.Lerp(0, MaxPSParticles, weight);
                }
            }
        }
        if(from.snowEnable || to.snowEnable)
        {
            if (from.snowEnable && to.snowEnable)
            {
            }
            else
            {
                fxSnow.emit = enableWeatherEffect;
                if (from.snowEnable)
                {
                    fxSnow.minEmission = Mathf.Lerp(MinEmitterEmission, 0f, weight);
                    fxSnow.maxEmission = Mathf.Lerp(MaxEmitterEmission, 0f, weight);
                    if (weight >= 1f)
                        fxSnow.emit = false;
                }
                else
                {
                    fxSnow.minEmission = Mathf.Lerp(0f, MinEmitterEmission, weight);
                    fxSnow.maxEmission = Mathf.Lerp(0f, MaxEmitterEmission, weight);
                }
            }
        }
        if(from.sakuraEnable || to.sakuraEnable)
        {
            if (from.sakuraEnable && to.sakuraEnable)
            {
            }
            else
            {
                fxSakura.emit = enableWeatherEffect;
                if (from.sakuraEnable)
                {
                    fxSakura.minEmission = Mathf.Lerp(MinEmitterEmission, 0f, weight);
                    fxSakura.maxEmission = Mathf.Lerp(MaxEmitterEmission, 0f, weight);
                    if (weight >= 1f)
                        fxSakura.emit = false;
                }
                else
                {
                    fxSakura.minEmission = Mathf.Lerp(0f, MinEmitterEmission, weight);
                    fxSakura.maxEmission = Mathf.Lerp(0f, MaxEmitterEmission, weight);
                }
            }
        }
    }

    private void Update()
    {
        // Inspector trigger; the private ApplyWeather clears it after one pass.
        if (updateNow)
            ApplyWeather();
    }

    private void ClearFX()
    {
        // Removes particles that are already alive. Turning emission off alone would let them
        // finish.
        if (fxDay != null)
            fxDay.ClearParticles();
        if (fxNight != null)
            fxNight.ClearParticles();
        if (fxRain != null)
            fxRain.Clear();
        if (fxSnow != null)
            fxSnow.ClearParticles();
        if (fxSakura != null)
            fxSakura.ClearParticles();
    }
}
