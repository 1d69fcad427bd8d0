using UnityEngine;

/// <summary>
/// Holder of the scene objects that code everywhere reaches through GameManager.Scene: the world
/// groups new objects are parented to, the cameras, and a root for job runners that outlives every
/// scene. The scene mains fill it in when they wake; a group that the loaded scene lacks is null.
/// </summary>
public partial class GameScene
{
    public GameObject World;
    public GameObject Ground;
    public GameObject GroundDeco;
    public GameObject FieldSlot;
    public GameObject FXGroup;
    public GameObject BuildingGroup;
    public GameObject OutdoorPropGroup;
    public GameObject IndoorPropGroup;
    public GameObject InteriorGroup;
    public GameObject CharacterGroup;
    public GameObject AnimalGroup;
    public GameObject FishGroup;
    public GameObject WildGroup;

    public GameObject TownCamera;
    public Camera MainCamera;

    private RunnerRoot runnerRoot;

    /// <summary>
    /// Parents a runner object under the root that is kept across scene loads, so the coroutines of
    /// the managers' runners go on through scene changes.
    /// </summary>
    public void AttachRunner(GameObject runner)
    {
        if (runnerRoot == null)
        {
            runnerRoot = new GameObject("Runners").AddComponent<RunnerRoot>();
        }
        runner.transform.parent = runnerRoot.transform;
    }
}
