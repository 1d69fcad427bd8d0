using System;

/// <summary>
/// The application events that the scene mains forward.
/// </summary>
public static partial class GameManager
{
    /// <summary>
    /// The time focus came back is kept, so timers and touch handling can hold back just after it.
    /// </summary>
    public static void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            applicationFocusedAt = DateTime.Now;
        }
        ManagerBase<NetworkManager>.Instance.OnApplicationFocus(focus);
    }

    /// <summary>
    /// With the native hub in use, it closes its session on pause and opens it again on resume.
    /// </summary>
    public static void OnApplicationPause(bool pause)
    {
        if (GameConfig.Build.UseCylarixHub)
        {
            CylarixHubMain.Instance.OnApplicationPause(pause);
        }
    }

    public static void OnApplicationQuit()
    {
        applicationQuitting = true;
        ManagerBase<NetworkManager>.Instance.OnApplicationQuit();
    }
}
