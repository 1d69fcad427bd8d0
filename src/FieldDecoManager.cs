/*
 * Keeps the field decoration controllers of the loaded town keyed by artifact ID. Like the farm
 * manager, it reuses a temporary controller stored under key 0 by giving it the real ID, data and
 * grid position. It despawns controllers one at a time, by ref type, or all at once on town
 * unload. It also resets their physics on SCENE_PREPARING for the current town and forwards
 * luminance changes to every controller.
 */
using ArtifactData = QuavaRix.ArtifactData;
using UnityEngine;

public class FieldDecoManager : ManagerBase<FieldDecoManager>, EventListener
{
  private KVList<long, FieldDecoController> fieldDecoList;

  public override void Awake()
  {
    fieldDecoList = new KVList<long, FieldDecoController>();

    ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
  }

  public override void UnloadTown()
  {
    ClearAll();
  }

  public FieldDecoController CreateController(ArtifactData lData)
  {
    // A temporary controller under key 0 is reused. If none exists and lData.ArtifactID is 0, the
    // new controller is itself stored under 0.
    FieldDecoController controller = FindController(0);

    if (controller == null)
    {
      controller = new FieldDecoController(lData);
      fieldDecoList.Add(lData.ArtifactID, controller);
    }
    else
    {
      controller.SetInstanceID(lData.ArtifactID);
      controller.SetData(lData);
      // The temporary controller may sit at another cell, so it is moved to the data's GridPos
      // before being re-keyed.
      controller.Relocate(lData.GridPos);
      fieldDecoList.Remove(0);
      fieldDecoList.Add(lData.ArtifactID, controller);
    }
    return controller;
  }

  public void DestroyController(long id)
  {
    FieldDecoController controller = FindController(id);
    if (controller != null)
    {
      controller.Despawn();
      fieldDecoList.Remove(id);
    }
  }

  public void ClearAll()
  {
    // Every controller is despawned first and the list is cleared once, avoiding index shifts
    // during the loop.
    for (int i = 0; i < fieldDecoList.Count; ++i)
    {
      fieldDecoList[i].Value.Despawn();
    }
    fieldDecoList.Clear();
  }

  public void ClearAllByRefID(int fieldDecoRefId)
  {
    // Matching IDs are collected first, because DestroyController removes entries and would shift
    // indices during the scan.
    var list = new System.Collections.Generic.List<long>();
    for (int i = 0; i < fieldDecoList.Count; ++i)
    {
      // Assumes every controller's data has an ArtifactRef.
      if(fieldDecoList[i].Value.GetData().ArtifactRef.ID == fieldDecoRefId)
      {
        list.Add(fieldDecoList[i].Key);
      }
    }

    foreach(var id in list)
    {
      DestroyController(id);
    }
  }

  public FieldDecoController FindController(long id)
  {
    FieldDecoController result = null;
    if (fieldDecoList.TryGetValue(id, out result))
    {
      return result;
    }
    return null;
  }

  private void OnResetWorldPosition()
  {
    for (int i = 0; i < fieldDecoList.Count; ++i)
    {
      fieldDecoList[i].Value.ResetPhysics();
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
            if (e != null && e.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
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

  public void ApplyLuminance(float pointLightValue, float glowValue)
  {
    // Each controller passes the values on only if its scene object exists.
    for (int i = 0; i < fieldDecoList.Count; ++i)
    {
      fieldDecoList[i].Value.ApplyLuminance(pointLightValue, glowValue);
    }
  }
}
