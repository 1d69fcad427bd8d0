/*
 * Connects one tree's data record to its scene object and the grid. The constructor builds the
 * identity and a south-facing position record sized from the tree's reference area and pivot.
 * OnLoad creates a TreeObject and fills in its Identity. OnPlace positions and shows it and marks
 * grid cells, OnUnplace reverses that, and OnFree destroys the object. A tree with ID 0 is not
 * added to the prop manager and does not occupy grid cells; TreeManager later supplies the real ID
 * through SetInstanceID.
 */
using QuavaRix.Blueprint;
using UnityEngine;

public class TreeController : OutdoorGridObjectController {
    private TreeObject treeObject;

    private TreeData lData;

    public TreeController(TreeData treeData) {
        this.instanceID = new InstanceID(IdentifierType.Tree, treeData.ID);
        this.lData = treeData;
        this.pData = new PosLogicData(true, treeData.GridPos, Direction.South);
        this.pData.SetSizeOffset(this.lData.TreeRef.Area, this.lData.TreeRef.PivotOffset);
        if (treeData.ID != 0) {
            DataManager.Instance.GetPropManage().AddTree(this.lData.TreeRef);
        }
    }

    /// <summary>
    /// Also updates the Identity on an already spawned object, so the controller and the object
    /// report the same ID.
    /// </summary>
    public void SetInstanceID(long id) {
        this.instanceID.id = id;
        if (this.treeObject != null) {
            var identity = this.treeObject.GetComponent<Identity>();
            if (identity != null) {
                identity.instanceID.id = id;
            }
        }
    }

    public void SetData(TreeData lData) {
        this.lData = lData;
    }

    public TreeData GetData() {
        return this.lData;
    }

    public GameObject GetGameObject() {
        return (this.treeObject != null) ? this.treeObject.gameObject : null;
    }

    /// <summary>
    /// Runs only when the current scene's outdoor flag matches the tree's, then loads the tree in
    /// sprout mode and places it.
    /// </summary>
    public void SpawnSprout() {
        if (DataManager.Instance.IsOutdoor() == this.pData.IsOutdoor) {
            this.OnLoad(true);
            this.OnPlace();
        }
    }

    /// <summary>
    /// The ground height from the raycast is clamped to at least -1. When floating in place mode,
    /// the tree sits at PlacePos, 0.5 above the ground: a raycast of -5 gives -1 and then -0.5.
    /// Otherwise it sits at the logic position on the ground.
    /// </summary>
    public override void UpdatePhysics(bool floatingInPlaceMode) {
        if (DataManager.Instance.IsOutdoor() != this.pData.IsOutdoor) {
            return;
        }

        if (this.treeObject != null) {
            var logicPos = this.pData.GetLogicPos();
            this.treeObject.isOutdoor = this.pData.IsOutdoor;
            if (floatingInPlaceMode) {
                var yPos = MathFunctions.GetRaycastHeightByLogicPos(this.pData.IsOutdoor, logicPos, LayerDef.maskForGround);
                this.treeObject.SetPosition(this.pData.PlacePos);
                this.treeObject.SetHeight(Mathf.Max(yPos, -1f) + 0.5f);
                this.treeObject.useGravity = false;
            } else {
                var yPos = MathFunctions.GetRaycastHeightByLogicPos(this.pData.IsOutdoor, logicPos, LayerDef.maskForGround);
                this.treeObject.SetPosition(logicPos);
                this.treeObject.SetHeight(Mathf.Max(yPos, -1f));
                this.treeObject.useGravity = false;
            }
            this.treeObject.ForceUpdatePhysics();
        }
    }

    protected override void OnUnsetGridOccupant() {
        GridSystem.Instance.UnsetOccupied(this.pData.IsOutdoor, this.pData.GridPos, this.pData.Direction, this.pData.AreaSize, this.pData.PivotOffset, GridOccupants.Tree);
    }

    protected override void OnSetGridOccupant() {
        GridSystem.Instance.SetOccupied(this.pData.IsOutdoor, this.pData.GridPos, this.pData.Direction, this.pData.AreaSize, this.pData.PivotOffset, GridOccupants.Tree);
    }

    protected override void OnLoad() {
        this.OnLoad(false);
    }

    /// <summary>
    /// Builds the tree object and passes it the name of the fruit, found in the Stuff table through
    /// FruitID; sprout stages are set only in sprout mode.
    /// </summary>
    private void OnLoad(bool sproutMode) {
        var modelObj = ResourceHelper.CreateTree(-1, 0, "+Tree", GameManager.Scene.OutdoorPropGroup.transform);
        this.treeObject = GOHelper.GetComponent<TreeObject>(modelObj);
        this.treeObject.SetResourceInfo(this.lData.TreeRef.BundleNumber, this.lData.TreeRef.ID, this.lData.TreeRef.Name, BlueprintStorage.Instance.Tables.Stuff[this.lData.TreeRef.FruitID].Name);
        if (sproutMode) {
            this.treeObject.SetSproutInfo(this.lData.TreeRef.Sprout1, this.lData.TreeRef.Sprout2, this.lData.TreeRef.Sprout3);
        }
        // Sets the initial wilted and fruit state directly; ChangeTreeState queues later changes
        // instead.
        this.treeObject.SetTreeState(this.lData.IsWilted(), this.lData.FruitAt);

        var identity = GOHelper.GetComponent<Identity>(modelObj);
        identity.instanceID = this.instanceID;
        identity.refID = this.lData.TreeRef.ID;
        this.Loaded = true;
    }

    /// <summary>
    /// Frees the object's resources before destroying it and clears the reference, so later calls
    /// see no object.
    /// </summary>
    protected override void OnFree() {
        if (this.treeObject != null) {
            this.treeObject.OnFreeResource();
            GameObject.Destroy(this.treeObject.gameObject);
            this.treeObject = null;
        }
        this.Loaded = false;
    }

    protected override void OnPlace() {
        this.UpdatePhysics(false);
        if (this.treeObject != null) {
            this.treeObject.gameObject.SetActive(true);
        }
        // Grid cells are marked once per placement and only for a tree with a real ID.
        if (this.instanceID.id != 0 && !this.Placed) {
            this.OnSetGridOccupant();
            this.Placed = true;
        }
    }

    protected override void OnUnplace() {
        if (this.treeObject != null) {
            this.treeObject.gameObject.SetActive(false);
        }
        // Cells are freed only if OnPlace marked them, which keeps both calls balanced.
        if (this.Placed) {
            this.OnUnsetGridOccupant();
            this.Placed = false;
        }
    }

    protected override void OnChangeOverlayRenderMode(bool overlayOn) {
        if (this.treeObject != null) {
            this.treeObject.SetOverlayRenderMode(overlayOn);
        }
    }

    public void OnShakeTree() {
        if (this.treeObject != null) {
            this.treeObject.OnShakeTree();
        }
    }

    public void OnStrikeTree() {
        if (this.treeObject != null) {
            this.treeObject.OnStrikeTree();
        }
    }

    public void OnWiltTree() {
        if (this.treeObject != null) {
            this.treeObject.OnWiltTree();
        }
    }

    /// <summary>
    /// Queues the new state and a view update on the object rather than applying them at once.
    /// </summary>
    public void ChangeTreeState() {
        if (this.treeObject != null) {
            this.treeObject.EnqueueTreeState(this.lData.IsWilted(), this.lData.FruitAt);
            this.treeObject.EnqueueUpdateView();
        }
    }
}
