/*
 * Shows a lock icon over the broken bridge while the resident's level is below the permit level
 * for the Bridge action, re-checking on TOWN_CONFIGURED and PLAYER_LEVEL_UP. The icon exists only
 * in the player's own town; it is spawned into the scene FX group, follows this object's enable
 * state, and is destroyed once the level is reached, when visiting another town, or on destroy.
 */
using UnityEngine;

public class BrokenBridge : MonoBehaviour, EventListener
{

    private void Start()
    {
        GOHelper.GetComponent<Identity>(this.gameObject).instanceID.idType = IdentifierType.BrokenBridge;
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }

    private void OnDestroy()
    {
        ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
        DestroyLevelLock();
    }

    private void OnEnable()
    {
        if (levLock != null)
        {
            levLock.SetActive(true);
        }
    }

    private void OnDisable()
    {
        if (levLock != null)
        {
            levLock.SetActive(false);
        }
    }

    /// <summary>
    /// Null while no lock is needed; this component alone creates and destroys it.
    /// </summary>
    private GameObject levLock;

    private void DestroyLevelLock()
    {
        if (levLock != null)
        {
            GameObject.Destroy(levLock);
            levLock = null;
        }
    }

    private void UpdateLevelLock()
    {
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            DestroyLevelLock();
            return;
        }
        int level = BlueprintStorage.Instance.GetActionPermitLevel(QuavaRix.Blueprint.PermitActionType.Bridge);
        if (ManagerBase<DataManager>.Instance.GetResident().Level < level)
        {
            if (levLock == null)
            {
                levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01_Big01",
                    GameManager.Scene.FXGroup.transform);
            }
            // Two units straight above the bridge, inactive while the bridge object is inactive.
            levLock.transform.position = this.transform.position + new Vector3(0, 2f, 0);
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
            E_WORLD_EVENT type = (E_WORLD_EVENT)msg.MsgType;
            if (type == E_WORLD_EVENT.TOWN_CONFIGURED ||
                type == E_WORLD_EVENT.PLAYER_LEVEL_UP)
            {
                UpdateLevelLock();
            }
        }

        // Always returns false.
        return false;
    }
}
