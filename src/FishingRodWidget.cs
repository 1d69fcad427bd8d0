/*
 * Shows a paged popup of fishing-float items, six per page, each button carrying a drag action
 * that throws that float. Each refresh rebuilds everything: UpdateDataSource collects the floats
 * the avatar's level allows plus the next locked level tier, and OnUpdateView destroys the old
 * buttons, then builds one button per entry on the current page through GetButton. Every throw
 * action aims at the target of the TFollowObject on this object. The paging and close handlers do
 * nothing unless the popup is expanded; paging changes currentPage and refreshes again.
 */
using QuavaRix.Blueprint;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishingRodWidget : PopupBaseType0
{
    
    protected struct ButtonInfo
    {
        public Stuff stuffRef;
    }

    /// <summary>
    /// Pool that GetButton takes from before cloning the prefab; a reused button is parented back
    /// under the Buttons container.
    /// </summary>
    private Queue<Transform> freeButtons = new Queue<Transform>();
    /// <summary>
    /// Display order of the float entries, the reverse of fishingFloatStuffs; OnUpdateView slices
    /// it into pages of six.
    /// </summary>
    private List<FishingRodWidget.ButtonInfo> buttonInfo = new List<FishingRodWidget.ButtonInfo>();
    private List<TButtonEnabler> buttonEnablers = new List<TButtonEnabler>();

    private Transform buttons;
    private UIGrid buttonGrid;
    private GameObject buttonPrefab;

    private Transform target;
    private List<Stuff> fishingFloatStuffs = new List<Stuff>();

    private int currentPage;
    private int totalPage;

    private const int MaxSlotPerPage = 6;
    
    public FishHabitat habitat;


    protected override void Awake()
    {
        base.Awake();

        // Loaded from Resources once; GetButton clones it whenever the pool is empty.
        buttonPrefab = Resources.Load("Prefabs/Widgets/Storage Item Choose Button", typeof(GameObject)) as GameObject;
        SetupViewTransform(transform.Find("Child"));

        buttons = transform.Find("Child/Buttons");
        buttonGrid = buttons.GetComponent<UIGrid>();
    }

    protected override void OnDestroy()
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Touch Arrow Surface Widget");
    }

    private void UpdateDataSource()
    {
        // Requires a TFollowObject on this same object; its target is read again on every refresh.
        target = (transform.GetComponent("TFollowObject") as TFollowObject).target;
        fishingFloatStuffs.Clear();
        MyAvatarData me = ManagerBase<DataManager>.Instance.GetMyAvatar();
        int myAvatarLvl = me.Level;
        // Floats above the avatar's level; only the lowest tier among them is shown, as a preview.
        // Example: at level 5 with limits 1, 3, 8, 8 and 12, the floats at 1, 3, 8 and 8 are
        // listed and 12 is dropped.
        List<Stuff> higherLevelFloatingStuff = new List<Stuff>();
        foreach (var item in BlueprintStorage.Instance.Tables.FishingFloat.Records)
        {
            Stuff st = BlueprintStorage.Instance.Tables.Stuff[item.Value.ID];

            if (st.LevLimit <= myAvatarLvl)//調整限制
                fishingFloatStuffs.Add(st);
            else
                higherLevelFloatingStuff.Add(st);
        }

        if (higherLevelFloatingStuff.Count > 0)
        {
            higherLevelFloatingStuff.Sort((Stuff obj1, Stuff obj2) => obj1.LevLimit - obj2.LevLimit);
            short levelNeed = higherLevelFloatingStuff[0].LevLimit;
            for (int i = 0; i < higherLevelFloatingStuff.Count; i++)
            {
                if (levelNeed == higherLevelFloatingStuff[i].LevLimit)
                    fishingFloatStuffs.Add(higherLevelFloatingStuff[i]);
            }
        }

        buttonInfo.Clear();
        // Reversed so the preview tier, added last, is displayed first; the example list becomes
        // 8, 8, 3, 1.
        for (int i = fishingFloatStuffs.Count - 1; i >= 0; i--) 
        {
            FishingRodWidget.ButtonInfo val = new FishingRodWidget.ButtonInfo
            {
                stuffRef = fishingFloatStuffs[i]
            };
            buttonInfo.Add(val);
        }

        //計算頁數
        totalPage = (fishingFloatStuffs.Count <= MaxSlotPerPage) ? 1 : (((fishingFloatStuffs.Count + MaxSlotPerPage - 1) / MaxSlotPerPage));

    }

    protected override void OnUpdateView()
    {
        this.UpdateDataSource();
        this.ReleaseButtons();
        MyAvatarData myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        this.buttonEnablers.Clear();
        int startAt = currentPage * MaxSlotPerPage;
        // totalPage is a ceiling division that is at least 1, so 8 entries give 2 pages. A single
        // page is capped at six; otherwise the slice ends at the next page boundary, clamped to
        // the count, so page 1 shows entries 6 and 7.
        int endBefore = Mathf.Min(this.buttonInfo.Count, this.totalPage == 1 ? MaxSlotPerPage : ((currentPage + 1) * MaxSlotPerPage));
        for (int i = startAt; i < endBefore; i++)
        {
            FishingRodWidget.ButtonInfo buttonInfo = this.buttonInfo[i];
            int stuffRefID = buttonInfo.stuffRef.ID;
            StorageItemChooseButton button = this.GetButton();
            int qty = myAvatarData.StuffStorage.FindItemByRefID(buttonInfo.stuffRef.ID, null);
            button.name = stuffRefID.ToString();
            button.action = new WaterActionFishingFloatThrowDrag(new InputTarget
            {
                target = this.target.gameObject,
                identity = this.target.GetComponent<Identity>()
            }, buttonInfo.stuffRef.ID);
            button.SetupQty1(buttonInfo.stuffRef, qty);
            this.buttonEnablers.Add(button.GetComponent<TButtonEnabler>());
            // Only floats the player holds can be pressed.
            button.GetComponent<TButtonEnabler>().enableButton = (qty > 0);

            UIEventTrigger trigger_Click = button.GetComponent<UIEventTrigger>();
            // Set replaces any earlier click handler on a reused button; the button's gameObject
            // is passed as the OnChooseSpot argument.
            EventDelegate ed_TChooseButton_Click = new EventDelegate(this, "OnChooseSpot");
            ed_TChooseButton_Click.parameters[0] = new EventDelegate.Parameter() { obj = button, field = "gameObject" };
            EventDelegate.Set(trigger_Click.onClick, ed_TChooseButton_Click);

            TDoubleClickButton.CheckUpdate(trigger_Click.gameObject);
        }

        //是分頁的按鈕
        transform.Find("Child/Next").gameObject.SetActive(currentPage < totalPage - 1);
        // Next shows on every page but the last, Prev on every page but the first.
        transform.Find("Child/Prev").gameObject.SetActive(currentPage != 0);
        
        this.buttonGrid.Reposition();
        // Width follows the total entry count, not the page size, with a floor of three: 2 entries
        // give 3*6*25 = 450, and 8 entries give 1200.
        transform.Find("Child/Background").GetComponent<UISprite>().width = Mathf.Max(3, this.buttonInfo.Count) * MaxSlotPerPage * 25;
        
    }

    /// <summary>
    /// Resets scale, local position and active state, so pooled and new buttons start alike before
    /// the grid repositions them.
    /// </summary>
    private StorageItemChooseButton GetButton()
    {
        StorageItemChooseButton result = null;
        if (this.freeButtons.Count > 0)
        {

            Transform transform = this.freeButtons.Dequeue();
            result = transform.GetComponent<StorageItemChooseButton>();
            transform.transform.parent = this.buttons;
        }
        else
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.buttonPrefab);
            gameObject.transform.parent = this.buttons;
            result = gameObject.GetComponent<StorageItemChooseButton>();
        }
        result.transform.localScale = new Vector3(1f, 1f, 1f);
        result.transform.localPosition = Vector3.zero;
        result.gameObject.SetActive(true);
        return result;
    }

    private void ReleaseButtons()
    {
        // Destroys every child of the Buttons container, so each refresh begins from an empty
        // grid.
        NGUITools.DestroyChildren(this.buttons);
    }

    public void OnChooseSpot(GameObject button)
    {
    }

    public void OnNextPage()
    {
        if (!this.IsExpanded())
            return;

        // Keeps currentPage within 0 to totalPage-1.
        if (currentPage < totalPage - 1)
        {
            currentPage++;
            OnUpdateView();
        }
    }

    public void OnPrevPage()
    {
        if (!this.IsExpanded())
            return;

        if (currentPage != 0)
        {
            currentPage--;
            OnUpdateView();
        }
    }

    public void OnClickClose()
    {
        if (!this.IsExpanded())
            return;

        this.Shrink();
    }

    private void OnNavigateBack()
    {
        ManagerBase<UIManager>.Instance.DeselectObject();
    }
}
