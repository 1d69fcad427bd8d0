using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies the environment of a sky state: its setting becomes currentSetting (read by props for
/// their luminance) and its weather and winds go to the weather and wind controllers beside this
/// one. The sky manager applies each new sky state while dynamicSkyEnabled; a scene that shows a
/// fixed sky turns it off and applies its own. updateNow asks for the current state to be applied
/// again on the next frame.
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
        if (updateNow)
        {
            ApplyEnvironment(currentState);
        }
    }
}
