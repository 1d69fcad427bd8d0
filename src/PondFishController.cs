/*
 * Owns one pond fish. The constructor tags it with a PondFish InstanceID and immediately spawns
 * its object under the scene's fish group, and Release destroys that object. State changes are
 * queued on the object, so requests made before the model loads run after its appear state.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class PondFishController : ObjectController
{
	PondFishObject fishObject;
	QuavaRix.Blueprint.Fish fishRef;
	Transform corkObject;
	Vector3 spawnPoint;

	public PondFishController(long fishID, Fish fishRef, Transform corkObject, Vector3 spawnPoint)
	{
		instanceID = new InstanceID(IdentifierType.PondFish, fishID);

		this.fishRef = fishRef;
		this.corkObject = corkObject;
		this.spawnPoint = spawnPoint;

		LoadObject();
	}

	public GameObject gameObject
	{
		// Returns null once FreeObject has cleared fishObject.
		get { return fishObject != null ? fishObject.gameObject : null; }
	}

	public virtual void Release()
	{
		FreeObject();
	}

	protected void LoadObject()
	{
		var fish = ResourceHelper.CreateFish(0, 0, "+Fish", GameManager.Scene.FishGroup.transform);

		var id = GOHelper.GetComponent<Identity>(fish);
		id.instanceID = instanceID;
		id.refID = fishRef.ID;

		fishObject = GOHelper.GetComponent<PondFishObject>(fish);
		// The reference name serves as both the model name and the animation-set name, with walk
		// speed 1 and run speed 3.
		fishObject.SetResourceInfo(fishRef.ID, fishRef.Name, fishRef.Name, 1.0f, 3.0f, corkObject , spawnPoint);
	}

	protected void FreeObject()
	{
		if (fishObject != null)
		{
			fishObject.OnFreeResource();
			GameObject.Destroy(fishObject.gameObject);
			fishObject = null;
		}
	}

	public void ApplyQualitySetting()
	{
	}

	public E_POND_FISH_STATE GetState()
	{
		return fishObject.GetCurrentPondFishState();
	}

	public void ChangeState(PondFishState state)
	{
		fishObject.EnqueueChangeState(state);
	}

	public Vector3 GetSpawnPoint()
	{
		return spawnPoint;
	}

	public PondFishObject GetFishObject()
	{
		return fishObject;
	}
}
