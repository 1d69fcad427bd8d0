/*
 * Scene component for a spawned interior. On Awake it resets the angle and caches the HouseYard
 * and an optional change-effect child. It schedules a shop item update for an expiry time and
 * plays the effect for one second on request. It also pushes light ratios and a diffuse colour
 * into the yard's lights, glows and renderers.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(TraitTimeTrigger))]
public class InteriorObject : FieldObject
{
    HouseYard yard;

    Transform FxChange;

    protected override void Awake()
    {
        base.Awake();
        SetAngle(0);

        yard = GetComponent<HouseYard>();
        FxChange = transform.FindChild("Changedp_Fx");

        if (FxChange != null)
        {
            FxChange.gameObject.SetActive(false);
        }
    }

    public void SetShopItemStatus(System.DateTime expireAt, int buildingNo)
    {
        TraitTimeTrigger timeTrigger = GetComponent<TraitTimeTrigger>();
        // Earlier triggers are stopped first, so only the latest expiry time fires the update.
        timeTrigger.StopAll();
        timeTrigger.Run(expireAt, GOAction.New(gameObject).OnLive(() => UpdateShopItemStatus(buildingNo)));

        WallTimer wallTimer = GetComponent<WallTimer>();
        if (wallTimer != null)
        {
            wallTimer.StartTimer(expireAt);
        }
    }


    #region dpFx
    public void ChangeFxChange()
    {
        if (FxChange == null)
        {
            return;
        }

        StartCoroutine(FxDPChanged());
    }

    /// <summary>
    /// Shows the effect, waits one second of scaled game time, then hides it again.
    /// </summary>
    IEnumerator FxDPChanged()
    {
        FxChange.gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);

        FxChange.gameObject.SetActive(false);
    }
    #endregion

    void UpdateShopItemStatus(int buildingNo)
    {
        // When the trigger fires with buildingNo 0, no network update is sent.
        if (buildingNo == 0)
        {
            return;
        }

        NetworkHelper.SendShopItemUpdate(buildingNo);
    }

    /// <summary>
    /// Lights take pointLightValue and glows take glowValue. Without a HouseYard the call does
    /// nothing, and a null array is skipped on its own.
    /// </summary>
    public void ApplyLuminance(float pointLightValue, float glowValue)
    {
        if (yard == null)
        {
            return;
        }

        if (yard.lights != null)
        {
            for (int j = 0; j < yard.lights.Length; j++)
            {
                yard.lights[j].UpdateRatio(pointLightValue);
            }
        }

        if (yard.glows != null)
        {
            for (int j = 0; j < yard.glows.Length; j++)
            {
                yard.glows[j].UpdateRatio(glowValue);
            }
        }
    }

    public void ApplyYardDiffuseColor(Color diffuseColor)
    {
        if (yard == null)
        {
            return;
        }

        if (yard.renderers != null)
        {
            for (int j = 0; j < yard.renderers.Count; j++)
            {
                yard.renderers[j].material.SetColor("_Color", diffuseColor);
            }
        }
    }
}
