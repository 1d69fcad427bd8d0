/*
 * Runs a one-to-one chat popup. The player's input is filtered and sent over the network, and
 * incoming messages are added as slot objects under a UITable. Slots are named by zero-padded
 * index (000, 001, ...) so a slot and the one before it can be found by name. Once 100 slots
 * exist, no more are created: the message list keeps the latest 100 and every slot is rewritten
 * from it. CloseOneToOneChat greys out and disables the input, while the close button notifies the
 * server and returns the UI to its basic state.
 */
using UnityEngine;
using System.Collections.Generic;
using QuavaRix;

public class OneToOneChatWidget : PopupBaseType1
{
    public UITable slotTable;
    public UIInput inputBox;
    
    public GameObject chatSlot;
    const int MaxSlotCount = 100;
    List<OneToOneChatMessage> chatDatas = new List<OneToOneChatMessage>();

    /// <summary>
    /// This override has an empty body and does not call base, so the base class's Awake does not
    /// run for this widget.
    /// </summary>
    protected override void Awake()
    {

    }

    protected override void Start()
    {
        base.Start();
        SetupViewTransform(transform.Find("Child"));
    }

    protected override void OnUpdateView()
    {
        ResetLayout();
    }

    void ResetLayout()
    {
        viewTransform.Find("Inner/InputBG").GetComponent<UISprite>().spriteName = "Raft_Boxbg02_In";

        inputBox.enabled = true;
        inputBox.defaultText = StringUtil.GetUIString("Tutorial_ClickHere");
        viewTransform.Find("Inner/Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("Chat_OneToOne_Start");

        inputBox.characterLimit = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.ChatTextLengthMax);
    }

    public void OnSubmit()
    {
        // Empty input sends nothing.
        if (string.IsNullOrEmpty(UIInput.current.value))
            return;

        // The message passes through DataManager's chat filter before it is sent; OnSubmit itself
        // adds no slot.
        string inputMessage = DataHelper.ApplyFilter(UIInput.current.value, ManagerBase<DataManager>.Instance.GetChatFilter());
        NetworkHelper.SendOneToOneChatSend(inputMessage);

        // Clears the field and keeps it selected so the next message can be typed straight away.
        UIInput.current.value = string.Empty;
        UIInput.current.isSelected = true;
    }

    // 새로운 채팅 데이터 추가
    public void AddNewMessage(OneToOneChatMessage chatMsg)
    {
        // The child count is taken before adding, so it is both the new slot's index and its name.
        int count = slotTable.transform.childCount;

        chatDatas.Add(chatMsg);
        if (count >= MaxSlotCount)
        {
            // slotTable 에 데이터가 maximum count 이상 있는 경우
            // 해당 케이스면 transform 객체를 새로 만들 수 없으니 객체의 데이터만 밀어주도록 한다.
            if (chatDatas.Count > MaxSlotCount)
                chatDatas.RemoveAt(0);
            // For example, with 100 slots and 100 stored messages, a new arrival makes 101, the
            // oldest is dropped, and slots 000 to 099 then show messages 2 to 101.
            RefreshChatData();
        }
        else
        {
            Transform lastTrans = null;
            if (count != 0)
                lastTrans = slotTable.transform.FindChild((count - 1).ToString("D3"));

            GameObject obj = NGUITools.AddChild(slotTable.gameObject, chatSlot);
            obj.name = count.ToString("D3");
            // The slot is marked as mine when the sender ID matches the player's avatar ID.
            obj.GetComponent<OneToOneChatSlot>().UpdateView(slotTable.transform.parent.GetComponent<UIScrollView>(),
                chatMsg.SendMessage, chatMsg.SenderId == ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                lastTrans != null && !lastTrans.GetComponent<OneToOneChatSlot>().isMine, chatMsg.SenderId);
        }

        // Repositioning after each add or refresh restacks the rows to match their new heights.
        slotTable.Reposition();
    }

    // slotTable에 데이터가 maximum count(100) 이상 있는 경우 호출
    void RefreshChatData()
    {
        UIScrollView scrollView = slotTable.transform.parent.GetComponent<UIScrollView>();
        long myId = ManagerBase<DataManager>.Instance.GetMyAvatarID();

        // Slots are rewritten in order, so each row's continual flag reads isMine from the row
        // above, which this pass has already updated.
        for (int i = 0; i < chatDatas.Count; i++)
        {
            Transform lastTrans = null;
            if (i != 0)
                lastTrans = slotTable.transform.FindChild((i - 1).ToString("D3"));

            Transform target = slotTable.transform.FindChild(i.ToString("D3"));
            // Any index without a matching slot name is skipped.
            if (target != null)
                target.GetComponent<OneToOneChatSlot>().UpdateView(scrollView, chatDatas[i].SendMessage, myId == chatDatas[i].SenderId,
                    lastTrans != null && !lastTrans.GetComponent<OneToOneChatSlot>().isMine, chatDatas[i].SenderId);
        }
    }

    public void CloseOneToOneChat(long avatarId)
    {
        viewTransform.Find("Inner/Desc").GetComponent<UILabel>().text = StringUtil.GetUIString("Chat_OneToOne_End");
        viewTransform.Find("Inner/InputBG").GetComponent<UISprite>().spriteName = "Raft_Boxbg02_InOff";

        inputBox.enabled = false;
    }

    public void OnClickClose()
    {
        NetworkHelper.SendOneToOneChatClose();
        ManagerBase<UIManager>.Instance.ChangeToBasicState();
    }

    /// <summary>
    /// Back navigation acts like the close button, so it also sends the close message.
    /// </summary>
    void OnNavigateBack()
    {
        OnClickClose();
    }
}
