using System;

/// <summary>
/// Which weather particles one weather preset (named by its E_WEATHER_FX value) turns on.
/// </summary>
[Serializable]
public class WeatherFXSetting
{
    public string weatherFX;
    public bool dayEnable;
    public bool nightEnable;
    public bool snowEnable;
    public bool rainEnable;
    public bool sakuraEnable;
}
