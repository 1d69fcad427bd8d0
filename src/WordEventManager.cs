/// <summary>
/// Event payloads and a manager that forwards them into a single EventManager. The scene-change
/// arguments carry the new scene type, and the town variants also record the previous town,
/// building and interior ids with their ref ids. The outdoor and indoor subclasses add no fields,
/// so listeners tell them apart by type only. The equip and part-change arguments carry the avatar,
/// the socket, the names and an animation flag. WorldEventManager wraps each enum in a WorldEvent
/// or WidgetEvent, chosen by overload, and relays its own Update, Flush and listener calls.
/// UnloadGame clears any pending events.
/// </summary>
public class SceneChangedEventArgs
{
    public SceneType sceneType;

    public SceneChangedEventArgs(SceneType sceneType)
    {
        this.sceneType = sceneType;
    }
}

public class TownSceneChangedEventArgs : SceneChangedEventArgs
{
    public long prevTownID;
    public InstanceID prevBuildingID;
    public int prevBuildingRefID;
    public InstanceID prevInteriorID;
    public int prevInteriorRefID;

    public TownSceneChangedEventArgs(long prevTownID, InstanceID prevBuildingID, int prevBuildingRefID, InstanceID prevInteriorID, int prevInteriorRefID)
        : base(SceneType.Town)
    {
        this.prevTownID = prevTownID;
        this.prevBuildingID = prevBuildingID;
        this.prevBuildingRefID = prevBuildingRefID;
        this.prevInteriorID = prevInteriorID;
        this.prevInteriorRefID = prevInteriorRefID;
    }
}

public class OutdoorSceneChangedEventArgs : TownSceneChangedEventArgs
{
    public OutdoorSceneChangedEventArgs(long prevTownID, InstanceID prevBuildingID, int prevBuildingRefID, InstanceID prevInteriorID, int prevInteriorRefID)
        : base(prevTownID, prevBuildingID, prevBuildingRefID, prevInteriorID, prevInteriorRefID)
    {
    }
}

public class IndoorSceneChangedEventArgs : TownSceneChangedEventArgs
{
    public IndoorSceneChangedEventArgs(long prevTownID, InstanceID prevBuildingID, int prevBuildingRefID, InstanceID prevInteriorID, int prevInteriorRefID)
        : base(prevTownID, prevBuildingID, prevBuildingRefID, prevInteriorID, prevInteriorRefID)
    {
    }
}

public class PlayerEquipItemEventArgs
{
    public long avatarID;
    public QuavaRix.Blueprint.Socket socket;
    public string type;
    public string name;
    public bool playAnim;

    private PlayerEquipItemEventArgs() { }

    public PlayerEquipItemEventArgs(long avatarID, QuavaRix.Blueprint.Socket socket, string type, string name, bool playAnim)
    {
        this.avatarID = avatarID;
        this.socket = socket;
        this.type = type;
        this.name = name;
        this.playAnim = playAnim;
    }
}

public class PlayerChangePartEventArgs
{
    public long avatarID;
    public QuavaRix.Blueprint.Socket socket;
    public string name;
    public bool playAnim;

    private PlayerChangePartEventArgs() { }

    public PlayerChangePartEventArgs(long avatarID, QuavaRix.Blueprint.Socket socket, string name, bool playAnim)
    {
        this.avatarID = avatarID;
        this.socket = socket;
        this.name = name;
        this.playAnim = playAnim;
    }
}

public class WorldEventManager : ManagerBase<WorldEventManager>, IUpdatable
{
    private EventManager eventManager = new EventManager();

    public WorldEventManager(){}

    public override void Awake()
    {
    }

    public override void Start()
    {
    }

    public override void UnloadGame()
    {
        eventManager.ClearEvents();
    }

    public void Update()
    {
        eventManager.Update();
    }

    public void FlushEvents()
    {
        eventManager.Flush();
    }

    public void AddEventListener(EventListener listener)
    {
        eventManager.AddEventListener(listener);
    }

    public void RemoveEventListener(EventListener listener)
    {
        eventManager.RemoveEventListener(listener);
    }

    public void SendEvent(E_WORLD_EVENT type, params object[] parameters)
    {
        eventManager.SendEvent(new WorldEvent(type, parameters));
    }

    public void SendEvent(E_WIDGET_EVENT type, params object[] parameters)
    {
        eventManager.SendEvent(new WidgetEvent(type, parameters));
    }
}
