/*
 * A tooltip of placement controls for an outdoor object, shown while the UI is in the PlaceOutdoor
 * or PlaceOutdoorSelect state. SetPlaceModeTarget chooses which action buttons appear for the
 * selected instance, and EnableOKButton swaps the place buttons and resizes the background to fit.
 * Each click handler first checks that the widget is expanded, and most of them shrink it. The
 * handler then looks up the current UI state object and forwards the action to it. The widget
 * holds no placement data of its own.
 */
using UnityEngine;

public class MoveOutdoorWidget : PopupBaseTooltip
{
    public GameObject placeButton;
    /// <summary>
    /// Exactly one of placeButton and placeOffButton is active at a time, and EnableOKButton
    /// decides which.
    /// </summary>
    public GameObject placeOffButton; // 기존에 배치 된 장식물을 움직일 경우엔 기존의 배치 취소 버튼이 배치하기 버튼으로 변경된다. 배치 금지 상태에선 두 개 버튼을 비활성 시킨다.
    public GameObject roateButton;
    public GameObject retrievalButton; // 회수버튼
    public GameObject retrievalAllButton; // 전부 회수하기
    public GameObject removeButton;
    public GameObject removeAllButton;
    public GameObject cancelButton; // 취소버튼
    public UISprite bgSprite;
    public UIGrid buttonGrid;

    // Unity instance methods

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.FindChild("Child"));
    }

    // PopupBaseTooltip overrides

    protected override void OnUpdateView()
    {

    }

    // MoveOutdoorWidget methods

    public void SetPlaceModeTarget(global::InstanceID targetInstance, bool rotate, bool isRemoveAll, bool isPlaceMode, bool isPriceCrystal = false)
    {
        // The cancel button is always shown, and rotate depends only on the caller's flag, so only
        // the retrieval and remove buttons depend on the target.
        roateButton.SetActive(rotate);
        cancelButton.SetActive(true);

        bool IsRetrieval = false;
        bool IsRemove = false;
        // An id of 0 means no concrete instance, so both retrieval and remove stay off. Other
        // types, and any not listed in the switch, also leave both off.
        if (targetInstance.id != 0)
        {
            switch (targetInstance.idType)
            {
                case IdentifierType.FieldDeco:
                    IsRetrieval = true;
                    break;
                case IdentifierType.NamePlate:
                    IsRetrieval = true;
                    break;
                case IdentifierType.SpecialtyMaker:
                    SpecialtyMakerData maker = DataManager.Instance.GetSpecialtyMaker((int)targetInstance.id);
                    // A specialty maker can be retrieved when it has no data. It can also be
                    // retrieved when HanderId is 0 and its FinishAt is still later than the
                    // network clock.
                    IsRetrieval = maker == null || (maker.HanderId == 0 && maker.FinishAt > NetworkManager.Instance.Now);
                    break;
                case IdentifierType.Farm:
                    IsRemove = true;
                    break;
                case IdentifierType.Ranch:
                case IdentifierType.Factory:
                    IsRemove = true;
                    break;

            }
        }

        retrievalButton.SetActive(IsRetrieval);
        retrievalAllButton.SetActive(isRemoveAll);
        removeButton.SetActive(IsRemove);

        // 프리미엄 버튼 더블 클릭 체크 설정
        GOHelper.GetComponent<TDoubleClickButton>(placeButton).enabled = isPriceCrystal;
        if (!GOHelper.GetComponent<TDoubleClickButton>(placeButton).enabled)
        {
            TDoubleClickButton.ForceDisable(placeButton);
        }
    }

    /// <summary>
    /// Shows the place button when enable is true and the place-off button otherwise. It then
    /// counts the grid children that are active in the hierarchy and sizes the background from that
    /// count.
    /// </summary>
    public void EnableOKButton(bool enable)
    {
        placeButton.SetActive(enable);
        placeOffButton.SetActive(!enable);
        // The grid is repositioned after the button swap so the layout matches the new set of
        // active buttons.
        buttonGrid.Reposition();

        int loopCount = 0;
        for (int i = 0;i < buttonGrid.transform.childCount; ++i)
        {
            if(buttonGrid.transform.GetChild(i).gameObject.activeInHierarchy == true)
            {
                loopCount++;
            }
        }

        // With no active buttons, the background is hidden entirely.
        bgSprite.gameObject.SetActive(loopCount != 0);
        // From 0 to 2 buttons the width is 300, and exactly 3 gives 500. Above that the width is
        // the cell width times (count + 1). For example, 4 buttons in a 120-wide grid give 600.
        if(loopCount < 3)
        {
            bgSprite.width = 300;
        }
        else if(loopCount == 3)
        {
            bgSprite.width = 500;
        }
        else
        {
            bgSprite.width = (int)buttonGrid.cellWidth * (loopCount + 1);
        }
    }

    // Event receivers

    public void OnClickPlace()
    {
        // Clicks are ignored unless the tooltip is fully expanded. Shrinking first means a second
        // tap during the animation is dropped.
        if (!IsExpanded()) { return; }

        Shrink();

        // The same action goes to whichever placement state is current. In any other state, or
        // when the cast fails, nothing happens.
        UIState state = ManagerBase<UIManager>.Instance.GetCurrentState();
        switch (state)
        {
            case UIState.PlaceOutdoor:
                {
                    UIStatePlaceOutdoor outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoor;
                    if (outdoorState != null)
                    {
                        outdoorState.OkPlace();
                    }
                }
                break;

            case UIState.PlaceOutdoorSelect:
                {
                    UIStatePlaceOutdoorSelect outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
                    if (outdoorState != null)
                    {
                        outdoorState.OkPlace();
                    }
                }
                break;
        }
    }

    public void OnClickCancel()
    {
        if (!IsExpanded()) { return; }

        Shrink();

        UIState state = ManagerBase<UIManager>.Instance.GetCurrentState();
        switch (state)
        {
            case UIState.PlaceOutdoor:
                {
                    UIStatePlaceOutdoor outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoor;
                    if (outdoorState != null)
                    {
                        outdoorState.CancelPlace();
                    }
                }
                break;

            case UIState.PlaceOutdoorSelect:
                {
                    UIStatePlaceOutdoorSelect outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
                    if (outdoorState != null)
                    {
                        outdoorState.CancelPlace();
                    }
                }
                break;
        }
    }

    void OnNavigateBack()
    {
        OnClickCancel();
    }

    public void OnClickRotate()
    {
        // Rotate does not shrink the tooltip, so the player can rotate repeatedly while it stays
        // open.
        if (!IsExpanded()) { return; }

        UIState state = ManagerBase<UIManager>.Instance.GetCurrentState();
        switch (state)
        {
            case UIState.PlaceOutdoor:
                {
                    UIStatePlaceOutdoor outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoor;
                    if (outdoorState != null)
                    {
                        outdoorState.UpdateDir();
                    }
                }
                break;

            case UIState.PlaceOutdoorSelect:
                {
                    UIStatePlaceOutdoorSelect outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
                    if (outdoorState != null)
                    {
                        outdoorState.UpdateDir();
                    }
                }
                break;
        }
    }

    public void OnClickRetrieval()
    {
        if (!IsExpanded()) { return; }

        Shrink();

        // Retrieval is forwarded only to the PlaceOutdoorSelect state. In PlaceOutdoor the cast
        // yields null and the click only shrinks the tooltip.
        UIStatePlaceOutdoorSelect outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
        if (outdoorState != null)
        {
            outdoorState.RetrievalProp();
        }
    }

    public void OnClickRetrievalAll()
    {
        if (!IsExpanded()) { return; }

        Shrink();

        UIStatePlaceOutdoorSelect outdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
        if (outdoorState != null)
        {
            outdoorState.RetrievalPropsByID();
        }
    }

    public void OnClickRemove()
    {
        if (!IsExpanded()) { return; }
        Shrink();

        // Removing a farm, ranch or factory also goes only through the PlaceOutdoorSelect state.
        UIStatePlaceOutdoorSelect OutdoorState = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePlaceOutdoorSelect;
        if (OutdoorState != null)
        {
            OutdoorState.RemoveRanchOrFactoryOrFarm();
        }
    }

    public void OnClickRemoveAll()
    {

    }
}
