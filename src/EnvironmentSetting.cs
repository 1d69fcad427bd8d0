using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The look of one sky state (named by its E_SKY_STATE value): how bright lit props glow, the
/// rainbow's strength, the colour laid over the screen, and the weather and winds of that sky.
/// </summary>
[Serializable]
public class EnvironmentSetting
{
    public string skyState;
    public float pointLightLuminance;
    public float glowLuminance;
    public float rainbowIntensity;
    public Color screenEffectColor = new Color(0, 0, 0, 0);
    public E_WEATHER_FX weatherFX;
    public List<WindStyle> windStyles = new List<WindStyle>();
}
