using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Blueprint = QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// A widget to choose one of the crop items.
/// </summary>
public class CropSeedWidget : PopupBaseType0
{
	/// <summary>
	/// The information of item button.
	/// </summary>
	protected struct ButtonInfo
	{
		/// <summary>
		/// The reference to seed item.
		/// </summary>
		public Blueprint.Stuff stuffRef;
	}

	/// <summary>
	/// The instuff button root.
	/// </summary>
	private Transform buttons;

	/// <summary>
	/// The grid of seed item button.
	/// </summary>
	private UIGrid buttonGrid;

	/// <summary>
	/// The free button item list.
	/// </summary>
	private Queue<Transform> freeButtons = new Queue<Transform>();

	/// <summary>
	/// The information of seed item button.
	/// </summary>
	private List<ButtonInfo> buttonInfo = new List<ButtonInfo>();
	
	/// <summary>
	/// Enablers for each seed button, in the same order as buttonInfo.
	/// </summary>
	private List<TButtonEnabler> buttonEnablers = new List<TButtonEnabler>();

	/// <summary>
	/// The list of crop reference.
	/// </summary>
	private List<Blueprint.Stuff> seedStuffs = new List<Blueprint.Stuff>();

	/// <summary>
	/// The target transform.
	/// The position the widget is attached to.
	/// </summary>
	private Transform target;

	/// <summary>
	/// The item button prefab.
	/// </summary>
	private GameObject buttonPrefab;

	/// <summary>
	/// Static, so the scroll position is kept across every instance and reopening of this widget.
	/// </summary>
	private static float lastScrollPos = 0;

	private int tweenPosID;
	private int tweenClipID;

	/// <summary>
	/// Below this many seeds the arrows and their side colliders are hidden.
	/// </summary>
	private const int MinCountForArrow = 5;
	/// <summary>
	/// Distance in pixels moved by one arrow page; it matches the 540 used in EnableArrow and
	/// SetCropPosition.
	/// </summary>
	private const int AutoDragX = 540;

	private TButtonEnabler arrowButtonL;
	private TButtonEnabler arrowButtonR;

	/// <summary>
	/// Called when the object is being instantiated.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		buttonPrefab = Resources.Load( "Prefabs/Widgets/Storage Item Choose Button", typeof( GameObject ) ) as GameObject;
		SetupViewTransform( transform.Find( "Child" ) );

		buttons = transform.Find( "Child/Panel/Buttons" );
		buttonGrid = buttons.GetComponent<UIGrid>();
	}

	/// <summary>
	/// Called when the expanding process is being started.
	/// <para>- must be called before base method.</para>
	/// </summary>
	protected override void OnBeginExpand()
	{
		// The camera is pointed at the attached target before the base expand begins.
		GameManager.Scene.CameraController.SetLookAtTarget( attachTarget );
	}

	/// <summary>
	/// Update data source(unlocked crop).
	/// </summary>
	private void UpdateDataSource()
	{
		// find target position to move.
		target = GetComponent<TFollowObject>().target;

		seedStuffs.Clear();
		var mydata = ManagerBase<DataManager>.Instance.GetMyAvatar();
		var level = mydata.Level;
		var lockedList = new List<Blueprint.Stuff>();
		foreach ( var seed in BlueprintStorage.Instance.Tables.Crop.Records )
		{
			var stuff = BlueprintStorage.Instance.Tables.Stuff[seed.Value.ID];
			// Seeds at or below the avatar level go to the list; the rest are held back as locked.
			if ( stuff.LevLimit <= level )
				seedStuffs.Add( stuff );
			else
				lockedList.Add( stuff );
		}

		// Add only first required locked crop.
		if ( lockedList.Count > 0 )
		{
			// 레벨 부족해서 보여줘야 하는 작물은 목록의 맨 뒤에 추가되게 sort한다.
			lockedList.Sort( ( obj1, obj2 ) => { return obj1.LevLimit - obj2.LevLimit; } );

			// 레벨 부족한 작물들 중 레벨제한이 같은 작물이 여러개(금가루, 은가루 등)인 경우 여러개 보여줘야 하므로, 첫번째 레벨부족 작물이랑 레벨제한은 같지만 이름이 다른 작물이 나올때 까지 count해서 추가해준다.
			short lackMinimumLevel = lockedList[ 0 ].LevLimit;
			// Every locked seed sharing the lowest level limit is added, so the player sees all
			// crops unlocked at the next level, after the unlocked ones.
			for ( int i = 0; i < lockedList.Count; ++i )
			{
				if ( lackMinimumLevel == lockedList[ i ].LevLimit )
					seedStuffs.Add( lockedList[ i ] );
				else
					break;
			}
		}

		buttonInfo.Clear();
		// Filled in reverse and then sorted by level limit. The sort is not stable, so order among
		// seeds with equal limits is not guaranteed.
		for ( var i = seedStuffs.Count - 1; i >= 0; i-- )
		{
			buttonInfo.Add( new ButtonInfo()
			{
				stuffRef = seedStuffs[ i ]
			} );
		}

		buttonInfo.Sort( ( obj1, obj2 ) => { return obj1.stuffRef.LevLimit - obj2.stuffRef.LevLimit; } );
	}

	/// <summary>
	/// Called when the update to the widget view is being done.
	/// </summary>
	protected override void OnUpdateView()
	{
		UpdateDataSource();
		// Old buttons are destroyed, not queued, so freeButtons stays empty and GetButton always
		// instantiates.
		ReleaseButtons();

		var mydata = ManagerBase<DataManager>.Instance.GetMyAvatar();

		buttonEnablers.Clear();
		for ( var i = 0; i < buttonInfo.Count; i++ )
		{
			var info = buttonInfo[ i ];

			var button = GetButton();
			// The index is used as the name so GetButton(refId) can find the button with
			// buttons.Find.
			button.name = i.ToString();
			button.action = new FarmActionSeedCropDrag( new InputTarget() { target = target.gameObject, identity = target.GetComponent<Identity>() }, info.stuffRef.ID );
			button.target = target.gameObject;
			button.SetupStuffItem( info.stuffRef );
			buttonEnablers.Add( button.GetComponent<TButtonEnabler>() );
			// A seed is greyed out when its price exceeds the current coins; locked seeds still
			// show, just possibly disabled.
			button.GetComponent<TButtonEnabler>().enableButton = info.stuffRef.Price <= mydata.Money.Coin;

			var t = button.GetComponent<UIEventTrigger>();
			var ev = new EventDelegate( this, "OnChooseCrop" );
			ev.parameters[ 0 ] = new EventDelegate.Parameter() { obj = button, field = "gameObject" };
			EventDelegate.Set( t.onClick, ev );
			TDoubleClickButton.CheckUpdate( t.gameObject );

			button.GetComponent<UIDragScrollView>().scrollView = transform.Find( "Child/Panel" ).GetComponent<UIScrollView>();
		}

		buttonGrid.repositionNow = true;

		arrowButtonL = viewTransform.FindChild( "ArrowL" ).GetComponent<TButtonEnabler>();
		arrowButtonR = viewTransform.FindChild( "ArrowR" ).GetComponent<TButtonEnabler>();
		viewTransform.FindChild( "ArrowL" ).gameObject.SetActive( buttonInfo.Count >= MinCountForArrow );
		viewTransform.FindChild( "BGColliderL" ).gameObject.SetActive( buttonInfo.Count >= MinCountForArrow );
		viewTransform.FindChild( "ArrowR" ).gameObject.SetActive( buttonInfo.Count >= MinCountForArrow );
		viewTransform.FindChild( "BGColliderR" ).gameObject.SetActive( buttonInfo.Count >= MinCountForArrow );

		var panel = buttonGrid.transform.parent;
		// Position and clipOffset move together and opposite in sign, restoring the saved scroll
		// without a visible jump.
		panel.localPosition = new Vector3( lastScrollPos, panel.localPosition.y, panel.localPosition.z );
		panel.GetComponent<UIPanel>().clipOffset = new Vector2( -lastScrollPos, 0f );
	}

	/// <summary>
	/// Called when the shrinking process is being started.
	/// <para>- must be called before base method.</para>
	/// </summary>
	protected override void OnBeginShrink()
	{
		if ( ManagerBase<UIManager>.Instance.IsTutorialMode() )
			ManagerBase<WidgetManager>.Instance.HideWidget( "Touch Arrow Surface Widget" );

		var panel = buttonGrid.transform.parent;
		// Positive x (overscroll past the left edge) is saved as 0, so it reopens at the start.
		lastScrollPos = panel.localPosition.x > 0f ? 0f : panel.localPosition.x;

		// Running tweens are cancelled so they do not keep moving the panel after it closes.
		if ( tweenPosID != 0 )
			LeanTween.cancel( tweenPosID );

		if ( tweenClipID != 0 )
			LeanTween.cancel( tweenClipID );
	}

	/// <summary>
	/// Gets a crop item button from a free button list.
	/// </summary>
	private StorageItemChooseButton GetButton()
	{
		StorageItemChooseButton button = null;

		if ( freeButtons.Count > 0 )
		{
			var t = freeButtons.Dequeue();
			button = t.GetComponent<StorageItemChooseButton>();
			t.transform.parent = buttons;
		}
		else
		{
			var obj = Instantiate( buttonPrefab );
			obj.transform.parent = buttons;
			button = obj.GetComponent<StorageItemChooseButton>();
		}

		button.transform.localScale = new Vector3( 1f, 1f, 1f );
		button.transform.localPosition = Vector3.zero;
		button.gameObject.SetActive( true );
		return button;
	}

	/// <summary>
	/// Release all crop item buttons.
	/// </summary>
	private void ReleaseButtons()
	{
		NGUITools.DestroyChildren( buttons );
	}

	/// <summary>
	/// Handles the item button is pressed.
	/// </summary>
	/// <param name="button">The pressed button gameobject.</param>
	public void OnChooseCrop( GameObject button )
	{
	}

	/// <summary>
	/// Called when the close button is clicked.
	/// </summary>
	public void OnClickClose()
	{
		if ( !IsExpanded() )
			return;

		Shrink();
	}

	// Called when back button is pressed.
	void OnNavigateBack()
	{
		ManagerBase<UIManager>.Instance.DeselectObject();
	}



	/// <summary>
	/// UI에서 좌측 화살표 버튼 누르면 실행됨.
	/// </summary>
	public void OnClickLeftArrow()
	{
		// While a page tween runs, arrow clicks are ignored, so pages never stack.
		if ( tweenPosID != 0 || tweenClipID != 0 )
			return;

		SetCropPosition( false );
	}

	/// <summary>
	/// UI에서 우측 화살표 버튼 누르면 실행됨.
	/// </summary>
	public void OnClickRightArrow()
	{
		if ( tweenPosID != 0 || tweenClipID != 0 )
			return;

		SetCropPosition( true );
	}
	
	protected override void UpdateWidgetState()
	{
		base.UpdateWidgetState();
		EnableArrow();
	}

	/// <summary>
	/// <para>화살표 버튼 enable 설정</para>
	/// </summary>
	private void EnableArrow()
	{
		if ( buttonGrid == null )
			return;

		if ( arrowButtonL == null || arrowButtonR == null )
			return;

		if ( arrowButtonL.gameObject.activeInHierarchy == false || arrowButtonR.gameObject.activeInHierarchy == false )
			return;

		var panel = buttonGrid.transform.parent.GetComponent<UIPanel>();

		// The 10 px margin keeps the left arrow off when the view is within rounding of the start.
		arrowButtonL.enableButton = panel.clipOffset.x >= 10f ? true : false;

		// x of the last cell's left edge; with 6 seeds and a 135 px cell, this gives 675.
		float maxPage = ( buttonInfo.Count - 1 ) * buttonGrid.cellWidth;

		// The right arrow turns off once the offset passes the last full page: 675 - 540 + 135 -
		// 10 = 260.
		arrowButtonR.enableButton = maxPage - 540f + buttonGrid.cellWidth - 10f < panel.clipOffset.x ? false : true;
	}

	/// <summary>
	/// <para>Crop 위치 세팅</para>
	/// </summary>
	private void SetCropPosition( bool isRight )
	{
		UIPanel panel = buttonGrid.transform.parent.GetComponent<UIPanel>();
		// The spring is disabled so the scroll view does not fight the tween.
		panel.transform.GetComponent<UIScrollView>().DisableSpring();

		int maxPage = (int)( ( buttonInfo.Count - 1 ) * buttonGrid.cellWidth );

		float currentX = panel.clipOffset.x;
		int resultX = 0;
		if ( isRight )
			resultX = Mathf.Min( (int)( maxPage - AutoDragX + buttonGrid.cellWidth ), (int)( currentX + 540f ) );
		else
			resultX = Mathf.Max( 0, (int)( currentX ) - AutoDragX );

		// The panel moves opposite to the clip offset, so the content stays still on screen while
		// the window pages.
		tweenPosID = LeanTween.moveLocalX( panel.gameObject, -resultX, .4f ).setEase( LeanTweenType.easeInOutQuad ).setOnComplete( () =>
		{
			tweenPosID = 0;
		} ).id;

		tweenClipID = LeanTween.value( panel.gameObject, ( v ) =>
		{
			panel.clipOffset = new Vector2( v, 0 );
		}, panel.clipOffset.x, resultX, .4f ).setEase( LeanTweenType.easeInOutQuad ).setOnComplete( () =>
		{
			tweenClipID = 0;
		} ).id;

	}

	/// <summary>
	/// Gets a buttons item button from a crop item button list.
	/// </summary>
	public Transform GetButton( int refId )
	{
		for ( int i = 0; i < buttonInfo.Count; i++ )
		{
			if ( buttonInfo[ i ].stuffRef.ID == refId )
			{
				// Relies on buttons being named by their index in OnUpdateView.
				var button = buttons.Find( i.ToString() );

				return button;
			}
		}

		return null;
	}
}
