/*
 * Controls the pooled decoration layer of the ground. When this component is loaded from the pool,
 * it sets the decorations from game state if it has never been pooled before. After a return to
 * the pool, later loads only log. The uptown clouds and trees and the left-town clouds are shown
 * until the resident reaches the railroad-crossing permit level, and the pond balloons are shown
 * once pond fishing has started. Luminance values are passed to its lights, glows and rainbows.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

public class GroundDeco : PoolableComponent 
{
    /// <summary>
    /// Set in OnFreePool and never cleared, so the full setup in OnLoadPool runs only before the
    /// first return to the pool.
    /// </summary>
    bool isPooled = false;
    public GameObject uptownClouds;
    public GameObject uptownTrees;
    public GameObject leftTownClouds;
    public GameObject pondBalloons;
    public GameObject postBox;
    public GameObject talkTree;

    public List<VFXGlow> glowEffects;
    public List<VFXLight> lights;
    public List<TraitRainbow> rainbows;
    
    protected override void OnLoadPool()
    {
        // In map tool mode nothing is applied, and isPooled is left unchanged.
        if(GameManager.IsMapToolMode()) return;

        if(isPooled)
        {
            UnityEngine.Debug.Log("GroundDeco.OnLoadPool:Early");
        }
        else
        {
            UnityEngine.Debug.Log("GroundDeco.OnLoadPool:Delay");

            // Environment luminance is applied only outdoors. The other updates run in both cases.
            if (ManagerBase<DataManager>.Instance.IsOutdoor())
            {
                EnvironmentSetting setting = GameManager.Scene.EnvironmentController.currentSetting;
                ApplyLuminance(setting.pointLightLuminance, setting.glowLuminance, setting.rainbowIntensity);
            }
            UpdatePond();
            UpdateUptown();
            UpdateLeftTown();
        }
    }
    
    protected override void OnFreePool()
    {
        isPooled = true;

    }

    public void OnBeforeLoadingGrids()
    {
        UpdateUptown();
        UpdateLeftTown();
    }

    public void UpdateUptown()
    {
        // Uses the same railroad-crossing permit level as UpdateLeftTown. Once the level reaches
        // it, both the clouds and the trees are hidden.
        bool cross = ManagerBase<DataManager>.Instance.GetResident().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RailroadCrossing);
        uptownClouds.SetActive(!cross);
        uptownTrees.SetActive(!cross);
    }

    public void UpdateLeftTown()
    {
        bool cross = ManagerBase<DataManager>.Instance.GetResident().Level >= BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.RailroadCrossing);
        leftTownClouds.SetActive(!cross);
    }

    public void UpdatePond()
    {
        pondBalloons.SetActive(ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted());
    }

    public void ApplyLuminance(float pointLightValue, float glowValue, float rainbowValue)
    {
        if (lights != null)
        {
            for (int i = 0; i < lights.Count; i++)
            {
                lights[i].UpdateRatio(pointLightValue);
            }
        }

        if (glowEffects != null)
        {
            for (int i = 0; i < glowEffects.Count; i++)
            {
                glowEffects[i].UpdateRatio(glowValue);
            }
        }

        if (rainbows != null)
        {
            for (int i = 0; i < rainbows.Count; i++)
            {
                // Rainbows take the value directly through their ratio field, while lights and
                // glows go through UpdateRatio.
                rainbows[i].ratio = rainbowValue;
            }
        }
    }
}
