/*
 * Shows or hides a bird at the barn's nest point, depending on whether the player's own storage
 * holds all three materials for the next warehouse. OnEnable picks that next warehouse. Update
 * checks the materials again only when the storage change time moves past the last successful
 * check. UpdateActionMark does the toggling through the CueBirdNest. The component registers with
 * the world event manager in Start and unregisters in OnDestroy.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class Barn : MonoBehaviour, EventListener
{
    CueBirdNest birdNest;
    System.DateTime lastUpdate;
    WareHouse curStorageRef;
    WareHouse nextStorageRef;

    void Awake()
    {
        // Outside the town scene the component switches itself off, so Update never runs there.
        if (!GameManager.IsTownScene())
        {
            enabled = false;
        }

    }

	void Start () 
    {
        birdNest = GetComponent<CueBirdNest>();
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

    void OnDestroy()
    {
        ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
    }

    void OnEnable()
    {
        // Looked up only while still null, so the first next-warehouse result is kept. A warehouse
        // ref of 0 leaves it null, and the materials check then always fails.
        if (nextStorageRef == null)
        {
            int currentWarehouseRef = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage.WareHouseRef;
            if (currentWarehouseRef != 0)
            {
                int currentTier = BlueprintStorage.Instance.Tables.WareHouse[currentWarehouseRef].Grade;
                nextStorageRef = BlueprintStorage.Instance.GetNextWarehouse(false, currentTier);
            }
        }
    }

    void OnDisable()
    {
        birdNest.DisappearBird();
    }

	void Update () 
    {
        if (GameManager.CurrentScene != SceneType.Outdoor)
            return;
        if (!GameManager.IsTownActive())
            return;

        bool canUpgrade = false;
        // When visiting another town, canUpgrade stays false, so the bird is hidden.
        // UpdateActionMark returns early once it is already gone.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            MyAvatarData avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
            // 다른 마을에 가있을 경우 장식물 갱신시간을 정확히 알수 없으므로 myavatarData 일때만
            if (avatarData.StuffStorage.ChangedAt > lastUpdate)
            {
                canUpgrade = nextStorageRef != null && avatarData.StuffStorage.HasItem(nextStorageRef.Material1.ItemRef, nextStorageRef.Material1.Count)
                        && avatarData.StuffStorage.HasItem(nextStorageRef.Material2.ItemRef, nextStorageRef.Material2.Count)
                        && avatarData.StuffStorage.HasItem(nextStorageRef.Material3.ItemRef, nextStorageRef.Material3.Count);

                bool result = UpdateActionMark(canUpgrade);
                if (result)
                {
                    // Advanced only on success, so a missing NestPoint makes the same check run
                    // again next frame.
                    lastUpdate = avatarData.StuffStorage.ChangedAt;
                }
            }
        }
        else
        {
            UpdateActionMark(canUpgrade);
        }
    }

    public bool OnMessage(EventBase msg)
    {
        WorldEvent worldEvent = msg as WorldEvent;
        if (null != worldEvent)
        {
            E_WORLD_EVENT eventType = (E_WORLD_EVENT)msg.MsgType;
            switch (eventType)
            {
                case E_WORLD_EVENT.TOWN_CONFIGURED:
                    break;
            }
        }
        // TOWN_CONFIGURED is matched but does nothing, and every message returns false.
        return false;
    }

    bool UpdateActionMark(bool show)
    {
        // If the bird state already matches the request, nothing changes, and this counts as
        // success.
        if (birdNest.HasBird() == show)
            return true;

        bool result = true;
        if (show)
        {
            GameObject nestObj = GOHelper.FindChild(gameObject, "NestPoint", false);
            if (nestObj != null)
            {
                birdNest.AppearBird(nestObj.transform);
            }
            else
            {
                // Showing fails only when no NestPoint child exists.
                result = false;
            }
        }
        else
        {
            birdNest.DisappearBird();
        }
        return result;
    }
}
