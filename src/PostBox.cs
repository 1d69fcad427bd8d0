/*
 * Marks the object as a post box and shows a lock icon above it while the own-town resident's
 * level is below the RoadShopAdvertPaper permit level. Town configuration and level-ups both rerun
 * the check; the lock follows this object's enable state and is destroyed with it.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class PostBox : MonoBehaviour, EventListener
{
    /// <summary>
    /// Lives under the scene's FX group, so it is shown, hidden and destroyed from here.
    /// </summary>
    private GameObject levLock = null;

    void Start()
    {
        Identity thisIdentity = GOHelper.GetComponent<Identity>(this.gameObject);
        thisIdentity.instanceID.idType = IdentifierType.PostBox;

        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    void OnDestroy()
    {
        ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
        DestroyLevelLock();
    }

    private void OnEnable()
    {
        if (levLock != null)
            levLock.gameObject.SetActive(true);

    }

    private void OnDisable()
    {
        if (levLock != null)
            levLock.gameObject.SetActive(false);

    }

    void DestroyLevelLock()
    {
        if (levLock != null)
        {
            GameObject.Destroy(levLock);
            levLock = null;
        }
    }

    void UpdateLevelLock()
    {
        // In another town the lock is removed.
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            DestroyLevelLock();
            return;
        }

        // The check uses the RoadShopAdvertPaper permit level.
        if (ManagerBase<DataManager>.Instance.GetResident().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.RoadShopAdvertPaper))
        {
            if (levLock == null)
            {
                levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01", GameManager.Scene.FXGroup.transform);
            }
            // Kept 2.5 units above the box.
            levLock.transform.position = this.transform.position + new Vector3(0, 2.5f, 0);
            levLock.gameObject.SetActive(this.gameObject.activeSelf);
        }
        else
        {
            DestroyLevelLock();
        }
    }

    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;

            if (eventType == E_WORLD_EVENT.TOWN_CONFIGURED || eventType == E_WORLD_EVENT.PLAYER_LEVEL_UP)
            {
                UpdateLevelLock();
            }
        }

        // Every message returns false.
        return false;
    }
}
