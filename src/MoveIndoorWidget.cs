/*
 * Tooltip popup of action buttons for placing interior objects. SetPlaceModeTarget chooses which
 * buttons are visible for the target, and EnableOKButton toggles the place button, re-lays out the
 * grid and sizes the background from the number of visible buttons. Each click handler checks that
 * the popup is expanded, shrinks it in some cases, and forwards the action to the current UI state
 * object when both the current UIState and a cast match. In any other state the click only shrinks
 * the popup or does nothing.
 */
using UnityEngine;

public class MoveIndoorWidget : PopupBaseTooltip
{
	public GameObject placeButton;
	public GameObject placeOffButton;
	public GameObject roateButton;
	public GameObject moveUpButton;
	public GameObject moveDownButton;
	public GameObject fillLinoleumButton;
	public GameObject fillWallPaperButton;
	public GameObject retrievalButton;
	public GameObject retrievalAllButton;
	public GameObject cancelButton;
	public UISprite bgSprite;
	public UIGrid buttonGrid;

	
	
	protected override void Start()
	{
		base.Start ();
		SetupViewTransform(transform.FindChild("Child"));
	}

	protected override void OnUpdateView()
	{
	}

	/// <summary>
	/// The place and place-off buttons aren't set here. EnableOKButton sets them and counts the
	/// visible buttons, so it should run after this call for the background width to match.
	/// </summary>
	public void SetPlaceModeTarget(long targetId, bool rotate, bool hangalbe, bool isStackObj,bool isLinoleum, bool isWallPaper, bool isPartition, bool isPlaceMode)
	{
		roateButton.SetActive(rotate);
		moveUpButton.SetActive(hangalbe);
		moveDownButton.SetActive(hangalbe);
		fillLinoleumButton.SetActive(!isPlaceMode && isLinoleum);
		fillWallPaperButton.SetActive(!isPlaceMode && isWallPaper);
		// Retrieve-all shows only in place mode, while the fill buttons show only outside it, so
		// the two never appear together.
		retrievalAllButton.SetActive(isPlaceMode && (isLinoleum || isWallPaper || isPartition));
		cancelButton.SetActive(true);
		retrievalButton.SetActive(targetId != 0 && !isStackObj);
	}

	public void EnableOKButton(bool enable)
	{
		placeButton.SetActive(enable);
		placeOffButton.SetActive(!enable);
		// The grid is laid out again because the place buttons were just swapped.
		buttonGrid.Reposition();

		// Counts grid children that are active in the hierarchy, so buttons hidden by
		// SetPlaceModeTarget are left out.
		int activeIconCount = 0;
		for(int i = 0; i < buttonGrid.transform.childCount; i++)
		{
			if(buttonGrid.transform.GetChild(i).gameObject.activeInHierarchy)
				activeIconCount++;
		}
		bgSprite.gameObject.SetActive(activeIconCount != 0);
		// Width steps: 0 to 2 visible buttons give 300, exactly 3 give 500, and more give
		// cellWidth times the count plus one. For example, 5 buttons with cellWidth 100 give 600.
		// With no buttons visible, the background is also hidden.
		if(activeIconCount < 3)
			bgSprite.width = 300;
		else if(activeIconCount == 3)
			bgSprite.width = 500;
		else
			bgSprite.width = (int)buttonGrid.cellWidth * (activeIconCount + 1);
	}

	public void OnClickPlace()
	{
		if(IsExpanded() == false)
			return;
		// The popup shrinks before the action is forwarded, so it closes even when no state
		// matches.
		Shrink();

		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
			case UIState.PlaceIndoor:
			{
				// Both casts are tried on the same state object, and each one that succeeds
				// receives the call, so the plain and Etc placement states share these buttons.
				UIStatePlaceIndoor state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoor;
				if (state != null)
					state.OkPlace();

                UIStatePlaceIndoorEtc indoorEtcState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorEtc;
                if (indoorEtcState != null)
                    indoorEtcState.OkPlace();
                break;
			}
			case UIState.PlaceIndoorSelect:
			{
				UIStatePlaceIndoorSelect state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelect;
				if (state != null)
					state.OkPlace();

                UIStatePlaceIndoorSelectEtc indoorEtcSelectState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
                if (indoorEtcSelectState != null)
                    indoorEtcSelectState.OkPlace();
                break;
			}
		}
	}

	public void OnClickCancel()
	{
		if(IsExpanded() == false)
			return;
		Shrink();

		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
		case UIState.PlaceIndoor:
			{
				UIStatePlaceIndoor state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoor;
				// Cancel reaches both the plain and the Etc state in both placement UIStates, as
				// OnClickPlace does.
				if (state != null)
					state.CancelPlace();

                UIStatePlaceIndoorEtc indoorEtcState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorEtc;
                if (indoorEtcState != null)
                    indoorEtcState.CancelPlace();

				break;
			}
		case UIState.PlaceIndoorSelect:
			{
				UIStatePlaceIndoorSelect state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelect;
				if (state != null)
					state.CancelPlace();
                
                UIStatePlaceIndoorSelectEtc indoorEtcSelectState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
                if (indoorEtcSelectState != null)
                    indoorEtcSelectState.CancelPlace();
				break;
			}
		}
	}

	/// <summary>
	/// Back navigation acts like Cancel, including the expanded check.
	/// </summary>
	void OnNavigateBack()
	{
		OnClickCancel();
	}

	public void OnClickRotate()
	{
		if(IsExpanded() == false)
			return;

		// Rotate doesn't shrink the popup, so it can be pressed repeatedly; the same holds for
		// move up and move down.
		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
			case UIState.PlaceIndoor:
			{
				UIStatePlaceIndoor state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoor;
				if (state != null)
					state.UpdateDir();

                UIStatePlaceIndoorEtc indoorEtcState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorEtc;
                if (indoorEtcState != null)
                    indoorEtcState.UpdateDir();
                break;
			}
			case UIState.PlaceIndoorSelect:
			{
				UIStatePlaceIndoorSelect state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelect;
				if (state != null)
					state.UpdateDir();

                UIStatePlaceIndoorSelectEtc indoorEtcSelectState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
                if (indoorEtcSelectState != null)
                    indoorEtcSelectState.UpdateDir();
				break;
			}
		}
	}

	public void OnClickFillLinoleum()
	{
		if(IsExpanded() == false)
			return;
		Shrink();

		// Filling acts only in the PlaceIndoor state and only on the Etc placement state; in other
		// states the click just closes the popup.
		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
			case UIState.PlaceIndoor:
			{
                UIStatePlaceIndoorEtc indoorEtcState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorEtc;
                if (indoorEtcState != null)
                    indoorEtcState.FillLinoleum();
                break;
			}
		}
	}

	public void OnClickFillWallPaper()
	{
		if(IsExpanded() == false)
			return;
		Shrink();
		
		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
		case UIState.PlaceIndoor:
			{
                UIStatePlaceIndoorEtc indoorEtcState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorEtc;
                if (indoorEtcState != null)
                    indoorEtcState.FillWallPaper();
                break;
			}
		}
	}


	public void OnClickMoveUp()
	{
		if(IsExpanded() == false)
			return;
		
		// Moving up or down reaches only the plain placement states, not the Etc ones.
		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
			case UIState.PlaceIndoor:
			{
				UIStatePlaceIndoor state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoor;
				if (state != null)
					state.MoveUp();
			
				break;
			}
			case UIState.PlaceIndoorSelect:
			{
				UIStatePlaceIndoorSelect state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelect;
				if (state != null)
					state.MoveUp();
				break;
			}
		}
	}
	
	public void OnClickMoveDown()
	{
		if(IsExpanded() == false)
			return;
		
		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
			case UIState.PlaceIndoor:
			{
				UIStatePlaceIndoor state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoor;
				if (state != null)
					state.MoveDown();
			
				break;
			}
			case UIState.PlaceIndoorSelect:
			{
				UIStatePlaceIndoorSelect state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelect;
				if (state != null)
					state.MoveDown();
				break;
			}
		}
	}
	
	public void OnClickRetrieval()
	{
		if(IsExpanded() == false)
			return;
		Shrink();

		// Retrieval acts only in the PlaceIndoorSelect state, on both the plain and the Etc
		// selection state.
		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
			case UIState.PlaceIndoorSelect:
			{

				UIStatePlaceIndoorSelect state = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelect;
				if (state != null)
					state.RetrievalProp();

                UIStatePlaceIndoorSelectEtc indoorEtcSelectState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
                if (indoorEtcSelectState != null)
                    indoorEtcSelectState.RetrievalProp();

				break;
			}
		}
	}

	public void OnClickRetrievalAll()
	{
		if(IsExpanded() == false)
			return;
		Shrink();
		
		// Retrieve-all reaches only the Etc selection state; in any other state the click just
		// closes the popup.
		switch(ManagerBase<UIManager>.Instance.GetCurrentState())
		{
		case UIState.PlaceIndoorSelect:
		{            
            UIStatePlaceIndoorSelectEtc indoorEtcSelectState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceIndoorSelectEtc;
            if (indoorEtcSelectState != null)
                indoorEtcSelectState.RetrievalAllProp();
			break;
		}
		}
	}
}
