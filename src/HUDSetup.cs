using UnityEngine;

/// <summary>
/// On the scene's main object (tag "SceneMain"): the UI root prefabs that WidgetManager
/// instantiates when the scene has none, the normal root and the overlay root.
/// </summary>
public class HUDSetup : MonoBehaviour
{
	public GameObject uiRoot;
	public GameObject uiRootOverlay;
}
