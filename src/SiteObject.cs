/*
 * Loads a site's model, tracks whether it occupies grid cells, and plays a timed opening sequence
 * before removing the site. SetResourceInfo stores the model id and name that OnLoadResource later
 * passes to LoadModelObject, which creates the model synchronously or asynchronously; both paths
 * end in SetupModelObject. OpenSite runs the DoOpenSite coroutine: four lemur creatures walk in
 * and dig, dust appears, the site fades and sinks, the lemurs walk away, and DestroyLemursAndSite
 * removes everything and sends SITE_OPEN_FINISH. The fields modelObject, asyncOpID, lemurs,
 * dustFX, isAnimating and gridOccupied hold this state between calls.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
public class SiteObject : FieldObject
{
    private int modelID;
    private string modelName;
    private GameObject modelObject;

    /// <summary>
    /// Keeps an occupy request made before the model exists, so SetupModelObject can apply it once
    /// the model is ready.
    /// </summary>
    private bool gridOccupied = false;
	
    /// <summary>
    /// Releases what this site holds: the model, any pending async creation and the dust effect;
    /// each step is skipped when there is nothing to release.
    /// </summary>
    public void OnFreeResource()
    {
        if (modelObject != null)
        {
            ResourceHelper.DestroySite(modelID, modelObject);
        }
        if (asyncOpID != 0)
        {
            ResourceManager.Instance.CancelAsyncOperation(ref asyncOpID);
        }
        if (dustFX != null)
        {
            GameObject.Destroy(dustFX);
        }
    }

    void Start()
    {
        // Passes the "default" child and whether the model already exists at Start.
        GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);
    }

    void OnDestroy()
    {
    }
    void OnLoadResource()
    {
        LoadModelObject(modelID, modelName);
    }

    /// <summary>
    /// Only stores the values; LoadModelObject reads them through OnLoadResource, so this must be
    /// called before loading.
    /// </summary>
    public void SetResourceInfo(int itemRefID, string resName)
    {
        modelID = itemRefID;
        modelName = resName;
    }
	
    const int MaxCreature = 4;

    CreatureController[] lemurs = new CreatureController[MaxCreature];
    
    /// <summary>
    /// Non-zero while an async creation is pending; the callback resets it so OnFreeResource does
    /// not cancel a finished operation.
    /// </summary>
    long asyncOpID = 0;

    void LoadModelObject(int siteRefID, string resName)
    {
        if (GameConfig.IsSupportedAsyncLoading())
        {
            asyncOpID = ResourceHelper.CreateSiteAsync(siteRefID, resName, transform, GOAction<GameObject>.New(gameObject)
            .OnLive(
            delegate(GameObject go)
            {
                asyncOpID = 0;
                SetupModelObject(go);
            }));
        }
        else
        {
            SetupModelObject(ResourceHelper.CreateSite(siteRefID, resName, transform));
        }
    }

    /// <summary>
    /// Runs after either load path; grass, grid state and collider are set here because they all
    /// need the created model.
    /// </summary>
    void SetupModelObject(GameObject go)
    {
        modelObject = go;
        ApplyQualitySetting();

        if (gridOccupied)
        {
            SetGridOccupied();
        }

        var cd = modelObject.GetComponentInChildren<CapsuleCollider>();
        if(cd != null)
        {
            cd.enabled = true;
            // Looking at position + forward points the collider's transform along world +Z,
            // whatever the parent's rotation.
            cd.transform.LookAt(cd.transform.position + Vector3.forward);
        }
    }
    
    /// <summary>
    /// The flag is set before the null check, so occupancy requested before loading is applied
    /// later by SetupModelObject.
    /// </summary>
    public void SetGridOccupied()
    {
        gridOccupied = true;
        if (modelObject != null)
        {
            var g = modelObject.GetComponent<PropGrids>();
            if (g != null)
            {
                GridSystem.Instance.SetOccupied(isOutdoor, g);
            }
        }
    }
    
    /// <summary>
    /// Clearing the flag stops a model that loads later from occupying the grid.
    /// </summary>
    public void UnsetGridOccupied()
    {
        gridOccupied = false;
        if (modelObject != null)
        {
            var g = modelObject.GetComponent<PropGrids>();
            if (g != null)
            {
                GridSystem.Instance.UnsetOccupied(isOutdoor, g);
            }
        }
    }

    /// <summary>
    /// Unity stops coroutines when the GameObject is deactivated, so an interrupted DoOpenSite
    /// cannot resume; the site is finished off at once instead.
    /// </summary>
    void OnEnable()
    {
        if (isAnimating)
        {
            DestroyLemursAndSite();
        }
    }

    public override Vector3 GetCameraLookAtPosition()
    {
        // Falls back to the site's own position until the model is loaded.
        return modelObject != null ? modelObject.transform.position : transform.position;
    }

    public override Vector3 GetTargetLookAtPosition()
    {
        return GetCameraLookAtPosition();
    }

    public void ApplyQualitySetting()
    {
        if (modelObject == null) return;
        // Passing true includes inactive grass, so grass hidden by an earlier setting can be shown
        // again.
        var grasses = modelObject.GetComponentsInChildren<TraitGrass>(true);
        if (grasses != null)
        {
            var e = GameManager.Scene.QualityController.currentSetting.enableGrass;
            for (int i = 0; i < grasses.Length; i++)
            {
                grasses[i].gameObject.SetActive(e);
            }
        }
    }

    bool isAnimating = false;
    GameObject dustFX;

    /// <summary>
    /// Requires a loaded model, since modelObject is dereferenced without a check.
    /// </summary>
    public void OpenSite(short width, short height)
    {
        var cd = modelObject.GetComponentInChildren<CapsuleCollider>();
        if (cd != null)
        {
            cd.enabled = false;
        }

        // StartCoroutine cannot run on an inactive GameObject, so the animation is skipped and
        // cleanup runs directly.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(DoOpenSite(width, height));
        }
        else
        {
            DestroyLemursAndSite();
        }
    }

    System.Collections.IEnumerator DoOpenSite(short width, short height)
    {
        isAnimating = true;
        yield return new WaitForSeconds(1f);
        ManagerBase<SoundManager>.Instance.PlayGameObject(-1, "3D-Site-Open", 0.7f, false, gameObject);
        // The integer minimum is divided as a float: width 6 and height 9 give radius 4.
        var radius = Mathf.Min((int)width, (int)height) / 1.5f;
        // Angle indexes 0 to 3 place the lemurs at 0, 90, 180 and 270 degrees, and tool indexes
        // alternate pickax and shovel.
        lemurs[0] = SpawnLemur(radius, 0, 0);
        yield return new WaitForSeconds(0.3f);
        lemurs[1] = SpawnLemur(radius, 1, 1);
        yield return new WaitForSeconds(0.3f);
        lemurs[2] = SpawnLemur(radius, 0, 2);
        yield return new WaitForSeconds(0.3f);
        lemurs[3] = SpawnLemur(radius, 1, 3);
        yield return new WaitForSeconds(3f);
        dustFX = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_UnderConstruct_Soil_8b8_Doing", GameManager.Scene.FXGroup.transform);
        dustFX.transform.position = transform.position;
        yield return new WaitForSeconds(7f);
        SceneHelper.VFX.FadeOut(gameObject, 1f);
        // Ground checks are off and gravity is set, so UpdatePhysics lowers the site 3 units; the
        // loop ends only when currentHeight equals targetHeight exactly.
        checkGroundCollision = false;
        gravitySpeed = 10f;
        UpdateTargetHeight(currentHeight - 3f);

        while (currentHeight != targetHeight)
        {
            UpdatePhysics(true);
            yield return null;
        }

        // Turning off emission lets particles already emitted finish instead of vanishing.
        var emitters = dustFX.GetComponentsInChildren<ParticleEmitter>();
        for (int i = 0; i < emitters.Length; i++)
        {
            emitters[i].emit = false;
        }

        for (int i = 0; i < lemurs.Length; i++)
        {
            var lemur = lemurs[i];
            if (lemur != null)
            {
                lemur.ChangeState(WorkerEscapesAndDisappear(lemur, i));
                yield return new WaitForSeconds(0.3f);
            }
        }
        yield return new WaitForSeconds(2f);

        DestroyLemursAndSite();
    }

    /// <summary>
    /// With radius 4, the dig spot lies 1 to 3 units from the centre. The lemur spawns 7 to 8 units
    /// out along the same direction and walks inward to it.
    /// </summary>
    CreatureController SpawnLemur(float radius, int toolIndex, int angleIndex)
    {
        var rotation = Quaternion.AngleAxis(angleIndex * 90f, Vector3.up);
        var offset = rotation * Vector3.forward * UnityEngine.Random.Range(1.0f, radius - 1.0f);
        var position = transform.position + offset;
        var endPosition = transform.position + (position - transform.position).normalized * UnityEngine.Random.Range(7f, 8f);
        var creatureCtrl = ManagerBase<CreatureManager>.Instance.CreateController();
        creatureCtrl.Spawn(-1, "lemur01", "lemur", true, MathFunctions.GetLogicPosByPhysicPos(true, endPosition));
        GOHelper.GetComponent<CharacterShadow>(creatureCtrl.CreatureObject.gameObject).InitShadow();
        GOHelper.GetComponent<CharacterFootDust>(creatureCtrl.CreatureObject.gameObject);
        creatureCtrl.ChangeState(WorkerOpenSite(creatureCtrl, toolIndex, position));
        return creatureCtrl;
    }

    /// <summary>
    /// toolIndex selects from three parallel arrays, so it must be 0 or 1: 0 gives the pickax in
    /// the left hand, 1 the shovel in the right hand.
    /// </summary>
    IEnumerator WorkerOpenSite(CreatureController selfCtrl, int toolIndex, Vector3 targetPos)
    {
        var tools = new string[] { "tool_pickax", "tool_shovel" };
        var sockets = new string[] { "L Hand", "R Hand" };
        var anims = new string[] { "pickax01", "shovel01" };
        var self = selfCtrl.CreatureObject;
        selfCtrl.SetAnimWalk("jump_walk01", 2f);
        selfCtrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, targetPos));
        yield return new StateWaitForSeconds(UnityEngine.Random.Range(0f, 2f));

        var footDust = self.GetComponent<CharacterFootDust>();
        // Foot dust is stepped every frame while walking, then reset to None on arrival.
        while (self.DistanceToStop > Mathf.Epsilon)
        {
            footDust.Step(GridAttributes.MatGrass);
            yield return null;
        }
        footDust.Step(GridAttributes.None);
        self.EquipSocketItem(sockets[toolIndex], -1, tools[toolIndex]);
        self.PlayAnimation(anims[toolIndex]);
    }

    IEnumerator WorkerEscapesAndDisappear(CreatureController selfCtrl, int angleIndex)
    {
        var self = selfCtrl.CreatureObject;
        // Heads 10 to 12 units from the site centre, continuing in the lemur's current direction
        // away from it.
        var targetPos = transform.position + (self.transform.position - transform.position).normalized * UnityEngine.Random.Range(10f, 12f);
        selfCtrl.CreatureObject.UnequipSocketItem();
        selfCtrl.SetAnimWalk("jump_walk01", 2f);
        selfCtrl.MoveTo(MathFunctions.GetLogicPosByPhysicPos(true, targetPos));
        var footDust = self.GetComponent<CharacterFootDust>();
        // Fading starts within 1 unit of the stop point, so the lemur is mostly invisible before
        // its controller is destroyed.
        while (self.DistanceToStop > 1f)
        {
            footDust.Step(GridAttributes.MatGrass);
            yield return null;
        }
        SceneHelper.VFX.FadeOut(self.gameObject, 1f);
        while (self.DistanceToStop > Mathf.Epsilon)
        {
            footDust.Step(GridAttributes.MatGrass);
            yield return null;
        }
        footDust.Step(GridAttributes.None);
        ManagerBase<CreatureManager>.Instance.DestroyController(selfCtrl.ID);
    }

    /// <summary>
    /// Final cleanup for both the animated and the inactive path: destroys the dust and the lemur
    /// controllers still referenced, removes this site through SiteManager by its Identity instance
    /// id, clears isAnimating and sends SITE_OPEN_FINISH.
    /// </summary>
    void DestroyLemursAndSite()
    {
        if (dustFX != null) GameObject.Destroy(dustFX);
        for (int i = 0; i < MaxCreature; i++)
        {
            if (lemurs[i] != null) ManagerBase<CreatureManager>.Instance.DestroyController(lemurs[i].ID);
        }
        ManagerBase<SiteManager>.Instance.DestroyController(GetComponent<Identity>().instanceID);
        isAnimating = false;
        ManagerBase<WorldEventManager>.Instance.SendEvent(E_WORLD_EVENT.SITE_OPEN_FINISH);
    }
}
