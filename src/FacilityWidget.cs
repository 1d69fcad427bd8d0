/*
 * Shows a facility's build popup: its name, up to three required materials with held/needed
 * counts, a crystal purchase button for each short material, and a build button that is enabled
 * only when every material is covered. OnUpdateView activates the child slots "0", "1" and "2" for
 * each non-null Material1–3, and the count helper relies on that active state. A crystal purchase
 * sends a buy request and refreshes the slot afterwards. The build button locks the facility data,
 * sends a completion request and returns the UI to its basic state. stuffStorage is cached in
 * Start and is read by the count display and the availability check.
 */
using System;
using System.Collections.Generic;
using QuavaRix;
using UnityEngine;
using Color = UnityEngine.Color;

public class FacilityWidget : PopupBaseType1
{
    public Transform target;                    // 대상 오브젝트
    public FacilityData facilityData;           // 데이터의  참조

    private StorageStuffData stuffStorage;      // 창고의 겍채의 참조
    private Transform needsView;                // 소요재료 뷰

    static Core.Action dcb;

    protected override void Start()
    {
        // The storage is fetched once here, so later counts read this cached object.
        stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        SetupViewTransform(transform.Find("Child"));
    }

    // 시설이 선택됐을 때
    protected override void OnUpdateView()
    {
        // 이름
        viewTransform.Find("Title/Label").GetComponent<UILabel>().text = facilityData.FacilityRef.L10N().ExtName;
        // 필요재료
        viewTransform.Find("Needs").gameObject.SetActive(true);
        // 만들기 버튼
        viewTransform.Find("Button").gameObject.SetActive(true);

        needsView = viewTransform.Find("Needs");

        Transform mat1 = needsView.Find("0");
        Transform mat2 = needsView.Find("1");
        Transform mat3 = needsView.Find("2");

        mat1.gameObject.SetActive(facilityData.FacilityRef.Material1 != null);
        
        if (mat1.gameObject.activeSelf)
        {
            // 재료의 아이콘
            mat1.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(facilityData.FacilityRef.Material1.ItemRef);
        }

        mat2.gameObject.SetActive(facilityData.FacilityRef.Material2 != null);

        if (mat2.gameObject.activeSelf)
        {
            // 재료의 아이콘
            mat2.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(facilityData.FacilityRef.Material2.ItemRef);
        }

        mat3.gameObject.SetActive(facilityData.FacilityRef.Material3 != null);

        if (mat3.gameObject.activeSelf)
        {
            // 재료의 아이콘
            mat3.Find("Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetStuffIconTextureById(facilityData.FacilityRef.Material3.ItemRef);
        }

        // 필요 재료의 갯수를 표시
        UpdateAllItemCount();
        // 제작 가능 여부 표시
        UpdateAvailability();
    }

    // 아이템 갯수를 업댓한다.
    private void UpdateItemCount(int slot, MaterialItem mat)
    {
        // Only slots that OnUpdateView made active are touched, which keeps a null material from
        // being read; for example, a facility with only Material1 updates slot 0 alone.
        Transform target = needsView.Find(slot.ToString());

        if (target.gameObject.activeSelf)
        {
            int miny = stuffStorage.FindItemByRefID(mat.ItemRef);
            int need = mat.Count;

            UILabel miniyLab = target.FindChild("Qtys").GetComponent<UILabel>();

            miniyLab.text = miny.ToString() + "/" + need.ToString();
            // Example: holding 2 of 5 shows "2/5" in red, hides the check, and shows a crystal
            // button priced for the missing 3.
            miniyLab.color = (miny < need) ? Color.red : Color.white;

            if (miny < need)
            {
                target.Find("Crystal/Check").gameObject.SetActive(false);
                target.Find("Crystal/Crystal").gameObject.SetActive(true);
                target.Find("Crystal/Crystal").GetComponent<TButtonEnabler>().enableButton = true;
                target.Find("Crystal/Crystal/Qtys").GetComponent<UILabel>().text = DataHelper.CalcCrystalOnItemPrice(mat.ItemRef, need - miny).ToString();
            }
            else
            {
                target.Find("Crystal/Check").gameObject.SetActive(true);
                target.Find("Crystal/Crystal").gameObject.SetActive(false);
            }
        }
    }

    // 모든 아이템 갯수를 업데이트한다.
    private void UpdateAllItemCount()
    {
        // Each material is passed even when it is null; UpdateItemCount filters by the slot's
        // active state.
        UpdateItemCount(0, facilityData.FacilityRef.Material1);
        UpdateItemCount(1, facilityData.FacilityRef.Material2);
        UpdateItemCount(2, facilityData.FacilityRef.Material3);
    }

    // 제작 가능 여부를 표시
    private void UpdateAvailability()
    {
        // A null material counts as satisfied. Any non-null material with fewer held than required
        // disables the build button.
        bool isAvailable = true;

        if (facilityData.FacilityRef.Material1 != null && stuffStorage.FindItemByRefID(facilityData.FacilityRef.Material1.ItemRef) < facilityData.FacilityRef.Material1.Count)
            isAvailable = false;

        if (facilityData.FacilityRef.Material2 != null && stuffStorage.FindItemByRefID(facilityData.FacilityRef.Material2.ItemRef) < facilityData.FacilityRef.Material2.Count)
            isAvailable = false;

        if (facilityData.FacilityRef.Material3 != null && stuffStorage.FindItemByRefID(facilityData.FacilityRef.Material3.ItemRef) < facilityData.FacilityRef.Material3.Count)
            isAvailable = false;

        viewTransform.Find("Button").GetComponent<TButtonEnabler>().enableButton = isAvailable;
    }

    /// <summary>
    /// 슬롯을 눌렀을 때 아이템 툴팁을 표시한다.
    /// </summary>
    public void OnPressSlot(GameObject slot)
    {
        if (IsExpanded() == false)
            return;
        
        int itemRef = 0;

        switch (slot.name)
        {
            // A slot name other than "0", "1" or "2" leaves itemRef at 0.
            case "0": itemRef = facilityData.FacilityRef.Material1.ItemRef; break;
            case "1": itemRef = facilityData.FacilityRef.Material2.ItemRef; break;
            case "2": itemRef = facilityData.FacilityRef.Material3.ItemRef; break;
        }

        // Any tooltip that is already open is hidden first, so a fresh one is shown for this slot.
        if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item"))
            ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");

        (ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(itemRef, slot.transform, StorageType.Stuff, true);
    }

    /// <summary>
    /// 슬롯을 눌렀다가 땠을 때호출
    /// </summary>
    public void OnReleaseSlot(GameObject slot)
    {
    }

    /// <summary>
    /// 슬롯에서 드래그 아웃했을 때 호출
    /// </summary>
    public void OnDragOutSlot(GameObject slot)
    {
        ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
    }

    /// <summary>
    /// 크리스탈로 구입 버튼을 눌렀을 때
    /// </summary>
    public void OnClickCrystal(GameObject slot)
    {
        if (IsExpanded() == false)
            return;

        // The material is chosen by slot name, as in OnPressSlot. The purchase asks for exactly
        // the shortfall (need 5 and hold 2 buys 3). The price is parsed back from the label that
        // UpdateItemCount wrote, so that label must hold a plain integer. The button is disabled
        // before sending, so it cannot be pressed again while the request is out.
        MaterialItem material = null;

        if (slot.name == "0")
            material = facilityData.FacilityRef.Material1;
        else if (slot.name == "1")
            material = facilityData.FacilityRef.Material2;
        else if (slot.name == "2")
            material = facilityData.FacilityRef.Material3;

        // 보유도구
        StorageStuffData stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        // 보유갯수
        short miny = (short)stuffStorage.FindItemByRefID(material.ItemRef);
        // 구매할 재료 
        MaterialItem buyMaterial = new MaterialItem ()
        {
            ItemRef = material.ItemRef,
            Count = (short)(material.Count - miny)
        };
        // 구매 비용
        int price = int.Parse (slot.transform.FindChild ("Crystal/Crystal/Qtys").GetComponent<UILabel> ().text);
        // 구매버튼을 비활성화
        slot.transform.FindChild ("Crystal/Crystal").GetComponent<TButtonEnabler> ().enableButton = false;
        // 리스트페은 만들어서...
        List<MaterialItem> temp = new List<MaterialItem> ();

        // 서버로 전송
        temp.Add (buyMaterial);
        // The first action, tied to this widget's GameObject, redraws the bought slot and the
        // build button's state; the second action opens the diamond shop widget.
        NetworkHelper.SendBarnMaterialItemBuy(temp, price,
            GOAction.New(gameObject).OnLive(() => {
            UpdateItemCount(int.Parse(slot.name), material);
            UpdateAvailability();
        }), GOAction.New().OnAlways(() => {
            ManagerBase<UIManager>.Instance.ShowDiamondShopWidget();            
        }));
    }

    /// <summary>
    /// 만들기 버튼을 눌렀을 때
    /// </summary>
    public void OnClickExpand()
    {
        // Ignored unless the popup is fully expanded, like the other button handlers here.
        if (IsExpanded() == false)
            return;

        // 잠겼으면 패스
        if (facilityData.IsLocked())
            return;

        // 잠그고 상태를 변환
        facilityData.Lock(true);
        // Locking before the request stops a second press from sending another completion while
        // one is pending; the callback passed to SendFacilityComplete unlocks it.
        facilityData.BuildState = FacilityBuildState.COMPLETECLICKED;

        NetworkHelper.SendFacilityComplete((int)facilityData.FacilityID, 
            facilityData.FacilityRef.ID, () => facilityData.Lock(false));

        // The UI returns to its basic state at once, without waiting for the reply.
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// 닫기 버튼을 눌렀을 때
    /// </summary>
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
}
