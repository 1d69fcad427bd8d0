/*
 * Shows road-shop advert items as a book of flip pages. On open it either uses cached advert data
 * or sends a network request, and StartAdPaperWidget turns the item list into AdProductInfo
 * entries. PrepagePages works out how many paper sheets are needed, rebuilds the AdPageSlot
 * children under Child/Pages and starts the UpdateView coroutine, which deals products into slots
 * and then turns the first page. The started flag lets StartAdPaperWidget run once per build;
 * ReloadView clears it and rebuilds in place, reopening the page that was showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdProductInfo
{
    public QuavaRix.RoadShopAdvertPaperItem adProduct;
}

public class AdPaperWidget : PopupBaseType1
{	
    public GameObject pageSlotPrefab;
    public TPageOrganizer pageOrganizer;
    public List<AdPageSlot> pages = new List<AdPageSlot>();

    /// <summary>
    /// UpdateView fills slot indices 0 to 7 on each sheet, skipping the first four on sheet 0.
    /// </summary>
    public const int slotsPerPage = 4;
    public const int slotsPerDualPage = 8;

    public bool requestLock = false;

    private List<AdProductInfo> adProdctInfoList = new List<AdProductInfo>();

    private int totalPaperCount;
    private int totalContentPageCount;
    private bool videoAdReady;
    private bool specialItemAdReady;

    private bool started;

    private float widgetBeginAt;

    const float AutoTurnDelay = 1.0f;

    protected override void Start()
    {
        base.Start();

        // Recorded so UpdateView can hold the first automatic page turn until AutoTurnDelay
        // seconds after Start.
        widgetBeginAt = RealTime.time;

        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        requestLock = false;

        viewTransform.Find("Cover").gameObject.SetActive(true);

        // When the cache is stale, a new request goes out only in the player's own town or for the
        // first request; otherwise no pages are built and the cover stays up.
        if (ManagerBase<DataManager>.Instance.GetAdRoadShop().IsCacheExpired())
        {			
            if (ManagerBase<DataManager>.Instance.IsInMyTown() || !ManagerBase<DataManager>.Instance.GetAdRoadShop().isFirstRoadShopAdvertPaperReq)
            {
                ManagerBase<DataManager>.Instance.GetAdRoadShop().isFirstRoadShopAdvertPaperReq = true;

                (viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>()).Play();

                NetworkHelper.SendRoadShopAdvertPaper();
            }
        }
        else
        {
            StartAdPaperWidget(ManagerBase<DataManager>.Instance.GetAdRoadShop().adRoadShopitemsData);
        }
    }

    public void StartAdPaperWidget(QuavaRix.RoadShopAdvertPaper adRoadShopData)
    {
        // Later calls return at once, so a second delivery of data does not rebuild the pages
        // until ReloadView clears the flag.
        if (started)
        {
            return;
        }
        started = true;

        (viewTransform.Find("WaitPanel").GetComponent<TWaitPanel>()).Stop();

        adProdctInfoList.Clear();

        if ((adRoadShopData != null) && (adRoadShopData.ItemList != null))
        {
            foreach (var ai in adRoadShopData.ItemList)
            {
                adProdctInfoList.Add(new AdProductInfo() { adProduct = ai });
            }
        }

        // These two flags shape the layout PrepagePages builds: a ready video ad takes two slots
        // on the first sheet, and a special item ad is placed on the last sheet.
        videoAdReady = GameManager.Tools.ads.IsReadyRoadShopAd();
        specialItemAdReady = ManagerBase<DataManager>.Instance.GetMyAvatar().IsExistSpecialItemAdPaper();

        PrepagePages(true);

        viewTransform.Find("Cover").gameObject.SetActive(false);

    }

    public void OnClickClose()
    {
        if (IsExpanded() == false)
            return;

        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    private void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickCover()
    {
    }

    void PrepagePages(bool autoTurn)
    {
        var maxProducts = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.RoadShopAdvertPaperItemCount);
        // Example, with a cap of at least 5: 5 products plus a ready video ad give 7 slots,
        // (7+3)/4 = 2 content pages and (2+1)/2+1 = 2 sheets. No products and no video ad give 0
        // content pages and 1 sheet, or 2 with a special item ad.
        var productPageSlots = Mathf.Min(adProdctInfoList.Count, maxProducts) + (videoAdReady ? 2 : 0);

        totalContentPageCount = (productPageSlots + slotsPerPage - 1) / slotsPerPage;
        totalPaperCount = (totalContentPageCount + 1) / 2 + 1;
        if ((totalContentPageCount == 0) && specialItemAdReady)
        {
            totalPaperCount++;
        }

        pages.Clear();

        var pageParent = transform.Find("Child/Pages");
        foreach (Transform pg in pageParent)
        {
            GameObject.Destroy(pg.gameObject);
        }
        // Destroy takes effect only at the end of the frame, so the old pages are detached at once
        // to keep them out of the new hierarchy.
        pageParent.DetachChildren();


        for (int i = 0; i < totalPaperCount; i++)
        {
            GameObject go = NGUITools.AddChild(pageParent.gameObject, pageSlotPrefab);
            go.name = i.ToString("D2");
            AdPageSlot ps = go.GetComponent<AdPageSlot>();

            ps.Init(i, totalPaperCount, totalContentPageCount, 
                (i == 0 && videoAdReady), 
                (i == totalPaperCount - 1 && specialItemAdReady)
                );

            pages.Add(ps);
        }

        pageOrganizer.ResetPageDepth();

        StartCoroutine(UpdateView(autoTurn));
    }

    IEnumerator UpdateView(bool autoTurn)
    {
        // Starting at -2 reserves two counted but empty slots for the video ad. With 5 products,
        // slots 4 and 5 of sheet 0 take -2 and -1, slots 6 and 7 get products 0 and 1, and sheet 1
        // gets products 2 to 4.
        int index = 0;
        if (videoAdReady)
        {
            index = -2;
        }

        for (int p = 0; p < pages.Count; p++)
        {
            AdPageSlot slot = pages[p];


            for (int i = 0; i < slotsPerDualPage; i++)
            {
                if ((p == 0) && (i < slotsPerPage))
                {
                    continue;
                }

                if (index >= adProdctInfoList.Count)
                {
                    break;
                }

                if (index >= 0)
                {
                    slot.adList[i] = adProdctInfoList[index];
                }
                ++index;
            }

            slot.UpdateView();
        }

        if (autoTurn)
        {
             // why? 최초 열릴 때는 애니메이션이 즉시 가능한 상태가 아닙니다. 한 프레임 넣어도 안되서 UpdateView에서는 시도 계속하고 시도 시간을 잡습니다.
            var sinceWidgetBegin = RealTime.time - widgetBeginAt;
            // Waits only for the rest of the delay: if the widget started 0.3 s ago, it waits 0.7
            // s.
            if (sinceWidgetBegin < AutoTurnDelay)
            {
                yield return new WaitForSeconds(AutoTurnDelay - sinceWidgetBegin);
            }

            pageOrganizer.TurnNextPage();
        }
                
    }

    public void ReloadView()
    {
        // 리로딩은 페이지가 하나 열린 상태라 다른 위젯에서 부를 수 있다.
        started = false;
        videoAdReady = false;

        // The open page index is read before Clear and reopened after the rebuild, which skips the
        // automatic turn; videoAdReady stays false, so the rebuilt layout has no video slots.
        int index = pageOrganizer.GetTopFrontPageIndex();
        pageOrganizer.Clear();
        PrepagePages(false);
        pageOrganizer.OpenPage(index);
    }
}
