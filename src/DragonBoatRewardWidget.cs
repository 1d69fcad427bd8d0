/*
 * Popup that lists every boat-order reward from the blueprint table in a reusable grid. Show also
 * raises a backscreen whose callback closes the popup, and Hide removes that backscreen again.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragonBoatRewardWidget : PopupBaseType1
{
	public UIReuseGrid uiGrid;

	public GameObject rewardObject;

	UIReuseScrollView scrollView;

	protected override void Start()
	{
		base.Start();

		SetupViewTransform(transform.FindChild("Child"));
	}

	protected override void OnUpdateView()
	{
		UpdateView ();
	}

	public override void Show ()
	{
		base.Show ();

		ManagerBase<WidgetManager>.Instance.ShowBackscreen( GetComponent< UIPanel >(), GOAction.New( this.gameObject ).OnLive (() =>
		{
			Hide ();
		}));
	}

	public override void Hide ()
	{
		base.Hide ();

		ManagerBase<WidgetManager>.Instance.HideBackscreen();
	}

	void UpdateView ()
	{
		uiGrid.ResetPosition ();
		uiGrid.ClearItem ();

		int index = 0;

		// Index counts in the table's enumeration order, so cell 0 is the first record enumerated,
		// not the record with key 0.
		foreach ( KeyValuePair< int, QuavaRix.Blueprint.BoatOrderReward > item in BlueprintStorage.Instance.Tables.BoatOrderReward.Records )
		{
			uiGrid.AddItem( new DragonBoatCellData( index, item.Value.RewardItemId ) );

			++index;
		}

		// Spring is turned off before the refill. Afterwards the scroll parent and the panel clip
		// offset go back to zero, so the list starts at its top.
		uiGrid.transform.parent.GetComponent< UIReuseScrollView > ().DisableSpring ();

		uiGrid.UpdateAll ();

		uiGrid.transform.parent.localPosition = Vector3.zero;
		uiGrid.transform.parent.GetComponent< UIPanel > ().clipOffset = Vector2.zero;
	}

	public void OnClickClose ()
	{
		if( !IsExpanded() )
			return;

		Hide ();
	}

	void OnNavigateBack()
	{
		OnClickClose ();
	}
}
