/*
 * Wraps a single advert package on the outdoor grid. The constructor fixes a 1x1 south-facing
 * footprint at the given cell and calls Spawn. OnLoad builds the prop under the outdoor prop group
 * and stamps this controller's id on its Identity, and OnFree destroys it. OnPlace and OnUnplace
 * show or hide the prop and mark or clear its grid cell. UpdatePhysics either drops the prop onto
 * the ground or floats it above the ground.
 */
using QuavaRix.Blueprint;
using UnityEngine;

public class PackageAdvertController : OutdoorGridObjectController
{
    private PackageAdvertObject packageObject;

    public PackageAdvertController( GridPos gridPos )
    {
        // Every advert controller built here carries the same fixed InstanceID value.
        this.instanceID = new InstanceID( IdentifierType.PackageAdvert, 88889 );

        pData = new PosLogicData( true, gridPos, Direction.South );
        pData.SetSizeOffset( new QuavaRix.GrSize() { Width = 1, Height = 1 }, new QuavaRix.Vector2f() );

        // Spawn comes last because the load and place hooks below read instanceID and pData.
        Spawn();
    }

    public GameObject GetGameObject()
    {
        return packageObject != null ? packageObject.gameObject : null;
    }

    protected override void OnLoad()
    {
        GameObject pobj = ResourceHelper.CreatePackage( 88889, "MessageA02", GameManager.Scene.OutdoorPropGroup.transform );
        packageObject = GOHelper.GetComponent<PackageAdvertObject>( pobj );

        Identity identity = GOHelper.GetComponent<Identity>( pobj );
        // Tagging the prop with this id lets code that holds only the GameObject, such as
        // PackageAdvertObject.Disappear, reach this controller again through PackageManager.
        identity.instanceID = instanceID;

        Loaded = true;
    }

    protected override void OnFree()
    {
        if ( packageObject != null )
        {
            GameObject.Destroy( packageObject.gameObject );
            packageObject = null;
        }

        Loaded = false;

    }

    protected override void OnPlace()
    {
        // Placement always uses grounded mode: the logical position, the ground height, a random
        // yaw and gravity on.
        UpdatePhysics( false );

        if ( packageObject != null )
        {
            packageObject.gameObject.SetActive( true );
        }

        // The Placed flag keeps repeated OnPlace calls from marking the cell twice, and an id of
        // zero never marks it.
        if ( instanceID.id != 0 && false == Placed )
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    /// <summary>
    /// Hides the advert and releases its grid cell; called from the base class's unplace path.
    /// </summary>
    protected override void OnUnplace()
    {
        if ( packageObject != null )
        {
            packageObject.gameObject.SetActive( false );
        }

        if ( Placed )
        {
            OnUnsetGridOccupant();
            Placed = false;
        }
    }

    public override void UpdatePhysics( bool floatingInPlaceMode )
    {
        if ( packageObject == null )
            return;

        // Nothing moves while the active scene is on the other side, indoor or outdoor, from this
        // controller's data.
        if ( ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor )
            return;

        Vector2 logicPos = pData.GetLogicPos();
        packageObject.isOutdoor = pData.IsOutdoor;

        // Floating mode puts the prop at PlacePos, 0.5 units above the ground height sampled at
        // the logical position, with gravity off. Grounded mode puts it at the logical position on
        // the ground, with a whole-degree yaw from 0 to 359 and gravity on.
        if ( floatingInPlaceMode == true )
        {
            float logicHeight = MathFunctions.GetRaycastHeightByLogicPos( pData.IsOutdoor, logicPos, LayerDef.maskForGroundHeight );

            packageObject.SetPosition( pData.PlacePos );
            packageObject.SetHeight( logicHeight + 0.5f );
            packageObject.useGravity = false;
        }
        else
        {
            float logicHeight = MathFunctions.GetRaycastHeightByLogicPos( pData.IsOutdoor, logicPos, LayerDef.maskForGroundHeight );

            packageObject.SetPosition( logicPos );
            packageObject.SetHeight( logicHeight );
            packageObject.SetAngle( Random.Range( 0, 360 ) );
            packageObject.useGravity = true;
        }

        packageObject.ForceUpdatePhysics();
    }

    protected override void OnUnsetGridOccupant()
    {
        // Frees the same 1x1 area that OnSetGridOccupant marked, under the Letter occupant kind.
        ManagerBase<GridSystem>.Instance.UnsetOccupied( pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter );
    }

    protected override void OnSetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.SetOccupied( pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter ); 
    }

    

}
