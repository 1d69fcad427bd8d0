/*
 * Creates one fish object under the scene's fish group as soon as it is constructed, tags it with
 * this fish's instance ID and its blueprint ID, and gives it the cork to swim around. Release
 * destroys that object; GetFishObject returns it until then and null afterwards.
 */
using UnityEngine;
using QuavaRix.Blueprint;

/// <summary>
/// Owns one river or sea fish that swims around a fishing cork, and creates it at once on
/// construction.
/// </summary>
public class FishController : ObjectController
{
	FishObject fishObject;
	QuavaRix.Blueprint.Fish fishRef;
	Transform corkObject;

	public FishController(long fishID, Fish fishRef, Transform corkObject)
	{
		instanceID = new InstanceID(IdentifierType.Fish, fishID);

		this.fishRef = fishRef;
		this.corkObject = corkObject;

		LoadObject();
	}

	public virtual void Release()
	{
		FreeObject();
	}

	protected void LoadObject()
	{
		var fish = ResourceHelper.CreateFish(0, 0, "+Fish", GameManager.Scene.FishGroup.transform);

		// GOHelper adds the Identity component when the new fish has none.
		var id = GOHelper.GetComponent<Identity>(fish);
		id.instanceID = instanceID;
		id.refID = fishRef.ID;

		fishObject = GOHelper.GetComponent<FishObject>(fish);
		fishObject.SetResourceInfo(fishRef.ID, fishRef.Name, fishRef.Name, 1.0f, 3.0f, corkObject);
	}

	protected void FreeObject()
	{
		// The field is cleared after destroying, so calling Release a second time does nothing.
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

	public FishObject GetFishObject()
	{
		return fishObject;
	}
}
