/*
 * Marks the object as a pond-fishing spot and shows a lock icon above it while the own-town
 * resident's level is below the PondFishing permit level. Level-ups and town configuration rerun
 * the check, and the lock follows this object's enable state and is destroyed with it.
 */
using UnityEngine;
using QuavaRix.Blueprint;

[RequireComponent(typeof(TraitTouchable))]
public class PondFishing : MonoBehaviour, EventListener
{
    /// <summary>
    /// Spawned under the scene's FX group, so OnDestroy must destroy it explicitly.
    /// </summary>
    private GameObject levLock = null;

    private void Start()
    {
        Identity thisIdentity = GOHelper.GetComponent<Identity>(this.gameObject);
        thisIdentity.instanceID.idType = IdentifierType.PondFishing;

        // Registration lets OnMessage see world events; OnDestroy removes it.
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

    /// <summary>
    /// Empty, yet called on every town configuration.
    /// </summary>
    public void UpdateActionMark()
    {
    }

    void UpdateLevelLock()
    {
        // In another town the lock is removed.
        if (ManagerBase<DataManager>.Instance.IsInMyTown() == false)
        {
            DestroyLevelLock();
            return;
        }

        if (ManagerBase<DataManager>.Instance.GetResident().Level < BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.PondFishing))
        {
            if (levLock == null)
            {
                levLock = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_LockA01", GameManager.Scene.FXGroup.transform);
            }
            // Repositioned 3 units above the spot on every check.
            levLock.transform.position = this.transform.position + new Vector3(0, 3, 0);
            // Matches this object's own active flag.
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

            // A level-up or town setup refreshes this lock.
            if (eventType == E_WORLD_EVENT.PLAYER_LEVEL_UP)
            {
                UpdateLevelLock();
            }

            else if (eventType == E_WORLD_EVENT.TOWN_CONFIGURED)
            {
                UpdateActionMark();
                UpdateLevelLock();
            }
        }

        // Every message returns false.
        return false;
    }
}
