using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies the environment of a sky state: its setting becomes currentSetting (read by props for
/// their luminance) and its weather and winds go to the weather and wind controllers beside this
/// one. While dynamicSkyEnabled, it follows the sky manager's current sky state; updateNow asks
/// for the current state to be applied again on the next frame.
/// </summary>
public class EnvironmentController : MonoBehaviour
{
    public List<EnvironmentSetting> presets = new List<EnvironmentSetting>();
    public EnvironmentSetting currentSetting = new EnvironmentSetting();
    public E_SKY_STATE currentState;
    public bool dynamicSkyEnabled = true;
    public bool updateNow;

    /// <summary>
    /// A sky state without a preset keeps the current setting.
    /// </summary>
    public void ApplyEnvironment(E_SKY_STATE state)
    {
        currentState = state;
        EnvironmentSetting setting = presets.Find(preset => preset.skyState == state.ToString());
        if (setting != null)
        {
            currentSetting = setting;
        }

        WeatherFXController weather = GetComponent<WeatherFXController>();
        if (weather != null)
        {
            weather.ApplyWeather(currentSetting.weatherFX);
        }
        WindController wind = GetComponent<WindController>();
        if (wind != null)
        {
            wind.ApplyWindStyles(currentSetting.windStyles);
        }
        updateNow = false;
    }

    void Update()
    {
        if (dynamicSkyEnabled && ManagerBase<SkyManager>.Instance != null)
        {
            E_SKY_STATE skyState = ManagerBase<SkyManager>.Instance.GetCurrentSkyState();
            if (skyState != currentState)
            {
                ApplyEnvironment(skyState);
                return;
            }
        }
        if (updateNow)
        {
            ApplyEnvironment(currentState);
        }
    }
}
