/*
 * Wraps one stored package on the grid and keeps its prop in step with its PackageData. The
 * constructor takes the id and the indoor or outdoor side from the data, sets a 1x1 south-facing
 * footprint and spawns. OnLoad builds the prop and applies the package's state, removal time and
 * Identity. OnPlace and OnUnplace toggle the prop's visibility and its grid occupancy.
 * UpdatePhysics grounds or floats the prop, and UpdatePackageStatus re-applies the data after it
 * changes.
 */
using QuavaRix.Blueprint;
using UnityEngine;

public class PackageController : OutdoorGridObjectController
{
    private PackageData     pkData;
    private PackageObject   packageObject;

    public PackageController( PackageData packageData )
    {
        // The package's own id becomes the instance id, so PackageManager can look this controller
        // up by it.
        this.instanceID = new InstanceID( IdentifierType.Package, packageData.PackageID );
        pkData = packageData;

        // Unlike the advert, the indoor or outdoor side comes from the data's IsOutdoor flag. The
        // footprint is 1x1 with no pivot offset.
        pData = new PosLogicData( pkData.IsOutdoor, pkData.GridPos, Direction.South );
        pData.SetSizeOffset( new QuavaRix.GrSize() { Width = 1, Height = 1 }, new QuavaRix.Vector2f() );

        // Spawn comes last because OnLoad reads pkData and instanceID and OnPlace reads pData.
        Spawn();
    }
        
    public PackageData GetData()
    {
        return pkData;
    }

    public GameObject GetGameObject()
    {
        return packageObject != null ? packageObject.gameObject : null;
    }

    public void UpdatePackageStatus()
    {
        // Before the prop is loaded this does nothing; OnLoad then applies the same three values
        // itself.
        if ( packageObject != null )
        {
            packageObject.SetPackageStatus( pkData.State, pkData.ItemState, pkData.RemoveAt );
            packageObject.UpdatePackageStatus();
        }
    }

    protected override void OnLoad()
    {
        GameObject pobj = ResourceHelper.CreatePackage( 88888, "ParcelPostA01", GameManager.Scene.OutdoorPropGroup.transform );
        packageObject = GOHelper.GetComponent<PackageObject>( pobj );
        // The status is applied on every load, so a reloaded prop reflects pkData as it stands at
        // that moment.
        packageObject.SetPackageStatus( pkData.State, pkData.ItemState, pkData.RemoveAt );
        packageObject.UpdatePackageStatus();
        
        Identity identity = GOHelper.GetComponent<Identity>( pobj );
        // Lets code that holds only the prop find this controller by its id.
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
        UpdatePhysics( false );

        if ( packageObject != null )
        {
            packageObject.gameObject.SetActive( true );
        }

        // Occupancy is marked once per placement, guarded by Placed, and never for an id of zero.
        if ( instanceID.id != 0 && false == Placed )
        {
            OnSetGridOccupant();
            Placed = true;
        }
    }

    protected override void OnUnplace()
    {
        if ( packageObject != null )
        {
            packageObject.gameObject.SetActive( false );
        }

        // Clears the cell only if OnPlace marked it, so an unplace without a placement leaves the
        // grid alone.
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

		// When the current scene is on the other side from this package, the prop is left where it
		// is.
		if ( ManagerBase<DataManager>.Instance.IsOutdoor() != pData.IsOutdoor )
			return;

		Vector2 logicPos = pData.GetLogicPos();
		packageObject.isOutdoor = pData.IsOutdoor;

		// Floating mode puts the prop at PlacePos, half a unit above the ground found by a raycast
		// at the logical position, with gravity off. Otherwise the prop sits on the ground at the
		// logical position, with a yaw of 0 to 359 and gravity on.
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

		// Pushes the new position, height and gravity setting into the prop at once.
		packageObject.ForceUpdatePhysics();
    }

    protected override void OnUnsetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.UnsetOccupied( pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter );
    }

    protected override void OnSetGridOccupant()
    {
        ManagerBase<GridSystem>.Instance.SetOccupied( pData.IsOutdoor, pData.GridPos, pData.Direction, pData.AreaSize, pData.PivotOffset, GridOccupants.Letter ); 
    }


}
