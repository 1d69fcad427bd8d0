using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// The town's sky: day or night by the server clock, the weather, and the sky state they give for
/// the current scene, applied to the scene's environment whenever it changes. Also rains roses when
/// posy tickets arrive, unless the player turned that off.
/// </summary>
public class SkyManager : ManagerBase<SkyManager>, IUpdatable
{
    /// <summary>
    /// Night runs from NightStartHour to DayStartHour, server time.
    /// </summary>
    public const int NightStartHour = 19;
    public const int DayStartHour = 6;

    private TownWeatherType weather = TownWeatherType.Clear;
    private E_SKY_STATE appliedSkyState = E_SKY_STATE.None;
    private GameObject roseRain;

    public bool IsNight()
    {
        int hour = ManagerBase<NetworkManager>.Instance.Now.Hour;
        return hour >= NightStartHour || hour < DayStartHour;
    }

    public TownWeatherType GetWeather()
    {
        return weather;
    }

    /// <summary>
    /// The sky of the current place: each place has a day and a night state per weather, in the
    /// order of the weather types, e.g. a rainy night outdoors is Outdoor_RainyNight.
    /// </summary>
    public E_SKY_STATE GetCurrentSkyState()
    {
        E_SKY_STATE first = ManagerBase<DataManager>.Instance.IsOutdoor() ? E_SKY_STATE.Outdoor_ClearDay : E_SKY_STATE.Indoor_ClearDay;
        return first + (int)weather * 2 + (IsNight() ? 1 : 0);
    }

    public override void UnloadTown()
    {
        HideRoseRain();
        appliedSkyState = E_SKY_STATE.None;
    }

    /// <summary>
    /// Once the town is active, its environment follows the sky state.
    /// </summary>
    public void Update()
    {
        if (!GameManager.IsTownActive() || GameManager.Scene.EnvironmentController == null)
        {
            return;
        }

        E_SKY_STATE skyState = GetCurrentSkyState();
        if (skyState != appliedSkyState)
        {
            appliedSkyState = skyState;
            GameManager.Scene.EnvironmentController.ApplyEnvironment(skyState);
        }
    }

    public void ShowRoseRain(int ticketCount)
    {
        if (ticketCount <= 0 || !GameConfig.CurrentSetting.ShowPosyRain || roseRain != null)
        {
            return;
        }
        roseRain = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_RoseRain", GameManager.Scene.FXGroup.transform);
    }

    public void HideRoseRain()
    {
        if (roseRain != null)
        {
            Object.Destroy(roseRain);
        }
        roseRain = null;
    }
}
