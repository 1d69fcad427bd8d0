/*
 * Previews a shop furniture item. Enter shrinks the HUD, builds a preview for floor or wall
 * coverings and shows the display-furniture widget bound to the item. For linoleum or wallpaper it
 * spawns a copy of the player's house interior on the 3D GUI layer, covers it with the item, and
 * places a preview camera at its look-at socket; other furniture types get no preview. Horizontal
 * drags turn the player. Leave or RemoveInterior destroys the interior and the camera.
 */
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using House = QuavaRix.Blueprint.House;

public class UIStateDisplayFurniture : UIStateBase
{
	private Vector3 lastTouchPos;

	/// <summary>
	/// Shop entry whose refId selects the furniture row; it is also handed to the widget.
	/// </summary>
	private ShopDisplay furnitureDP;
	/// <summary>
	/// Built by ShowApplyDisplyItem together with previewCamera; both stay null for furniture that
	/// is neither linoleum nor wallpaper.
	/// </summary>
	private GameObject interior;
	private GameObject previewCamera;

	public UIStateDisplayFurniture( ShopDisplay furnitureDP )
        : base( UIState.DisplayFurnitre )
	{
		this.furnitureDP = furnitureDP;
	}

	public override void Enter()
	{
		base.Enter();
		ManagerBase<WidgetManager>.Instance.HideWidget( "Dialog Widget" );
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>( "Main HUD Widget" ).ShrinkBottom( true );
		ManagerBase<UIManager>.Instance.HideSideWidgets( false, false );
		ShowApplyDisplyItem();
		DisplayFurnitureWidget dpFurnitureWidget = ManagerBase<WidgetManager>.Instance.ShowWidget( "DisplayFurniture Widget" ) as DisplayFurnitureWidget;
		dpFurnitureWidget.furnitureDP = furnitureDP;
		ManagerBase<SoundManager>.Instance.PlayUI( -1, "2D-Pop-UP", 0.5f, false );
		ManagerBase<DialogManager>.Instance.ResetRangeEvents();
		ManagerBase<UIManager>.Instance.DeselectObject();
	}

	public override void Leave()
	{
		base.Leave();
		ManagerBase<WidgetManager>.Instance.HideWidget( "DisplayFurniture Widget" );
		ManagerBase<WidgetManager>.Instance.HideWidget( "Backscreen" );
		ManagerBase<SoundManager>.Instance.PlayUI( -1, "2D-Pop-UP", 0.5f, false );
		Object.Destroy( interior );
		Object.Destroy( previewCamera );
	}

	public override InputResult OnTouchBegin( GameObject hitObject, Ray ray, Vector3 screenPos )
	{
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchMove( Ray ray, Vector3 screenPos )
	{
		// A 30-pixel drag to the right lowers targetAngle by 10 degrees.
		float deltaX = screenPos.x - lastTouchPos.x;
		PlayerCharacter playerChar = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		if ( playerChar != null )
		{
			playerChar.targetAngle -= deltaX / 3;
		}
		lastTouchPos = screenPos;
		return InputResult.Fallback;
	}

	public override InputResult OnTouchEnd( Ray ray, Vector3 screenPos )
	{
		return InputResult.Fallback;
	}

	/// <summary>
	/// Destroys the preview interior and camera without leaving the state.
	/// </summary>
	public void RemoveInterior()
	{
		Object.Destroy( interior );
		Object.Destroy( previewCamera );
	}

	private void ShowApplyDisplyItem()
	{
		Furniture furniture = BlueprintStorage.Instance.Tables.Furniture[furnitureDP.refId];
		if ( furniture == null ) return;
		if ( furniture.Type != FurnitureType.Linoleum && furniture.Type != FurnitureType.Wallpaper )
		{
			return;
		}

		// The backscreen is shown only for these two types, but Leave hides it in every case.
		ManagerBase<WidgetManager>.Instance.ShowWidget( "Backscreen" );

		House house = BlueprintStorage.Instance.Tables.House[ManagerBase<DataManager>.Instance.GetMyAvatar().HouseInteriorRef];
		if ( house == null ) return;

		// Uses the house's own interior name with "_DP" appended, or the 5x5 room name when the
		// house has no interior name.
		interior = ResourceHelper.CreateInterior( house.BundleNumber, 0, house.InteriorName != null ? house.InteriorName + "_DP" : "Room_Interior_5x5_DP" );
		if ( interior == null )
		{ // 특별한 인테리어가 없는 경우 사과방
			interior = ResourceHelper.CreateInterior( house.BundleNumber, 0, "Room_Interior_5x5_DP" );
		}
		if ( interior != null )
		{
			InteriorObject inObj = GOHelper.GetComponent<InteriorObject>( interior );
			// Moved to local height 1000 before the covering is applied.
			inObj.transform.localPosition = new Vector3( 0, 1000, 0 );
			if ( furniture.Type == FurnitureType.Linoleum )
			{
				// Applying one covering clears the other by passing null, so the preview shows
				// only this item.
				inObj.GetComponent<HouseInterior>().SetLinoleumAll( furniture.BundleNumber, furniture.Name, furniture.ID );
				inObj.GetComponent<HouseInterior>().SetWallpaper( null );
			}
			else if ( furniture.Type == FurnitureType.Wallpaper )
			{
				inObj.GetComponent<HouseInterior>().SetWallpaperAll( furniture.BundleNumber, furniture.Name, furniture.ID );
				inObj.GetComponent<HouseInterior>().SetLinoleum( null );
			}
			GOHelper.SetLayerRecursively( interior, LayerDef.gui3D );
			Transform Furniture = inObj.transform.FindChild( "CameraLookAtSocket" );
			previewCamera = ResourceHelper.SpawnPrefab( E_BUNDLE_TYPE.UtilityObject, "Furniture Preview Camera" );
			Transform Camera = previewCamera.transform.Find( "Camera" );
			// The camera child copies the socket's world position and rotation.
			Camera.position = Furniture.position;
			Camera.rotation = Furniture.rotation;
		}
	}
}
