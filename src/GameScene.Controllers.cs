using UnityEngine;

/// <summary>
/// The controllers of the loaded scene's camera, environment and quality, and the town's train.
/// </summary>
public partial class GameScene
{
    public CameraController CameraController;
    public EnvironmentController EnvironmentController;
    public QualityController QualityController;

    /// <summary>
    /// Set by the train itself while it exists.
    /// </summary>
    public Train Train;

    /// <summary>
    /// Takes the scene's camera and sun light: the camera is the main and town camera and carries
    /// (or sits under) the camera controller; the environment controller sits with the light.
    /// </summary>
    public void InitWorldEnvironment(Camera camera, Light light)
    {
        MainCamera = camera;
        TownCamera = camera.gameObject;
        CameraController = camera.GetComponentInParent<CameraController>();

        EnvironmentController = light != null ? light.GetComponentInParent<EnvironmentController>() : null;
        if (EnvironmentController == null)
        {
            EnvironmentController = Object.FindObjectOfType<EnvironmentController>();
        }
        QualityController = Object.FindObjectOfType<QualityController>();
    }
}
