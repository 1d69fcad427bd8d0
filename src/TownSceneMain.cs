using UnityEngine;

/// <summary>
/// Town scene bootstrap: hands the scene's objects to GameManager.Scene and forwards the scene's
/// lifecycle to GameManager. The town itself is built by the configure jobs once the town server
/// answers, which run when the scene has loaded.
/// </summary>
public class TownSceneMain : MonoBehaviour
{
    public Camera camera;
    public Light light;

    public GameObject world;
    public GameObject ground;
    public GameObject groundDeco;
    public GameObject fieldSlot;
    public GameObject fxGroup;
    public GameObject buildingGroup;
    public GameObject outdoorPropGroup;
    public GameObject indoorPropGroup;
    public GameObject interiorGroup;
    public GameObject characterGroup;
    public GameObject animalGroup;
    public GameObject fishGroup;
    public GameObject wildGroup;

    void Awake()
    {
        // The groups are in place before the managers wake, as these spawn under them.
        GameScene scene = GameManager.Scene;
        scene.World = world;
        scene.Ground = ground;
        scene.GroundDeco = groundDeco;
        scene.FieldSlot = fieldSlot;
        scene.FXGroup = fxGroup;
        scene.BuildingGroup = buildingGroup;
        scene.OutdoorPropGroup = outdoorPropGroup;
        scene.IndoorPropGroup = indoorPropGroup;
        scene.InteriorGroup = interiorGroup;
        scene.CharacterGroup = characterGroup;
        scene.AnimalGroup = animalGroup;
        scene.FishGroup = fishGroup;
        scene.WildGroup = wildGroup;
        scene.InitWorldEnvironment(camera, light);

        GameManager.SetCurrentTownScenePhase(TownScenePhase.Unactivated);
        GameManager.Awake(this);
    }

    void Start()
    {
        GameManager.Start();
    }

    void Update()
    {
        GameManager.Update();
    }

    void OnApplicationFocus(bool focus)
    {
        GameManager.OnApplicationFocus(focus);
    }

    void OnApplicationPause(bool pause)
    {
        GameManager.OnApplicationPause(pause);
    }

    void OnApplicationQuit()
    {
        GameManager.OnApplicationQuit();
    }
}
