/*
 * Holds quality presets and applies the selected one to engine settings and to several managers.
 * ApplyPreset only records the level and raises updateNow. The next Update then finds the matching
 * preset, sets Shader.globalMaximumLOD and the engine quality level, and tells the environment
 * controller and the avatar, NPC, livestock and site managers to reapply. Start applies the
 * initial preset to the engine without notifying those managers.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class QualitySetting
{
    public QualityLevel qualityLevel;
    public int shaderMaximumLOD;
    public int engineQualityLevel;
    public int maximumFramePerSec;

    public bool enableFog;
    public bool enableWeatherEffect;

    public bool enableGrass;
    public bool enableCharacterWalkEffect;
    public bool enableCharacterShadow;
    public bool enableLivestockShadow;
}

public class QualityController : MonoBehaviour
{
    public QualitySetting currentSetting;
    public bool updateNow;

    public List<QualitySetting> presets;

    public QualityLevel currentPreset = QualityLevel.High;

    // Use this for initialization
    void Start ()
    {
        UpdateCurrentPreset();
    }

    public void ApplyPreset(QualityLevel qualityLevel)
    {
        this.currentPreset = qualityLevel;
        updateNow = true;
    }

    public void ApplyPreset(string levelStr)
    {
        QualityLevel[] levels = (QualityLevel[])System.Enum.GetValues(typeof(QualityLevel));
        foreach (QualityLevel level in levels)
        {
            // Matching ignores case, so "high" selects QualityLevel.High; a string that matches no
            // level changes nothing.
            if (string.Compare(level.ToString(), levelStr, true) == 0)
            {
                this.ApplyPreset(level);
                break;
            }
        }
    }

    void UpdateCurrentPreset()
    {
        // List.Find returns the first preset with this level, or null if there is none, so presets
        // needs an entry for every level that can be selected.
        this.currentSetting = this.presets.Find((QualitySetting preset) => { return preset.qualityLevel == currentPreset; });
        this.updateNow = false;

        Shader.globalMaximumLOD = this.currentSetting.shaderMaximumLOD;
        QualitySettings.SetQualityLevel(this.currentSetting.engineQualityLevel);
    }
    
    void ApplySetting()
    {
        GameManager.Scene.EnvironmentController.updateNow = true;
        AvatarManager.Instance.ApplyQualitySetting();
        NPCManager.Instance.ApplyQualitySetting();
        LivestockManager.Instance.ApplyQualitySetting();
        SiteManager.Instance.ApplyQualitySetting();
    }

    // Update is called once per frame
    void Update()
    {
        if(this.updateNow)
        {
            UpdateCurrentPreset();
            ApplySetting();
        }
    }
}
