/*
 * Keeps every farm controller of the loaded town keyed by farm ID, and creates, finds and destroys
 * them. A controller stored under key 0 is temporary, and CreateController reuses it by moving it
 * to the real farm ID. As a world-event listener, it resets every controller's physics when
 * SCENE_PREPARING reports the current town as the previous one. It also answers queries about
 * planted crops and locked farms, and despawns everything on town unload.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;
using Vector3 = UnityEngine.Vector3;

public class FarmManager : ManagerBase<FarmManager>, EventListener
{
  /// <summary>
  /// Keyed by FarmID. Supports both TryGetValue lookups and index access to key-value pairs in list
  /// order.
  /// </summary>
  private KVList<long, FarmController> farms;

  public override void Awake()
  {
    farms = new KVList<long, FarmController>();

    ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
  }

  public override void UnloadTown()
  {
    ClearAll();
  }

  /// <summary>
  /// Find exist controller or create new one
  /// </summary>
  /// <param name="lData"></param>
  public FarmController CreateController(FarmData lData)
  {
    // A temporary controller stored under key 0 is reused if present. If none exists and
    // lData.FarmID is 0, the new controller itself is stored under key 0.
    var farmController = FindController(farmID: 0);
    if (farmController == null)
    {
      farmController = new FarmController(lData);
      farms.Add(lData.FarmID, farmController);
    }
    else  //remove temp controller
    {
      farmController.SetData(lData);
      // The reused controller keeps its spawned objects and is only moved from key 0 to the real
      // ID.
      farms.Remove(0);
      farms.Add(lData.FarmID, farmController);
    }
    return farmController;
  }

  public void DestroyController(long id)
  {
    var controller = FindController(id);
    if (controller != null)
    {
      // Despawning comes before removal so the scene objects are released while the controller is
      // still reachable.
      controller.Despawn();
      farms.Remove(id);
    }
  }
  
  private void ClearAll()
  {
    // Every controller is despawned first and the list is emptied once afterwards, so no removal
    // shifts the indices mid-loop.
    for (int i = 0; i < farms.Count; ++i)
    {
      farms[i].Value.Despawn();
    }
    farms.Clear();
  }

  public FarmController FindController(long farmID)
  {
    FarmController result;
    if(farms.TryGetValue(farmID, out result))
    {
      return result;
    }
    return null;
  }

  public FarmController FindController(InstanceID instanceID)
  {
    FarmController result;
    // Only Farm-type instance IDs match, so an ID of another kind with the same number returns
    // null.
    if(instanceID.idType == IdentifierType.Farm && farms.TryGetValue(instanceID.id, out result))
    {
      return result;
    }
    return null;
  }

  public FarmController FindController(Core.Func<FarmController, bool> cond)
  {
    for (int i = 0; i < farms.Count; ++i)
    {
      KeyValuePair<long, FarmController> keyVal = farms[i];
      // A null condition returns the first controller. An empty list returns null.
      if (cond == null || cond(keyVal.Value))
      {
        return keyVal.Value;
      }
    }
    return null;
  }

  /// <summary>
  /// Collects the controllers that pass cond in list order, except that the last one is inserted
  /// before the previous result when the second-to-last also passed. With A, B, C all passing, the
  /// result is A, C, B. With one farm, no insert happens.
  /// </summary>
  public List<FarmController> FindControllers(Vector3 pos, Core.Func<FarmController, bool> cond)
  {
    List<FarmController> resultList = new List<FarmController>();
    bool isSorted = false;
    for(int i = 0; i < farms.Count; ++i)
    {
      var keyVal = farms[i];
      if(cond != null && !cond(keyVal.Value))
        continue;
      if (i == farms.Count - 2)
        isSorted = true;

      if(isSorted && i == farms.Count - 1)
      {
          resultList.Insert(resultList.Count - 1, keyVal.Value);
      }
      else resultList.Add(keyVal.Value);
    }
    return resultList;
  }

  private void OnResetWorldPosition()
  {
    for (int i = 0; i < farms.Count; ++i)
    {
      farms[i].Value.ResetPhysics();
    }
  }

  public bool OnMessage(EventBase msg)
  {
    if (msg is WorldEvent)
    {
      switch ((E_WORLD_EVENT)msg.MsgType)
      {
        case E_WORLD_EVENT.SCENE_PREPARING:
          {
            OutdoorSceneChangedEventArgs e = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
            // Physics is reset only when the event's previous town ID equals the current town's
            // ID.
            if(e != null && e.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
            {
              //Re-add Physics
              OnResetWorldPosition();
            }
          }
          break;
      }
    }

    // Always returns false, whatever the event.
    return false;
  }

  public bool IsExistCrop(int cropRefID)
  {
    // Linear scan that stops at the first farm whose crop ref matches. Farms without a crop
    // (CropRef null) are skipped.
    foreach(var pair in farms)
    {
      FarmData data = pair.Value.GetData();
      if(data.CropRef != null && data.CropRef.ID == cropRefID)
      {
        return true;
      }
    }
    return false;
  }

  public FarmController GetExistCropFarmController(int cropRefID)
  {
    foreach(var pair in farms)
    {
      FarmData data = pair.Value.GetData();
      if(data.CropRef != null && data.CropRef.ID == cropRefID)
      {
        return pair.Value;
      }
    }
    return null;
  }

  /// <summary>
  /// Counts the controllers whose Locked flag is set. Returns 0 for an empty list.
  /// </summary>
  public int GetLockCount()
  {
    int lockCount = 0;
    foreach(var pair in farms)
    {
      if(pair.Value.Locked)
      {
        lockCount++;
      }
    }
    return lockCount;
  }
}
