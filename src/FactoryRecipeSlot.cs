/*
 * Represents one recipe slot in a scrollable factory list. It shows the product icon, a lock when
 * the avatar's level is below the recipe's LevLimit, the held count, and whether the materials
 * suffice. UpdateView wires the slot into the scroll view and its press/release events, and
 * SetSlotItem fills it with data. Pressing records the scroll position; a downward drag on an
 * unlocked slot then switches from scrolling to the DragDropFactorySlot drag and springs the list
 * back once the scroll drag finishes.
 */
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

// 하나의 제조슬롯

public class FactoryRecipeSlot : MonoBehaviour
{
    public UITexture itemTexture;
    public GameObject lockView;
    public FactoryRecipe recipe;
    public long factoryId;
    public int factoryRefID;

    private UIScrollView scrollView;
    private Vector3 startOffset;

    // 마지막 팩에 영향을 준 씨앗 slot; 결국 없다.
    public List<int> lastSeeds = new List<int>();

    /// <summary>
    /// 슬롯의 뷰를 갱신
    /// </summary>
    public void UpdateView(UIScrollView scrollView,
                           EventDelegate onPress, EventDelegate onRelease)
    {
        this.scrollView = scrollView;

        // GetComponents returns only the colliders on this GameObject. Each gets a
        // UIDragScrollView, so dragging the slot scrolls the list.
        var colliders = transform.GetComponents<BoxCollider2D>();

        // 콜리더가 달린 모든 오브젝공에 이벤트 처리기 설정
        foreach (BoxCollider2D col in colliders)
        {
            UIDragScrollView dragScroll = GOHelper.GetComponent<UIDragScrollView>(col.gameObject);
            dragScroll.scrollView = scrollView;
        }

        // 클릭/드래그 이벤트로 연결
        UIEventTrigger _event = GetComponent<UIEventTrigger>();

        // Parameter 0 of each passed delegate is pointed at this slot's gameObject, so the handler
        // receives the pressed slot.
        onPress.parameters[0] = new EventDelegate.Parameter { obj = this, field = "gameObject" };
        EventDelegate.Set(_event.onPress, onPress);

        onRelease.parameters[0] = new EventDelegate.Parameter { obj = this, field = "gameObject" };
        EventDelegate.Set(_event.onRelease, onRelease);

        // 드래그 아이템은 감춰놓는다
        transform.GetComponent<DragDropFactorySlot>().enabled = false;
    }

    /// <summary>
    /// 슬롯에 값 넣기
    /// </summary>
    public void SetSlotItem(FactoryRecipe recipe, long factoryId, int factoryRefID)
    {
        gameObject.SetActive(true);

        // Cleared before CheckMaterials runs below, so the list reflects only this recipe.
        lastSeeds.Clear();

        this.factoryId = factoryId;
        this.factoryRefID = factoryRefID;
        this.recipe = recipe;

        // 아이템이미지
        Stuff itemRef = BlueprintStorage.Instance.Tables.Stuff[recipe.ID];


        itemTexture.mainTexture = ResourceHelper.GetItemIconTextureByName (itemRef.Name);

        // 제조법 정보 받아오기
        FactoryRecipe factoryTable = BlueprintStorage.Instance.Tables.FactoryRecipe[recipe.ID];

        // 잠금 상태 부터 처리
        lockView.SetActive(factoryTable.LevLimit > ManagerBase<DataManager>.Instance.GetMyAvatar().Level);

        // The slot is locked when LevLimit exceeds the avatar's level, for example LevLimit 10 at
        // level 7. The lock label then shows the limit, and the storage and arrow views are
        // hidden.
        if (lockView.activeSelf)
        {
            lockView.transform.FindChild("Label").GetComponent<UILabel>().text = factoryTable.LevLimit.GetLevel();
            transform.FindChild("Arrow").gameObject.SetActive(false);
            transform.FindChild("Storage").gameObject.SetActive(false);
        }

        if (lockView.activeSelf == false)
        {
            StorageStuffData stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;

            transform.FindChild("Arrow").gameObject.SetActive(true);
            transform.FindChild("Storage").gameObject.SetActive(true);
            // Shows how many of the product itself the player already holds.
            transform.Find("Storage/Mine").GetComponent<UILabel>().text = stuffStorage.FindItemByRefID(itemRef.ID).ToString();

            // 재료 체크
            bool isSatisfy = CheckMaterials();

            transform.Find("BG/Possible").gameObject.SetActive(isSatisfy);
            transform.Find("BG/Impossible").gameObject.SetActive(!isSatisfy);
        } else
        {
            transform.Find("BG/Possible").gameObject.SetActive(false);
            transform.Find("BG/Impossible").gameObject.SetActive(true);
        }
    }

    /// <summary>재료가 존재하는지 체크</summary>
    public bool CheckMaterials()
    {
        bool isSatisfy = true;

        // &= does not short-circuit, so all three materials are checked and each can add to
        // lastSeeds.
        isSatisfy &= CheckMaterial(recipe.Material1);
        isSatisfy &= CheckMaterial(recipe.Material2);
        isSatisfy &= CheckMaterial(recipe.Material3);

        return isSatisfy;
    }

    /// <summary>단일 재료만 체크</summary>
    private bool CheckMaterial(MaterialItem material)
    {
        // An empty material slot imposes no requirement.
        if (material == null)
            return true;

        //보유물건 체크
        StorageStuffData stuffStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
        StorageStuffData seedStorage = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;
        int itemQty = stuffStorage.FindItemByRefID(material.ItemRef);

        // A zero stuff count falls back to the seed storage, so an item is counted from one
        // storage only.
        if (itemQty == 0)
            itemQty = seedStorage.FindItemByRefID(material.ItemRef);

        // An item is recorded when the held amount equals the requirement exactly, the item is a
        // crop, and FarmManager reports no such crop present. For example, needing 2 and holding 2
        // of such an item records it and still returns true.
        if ((itemQty == material.Count) &&
            BlueprintStorage.Instance.Tables.Crop.Records.ContainsKey(material.ItemRef) &&
            ManagerBase<FarmManager>.Instance.IsExistCrop(material.ItemRef) == false)
        {
            lastSeeds.Add(material.ItemRef);
        }

        return itemQty >= material.Count;
    }

    // 드래그 뷰로 슬롯뷰를 갱신한다.
    public void SwitchToDragView()
    {
        transform.FindChild("BG").gameObject.SetActive(false);
        transform.FindChild("Storage").gameObject.SetActive(false);
        transform.FindChild("Arrow").gameObject.SetActive(false);
    }

    /// <summary>슬룻을 눌렀을 때</summary>
    public void PressSlot()
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
            return;

        transform.GetComponent<DragDropFactorySlot>().enabled = false;
        // Saved so that OnDrag can spring the scroll panel back here after a drag turns into an
        // item drag; x is the negated clip centre.
        startOffset = new Vector3(-scrollView.panel.finalClipRegion.x, scrollView.transform.localPosition.y, 0);
    }

    /// <summary>슬룻을 눌렀다가 땠을 때</summary>
    public void ReleaseSlot()
    {
        if (ManagerBase<UIManager>.Instance.IsCinematicMode())
            return;

        transform.GetComponent<DragDropFactorySlot>().enabled = false;
    }

    /// <summary>슬룻을 드래그할 때</summary>
    public void OnDrag()
    {
        // Only unlocked slots not already in item-drag mode react, and nothing starts while the
        // parent widget reports a recipe drag in progress.
        if (!lockView.activeSelf && !GetComponent<DragDropFactorySlot>().enabled)
        {
            if (GetComponentInParent<FactoryWidget>().isRecipeDragging == true)
                return;

            // A total drag of more than 50 downward in y switches from scrolling to dragging the
            // item.
            if (UICamera.currentTouch.totalDelta.y < -50)
            {
                // 드래그 이벤트는 스크롤의 줄을 바꿀 수가 없어서
                // Scroll View.Drag가 끝났을 때 ...

                var sv = GetComponent<UIDragScrollView>().scrollView;

                // The handler springs the panel back to startOffset at strength 8 and then sets
                // onDragFinished to null, so it runs once.
                sv.onDragFinished += delegate()
                {
                    SpringPanel.Begin(sv.panel.cachedGameObject, startOffset, 8);
                    sv.onDragFinished = null;
                };

                // Enabling DragDropFactorySlot also blocks this branch on later OnDrag calls until
                // PressSlot or ReleaseSlot disables it again.
                GetComponent<DragDropFactorySlot>().enabled = true;
                GetComponent<DragDropFactorySlot>().StartDragging();
            }
        }
    }
}
