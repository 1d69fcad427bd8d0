/*
 * Keeps every live AnimalController by ID and owns one AnimalGroupController, forwarding each
 * frame's Update to it so that delayed animals get spawned. CreateAnimalGroupController has to run
 * before Update, DestroyController or AddDelayObject, since they call the group controller without
 * a null check. ClearAll on town unload releases every controller and drops the group controller.
 * A player level-up world event is passed on to every controller.
 */
using AnimalData = QuavaRix.AnimalData;
using System.Collections.Generic;
using UnityEngine;

public class AnimalManager : ManagerBase<AnimalManager>, EventListener, IUpdatable
{
    private Dictionary<InstanceID, AnimalController> ctrls = new Dictionary<InstanceID, AnimalController>();
    private AnimalGroupController animalGroupController;

    public override void Awake()
    {
        ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
    }    
  
    public override void UnloadTown()
    {
        ClearAll();        
    }

    public void Update()
    {
        animalGroupController.Update();
    }

	#region Creation & Destruction
	/// <summary>
	/// Creates new controller and make it update logic and visualization(object activation).
	/// </summary>
    public AnimalController CreateController(AnimalData animalData)
	{
        AnimalController ctrl = new AnimalController(animalData);
        // Dictionary.Add throws when a controller with the same ID is already registered, so an
        // animal must be destroyed before it is created again.
        ctrls.Add(ctrl.ID, ctrl);

        return ctrl;
	}
    #endregion

    public void CreateAnimalGroupController(List<int> siteSlotIDs)
    {
        animalGroupController = new AnimalGroupController();
        animalGroupController.InitializeSiteSlots(siteSlotIDs);
    }

    public void DestroyController(InstanceID instanceID)
	{
        // Dropping the waiting entry first keeps a pending spawn from creating the animal again
        // while it is being destroyed.
        animalGroupController.Remove(instanceID);

		AnimalController ctrl = FindController(instanceID);
		if (ctrl != null)
		{
			ctrl.Release();
            // Release hides and destroys the scene object before the entry leaves the map.
            ctrls.Remove(instanceID);
		}
	}

    void ClearAll()
    {
        animalGroupController = null;

        foreach (var iter in ctrls)
        {
            iter.Value.Release();
        }
        ctrls.Clear();
    }

    #region Finds
    /// <summary>
    /// Finds the controller with specified instance ID.
    /// </summary>
    public AnimalController FindController(InstanceID instanceID)
    {
        AnimalController ctrl = null;
        if (ctrls.TryGetValue(instanceID, out ctrl))
            return ctrl;
        else
            return null;
    }

    public AnimalController GetAnimalController()
    {
        // Returns whichever controller the dictionary enumerates first, or null when there are
        // none.
        foreach(var iter in ctrls)
        {
            return iter.Value;
        }

        return null;
    }

    public GameObject FindAnimalObject(int animalRef)
    {
        foreach (var iter in ctrls)
        {
            // Only Animal-typed keys are matched, and the first controller whose AnimalRef ID
            // equals animalRef wins.
            if (iter.Key.idType == IdentifierType.Animal && iter.Value.GetData().AnimalRef.ID == animalRef)
                return iter.Value.AnimalObject;
        }

        return null;
    }

    public AnimalGroupController GetAnimalGroupController()
    {
        return animalGroupController;
    }
    #endregion
#region Event
    public bool OnMessage(EventBase msg)
    {
        if (msg is WorldEvent)
        {
            switch ((E_WORLD_EVENT)msg.MsgType)
            {
                case E_WORLD_EVENT.PLAYER_LEVEL_UP:
                    OnLevelUp();
                    break;
                case E_WORLD_EVENT.SCENE_PREPARING:
                    {
                        var args = msg.GetParam(0) as OutdoorSceneChangedEventArgs;
                        if (args != null && args.prevTownID == ManagerBase<DataManager>.Instance.GetTown().ID)
                        {
                        }
                        break;
                    }
            }
        }
        // Returns false for every message, whether or not it was handled.
        return false;
    }

    void OnLevelUp()
    {
        foreach (var iter in ctrls)
        {
            iter.Value.OnLevelUp();
        }
    }

  public void AddDelayObject(InstanceID instance, AnimalData data)
    {
         animalGroupController.Add(instance, data);
    }
    #endregion
}
