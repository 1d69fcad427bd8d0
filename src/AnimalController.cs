/*
 * Wraps one animal's scene object. The constructor builds a 1×1 logic position from the data's
 * grid position, spawns the animal GameObject under the scene's animal group and places it.
 * Placement uses a free cell from the habitat site when that site has a controller, raycasts for
 * ground height and gives a random heading. Later calls queue states on the object (idle,
 * disappear, kick success). Release hides and then destroys the object, and after that the
 * null-checked members do nothing.
 */
using QuavaRix;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class AnimalController : ObjectController
{
    /// <summary>
    /// Null until LoadObject runs and null again after FreeObject; the members that check it for
    /// null do nothing once the animal is released.
    /// </summary>
    private AnimalObject animalObject;
    private AnimalData lData;
    private PosLogicData pData;

	public AnimalController(AnimalData data)
    {
        instanceID = data.InstanceID;
        // Only the grid position matters here: UpdatePhysics reads it back through GetLogicPos,
        // and discards it whenever the habitat site resolves to a controller.
        pData = new PosLogicData(true, data.GridPos, QuavaRix.Blueprint.Direction.Undefined);
        pData.SetSizeOffset(new GrSize() { Width = 1, Height = 1 }, new Vector2f());

        lData = data;
        // LoadObject must come before Place, because UpdatePhysics skips everything while
        // animalObject is null.
        LoadObject();
        Place();
    }

    public GameObject AnimalObject { get { return (animalObject != null) ? animalObject.gameObject : null; } }
    public AnimalData GetData() { return lData; }

    public void UpdateIdleStateForce()
    {
        animalObject.EnqueueIdleState();
    }

    public void Disappear()
    {
        animalObject.EnqueueChangeState(new AnimalStateDisappear());
    }

    public void KickSuccess()
    {
        if (animalObject != null)
            animalObject.EnqueueChangeState(new AnimalStateKickSuccess());
    }

    public virtual void Release()
    {
        Unplace();
        FreeObject();
    }

    public override void ResetPhysics()
    {
        if (animalObject != null && ManagerBase<DataManager>.Instance.IsOutdoor())
            animalObject.ForceUpdatePhysics();
    }

    public E_ANIMAL_STATE GetAnimalCurrentState()
    {
        // With no object loaded, or after release, IDLE is reported instead of a real state.
        if (animalObject != null)
            return animalObject.GetCurrentState();
        else
            return E_ANIMAL_STATE.IDLE;
    }

    #region Protected
    protected void LoadObject()
    {
        GameObject objectPrefab = ResourceHelper.CreateAnimal(-1, 0, "+Animal", GameManager.Scene.AnimalGroup.transform);
        animalObject = GOHelper.GetComponent<AnimalObject>(objectPrefab);
        // CreateAnimal is called with fixed arguments, so the specific animal comes only from the
        // AnimalRef fields and HabitatID passed here.
        animalObject.SetResourceInfo(lData.AnimalRef.BundleNumber, lData.AnimalRef.ID, lData.AnimalRef.Name, lData.AnimalRef.BoneName, lData.AnimalRef.WalkSpeed, lData.AnimalRef.RunSpeed, lData.HabitatID);
    }

    protected void FreeObject()
    {
        if (animalObject != null)
        {
            // The object gets OnFreeResource before Destroy, and the field is then cleared so a
            // repeated FreeObject call does nothing.
            animalObject.OnFreeResource();
            UnityEngine.Object.Destroy(animalObject.gameObject);
            animalObject = null; 
        }
    }

    protected void Place()
    {
        UpdatePhysics();

        if (animalObject != null)
        {
            animalObject.gameObject.SetActive(true);
        }
    }

    protected void Unplace()
    {
        if (animalObject != null)
            animalObject.gameObject.SetActive(false);
    }
    #endregion
    #region Logic
    void UpdatePhysics()
    {
        if (animalObject != null)
        {
            Vector2 pos = pData.GetLogicPos();
            SiteController site = ManagerBase<SiteManager>.Instance.FindController(lData.HabitatID);
            if (site != null)
                pos = site.GetEmptyGridPos();

            float targetHeight = MathFunctions.GetRaycastHeightByLogicPos(true, pos, LayerDef.maskForMountableCollision);

            animalObject.gameObject.transform.parent = GameManager.Scene.AnimalGroup.transform;

            animalObject.isOutdoor = true;
            animalObject.SetPosition(pos);
            animalObject.SetHeight(targetHeight);
            // The int overload of Random.Range excludes its maximum, so the angle is a whole
            // number from 0 to 359.
            animalObject.SetAngle(Random.Range(0, 360));
            animalObject.ForceUpdatePhysics();
            animalObject.gameObject.SetActive(true);

            // Tags the object's Identity component with this controller's instanceID.
            GOHelper.GetComponent<Identity>(animalObject.gameObject).instanceID = instanceID;
        }
    }
    #endregion

    #region Event
    public void OnLevelUp()
    {
        if (animalObject != null)
            animalObject.OnLevelUp();
    }
    #endregion
}
