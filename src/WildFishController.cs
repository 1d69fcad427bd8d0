/*
 * Owns the scene object of one wild fish. Constructing the controller creates the object at once
 * under the scene's fish group and tags its Identity with this instance ID and the fish record's
 * ID. It then hands the species, flock, leader flag, shared spline iterator and offset to the
 * WildFishObject. Release destroys the object, after which gameObject returns null.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class WildFishController : ObjectController
{
    long flockID;

    Fish fishRef;
    bool leader;

    BaseSpline.SplineIterator pathIterator;
    Vector3 positionOffset;

    WildFishObject fishObject;

    public WildFishController (long fishID, long flockID, Fish fishRef, bool leader, BaseSpline.SplineIterator pathIterator, Vector3 positionOffset)
    {
        // The ID comes from the manager's counter and is tagged as a wild fish, so lookups by
        // InstanceID must use the same type.
        this.instanceID = new InstanceID (IdentifierType.WildFish, fishID);

        this.flockID = flockID;

        this.fishRef = fishRef;
        this.leader = leader;

        this.pathIterator = pathIterator;
        this.positionOffset = positionOffset;

        LoadObject ();
    }

    public GameObject gameObject {
        get { return fishObject != null ? fishObject.gameObject : null; }
    }

    public virtual void Release ()
    {
        FreeObject ();
    }

    protected void LoadObject ()
    {
        var go = ResourceHelper.CreateFish (0, 0, "+Fish", GameManager.Scene.FishGroup.transform);

        var identity = GOHelper.GetComponent<Identity> (go);
        identity.instanceID = instanceID;
        identity.refID = fishRef.ID;

        fishObject = GOHelper.GetComponent<WildFishObject> (go);

        // The record's name is passed as both model name and animation bone-set name, with walk
        // speed 1.0 and run speed 1.5.
        fishObject.SetResourceInfo (fishRef.ID, fishRef.Name, fishRef.Name, 1.0f, 1.5f, flockID, leader, pathIterator, positionOffset);
    }

    protected void FreeObject ()
    {
        // Clearing the reference after destroying makes a second Release do nothing.
        if (fishObject != null) {
            // OnFreeResource runs first so the model can reset its bone and go back through
            // ResourceHelper before the object is destroyed.
            fishObject.OnFreeResource ();
            GameObject.Destroy (fishObject.gameObject);
            fishObject = null;
        }
    }

    public void ApplyQualitySetting ()
    {
    }
}
