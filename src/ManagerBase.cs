/// <summary>
/// Base of the game's managers: one lazily made instance per type, and the lifecycle calls that
/// GameManager makes by scene type. Every call does nothing unless a manager overrides it.
/// </summary>
public class ManagerBase<T> : IManager where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void UnloadIndoor()
    {
    }

    public virtual void UnloadOutdoor()
    {
    }

    public virtual void UnloadTown()
    {
    }

    public virtual void UnloadGame()
    {
    }
}
