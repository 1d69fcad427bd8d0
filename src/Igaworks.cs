/*
 * Starts the IgaworksUnityPluginAOS plugin once per process and keeps its session in step with
 * application pause and resume.
 */
using UnityEngine;

public class Igaworks : MonoBehaviour
{
    /// <summary>
    /// Static, so the guard holds across all instances, and a second Initialize call from any
    /// instance does nothing.
    /// </summary>
    static bool initialized = false;

    public void Initialize()
    {
        if (!GameConfig.Build.IgaworksEnabled)
            return;

        if (initialized)
            return;

        IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
        initialized = true;
    }

    void OnApplicationPause(bool paused)
    {
        if (initialized == false)
            return;

        if (paused)
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        else
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
    }
}
