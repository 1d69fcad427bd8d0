using System;
using System.Collections.Generic;
using Core;
using Talkative;

/// <summary>
/// A class used to display confirm popup when planting a crop.
///  Main prefab for Crop Confirm Popup.
/// </summary>
public class CropSeedConfirmWidget : PopupBaseType1
{
	/// <summary>
	/// Stuff ids whose icons fill the grid slots in order; slots past the end of the list, or all
	/// slots when it is null, are hidden.
	/// </summary>
	public List<int> items;
	/// <summary>
	/// What to do when confirmed.
	/// <remarks>This variable is being set by the handler.</remarks>
	/// </summary>
	public GOAction okHandler;
	
	/// <summary>
	/// What to do when canceling
	/// <remarks>This variable is being set by the handler.</remarks>
	/// </summary>
	public GOAction cancelHandler;

	/// <summary>
	/// Called when the object is being instantiated.
	/// </summary>
	protected override void Start ()
	{
		base.Start();
		// The view root is the "Child" transform, so every later path lookup is relative to it.
		SetupViewTransform( transform.FindChild( "Child" ) );
	}

	/// <summary>
	/// Called every time the widget view is being updated.
	/// </summary>
	protected override void OnUpdateView()
	{
		// Set up items.
		var grid = viewTransform.FindChild( "Item/Grid" );
		for ( var i = 0; i < grid.childCount; i++ )
		{
			var child = grid.GetChild( i );

			// The grid has a fixed number of child slots, so any ids beyond that count are never
			// shown.
			if ( items == null || items.Count <= i )
			{
				child.gameObject.SetActive( false );
				continue;
			}

			child.gameObject.SetActive( true );
			child.FindChild( "Icon" ).GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById( items[i] );
		}

		// Reposition after toggling slots so the active icons close up with no gaps left by hidden
		// ones.
		grid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Handles the cancel button is pressed.
	/// </summary>
	public void OnCancelClick()
	{
		// Clicks are ignored while the popup is still animating open or closed, so a handler
		// cannot run twice.
		if ( !IsExpanded() )
			return;

		// Hide first, then run the handler, so a handler that opens another popup is not closed
		// with this one.
		ManagerBase<WidgetManager>.Instance.HideWidget( "Crop Seed Confirm Widget" );
		if ( cancelHandler != null )
			cancelHandler.Do();
	}

	/// <summary>
	/// Handles the OK button is pressed.
	/// </summary>
	public void OnOkClick()
	{
		if ( !IsExpanded() )
			return;

		ManagerBase<WidgetManager>.Instance.HideWidget( "Crop Seed Confirm Widget" );
		if ( okHandler != null )
			okHandler.Do();
	}

	// Called when back button is pressed.
	void OnNavigateBack()
	{
		OnCancelClick();
	}
}
