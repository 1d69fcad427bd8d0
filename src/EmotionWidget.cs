/*
 * Shows a slide-in list of emotions and plays the one tapped. EmotionSlot cells render
 * EmotionCellData items from a reusable grid and pass clicks up to the enclosing EmotionWidget.
 * The widget lists only table records marked Default, collects them once in Start and re-adds them
 * to the grid on every view update. A click is handled only while expanded and when the player can
 * act. It picks a target and position, sends the emotion to peers outside outdoor mode, and
 * switches the UI into an emotion state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using QuavaRix.Blueprint;

public class EmotionSlot : UIReuseScrollViewCell
{
    public EmotionCellData data;

    public override void UpdateData(IReuseCellData cellData)
    {
        // A cell of another type gives null here, and UpdateView would then throw.
        data = cellData as EmotionCellData;

        UpdateView();
    }

    public void UpdateView()
    {
        UI2DSprite icon = transform.Find("Icon").GetComponent<UI2DSprite>();
        // The sprite is looked up by the emotion's numeric ID as a string.
        icon.sprite2D = ResourceHelper.GetEmotionSprite(data.Emotion.ID.ToString());
        icon.depth = 3;
        icon.MakePixelPerfect();

        transform.Find("Label").GetComponent<UILabel>().text = data.Emotion.L10N().ExtName;
    }

    public void OnClick()
    {
        // Searching parents lets the cell find the widget however deep the grid nests it.
        EmotionWidget emotion = GetComponentInParent<EmotionWidget>();
        if (emotion != null)
        {
            emotion.OnClickEmotion(gameObject);
        }
    }
}

public class EmotionCellData : IReuseCellData
{
    public int Index { get; set; }
    public Emotion Emotion;

    public EmotionCellData(int index, Emotion emotion)
    {
        Index = index;
        Emotion = emotion;
    }
}

public class EmotionWidget : PopupBaseSlideH 
{
    public UIReuseGrid emotionGrid;
    public GameObject emotionPrefab;

    /// <summary>
    /// Filled once in Start; ResetEmotion only reads it, so the list stays fixed while the widget
    /// lives.
    /// </summary>
    List<Emotion> unlockedEmotions = new List<Emotion>();

    protected override void Start()
    {
        base.Start();

        SetupViewTransform(transform.Find("Child"));

        unlockedEmotions.Clear();
        foreach ( var emotion in BlueprintStorage.Instance.Tables.Emotion.Records )
        {
            if ( !emotion.Value.Default )
                continue;
            unlockedEmotions.Add(emotion.Value);
        }
    }

    protected override void OnSetupViewTransform()
    {
        expandDuration = 0.3f;
        shrinkDuration = 0.3f;

        // The view starts at slideFromX, off its resting position, for the 0.3-second slide.
        viewTransform.localPosition = new Vector3(slideFromX, 0, 0);
    }
    
    protected override void OnUpdateView()
    {
        ResetEmotion();
    }

    /// <summary>
    /// Before sliding in, it hides the main HUD's social menu and the chat widget.
    /// </summary>
    protected override void OnBeginExpand()
    {
        ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").HideSocialMenu();
        ManagerBase<WidgetManager>.Instance.HideWidget("Chat Widget");
    }

    private void ResetEmotion()
    {
        emotionGrid.ResetPosition();
        emotionGrid.ClearItem();

        for (int count = 0; count < unlockedEmotions.Count; ++count)
        {
            emotionGrid.AddItem(new EmotionCellData(count, unlockedEmotions[count]));
        }
        
        emotionGrid.transform.parent.GetComponent<UIReuseScrollView>().DisableSpring();
        
        emotionGrid.UpdateAll();
    }

    /// <summary>
    /// Creates an inactive instance of the prefab under the grid at unit scale and the origin.
    /// </summary>
    private Transform GetButton()
    {
        GameObject obj = Instantiate(emotionPrefab);
        obj.transform.parent = emotionGrid.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(false);
        return obj.transform;
    }

    public void OnClickEmotion(GameObject sender)
    {
        // Clicks during the slide or when collapsed are ignored.
        if (!IsExpanded())
            return;

        RunEmotion(sender);
    }

    /// <summary>
    /// Outdoors, an NPC within 3 units becomes the target. Elsewhere, a friend within 3 units
    /// becomes the target, and the emotion is sent over P2P with friendID 0 when no friend was
    /// picked. With no target, the position is the occupied prop's end point converted to logic
    /// space, or else the player's own position.
    /// </summary>
    protected void RunEmotion(GameObject sender)
    {
        if (!ManagerBase<UIManager>.Instance.IsPlayerActionable())
            return;

        ManagerBase<UIManager>.Instance.DeselectObject();

        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        CharacterBase target = null;
        Vector2 position = Vector2.zero;
        EmotionCellData emotion = sender.GetComponent<EmotionSlot>().data;

        if (GameManager.CurrentMode == GameManager.Mode.OutDoor)
        {
            // 인디에서는 NPC, 아파트에서는 Friend
            var nearestNPC = ManagerBase<NPCManager>.Instance.FindNearestNPC(player.currentPosition);

            // The distance is measured between the logic positions in currentPosition, with 3 as
            // the cutoff.
            if (nearestNPC != null && Vector2.Distance(player.currentPosition, nearestNPC.currentPosition) < 3f)
            {
                // 이모션을 보내는 타켓 NPC 제작
                target = nearestNPC;
                position = nearestNPC.currentPosition;
            }
            else if (player.occupyingProp != null)
            {
                Transform propPoint = player.occupyingProp.GetEndPoint(player, player.transform.position + player.transform.forward);
                position = MathFunctions.GetLogicPosByPhysicPos(player.isOutdoor, propPoint.position);
            }
            else
            {
                // 플레이어 캐릭터에 이모션을 보냄
                position = player.currentPosition;
            }
        }
        else
        {
            // 이모션을 보내는 타켓 Friend 제작
            AvatarData friend = null;
            long friendID = 0;

            friend = ManagerBase<AvatarManager>.Instance.FindNearestFriend();
            if (friend != null && Vector2.Distance(player.currentPosition, friend.Character.currentPosition) < 3f)
            {
                target = friend.Character;
            }

            if (target != null)
            {
                position = target.currentPosition;
                friendID = friend.ID;
            }
            else if (player.occupyingProp != null)
            {
                Transform propPoint = player.occupyingProp.GetEndPoint(player, player.transform.position + player.transform.forward);
                position = MathFunctions.GetLogicPosByPhysicPos(player.isOutdoor, propPoint.position);
            }
            else
            {
                // 플레이어 캐릭터에 이모션을 보냄
                position = player.currentPosition;
            }

            NetworkHelper.P2P.SendEmotion(emotion.Emotion.ID, friendID, position);
        }

        // The sync job gets a null target when no NPC or friend was close enough.
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateEmotion(Jobs.SyncEmotion(DataManager.Instance.GetMyAvatarID(), emotion.Emotion, player.currentAngle, target, position, true)));
    }

    public void OnClickClose()
    {
        if (!IsExpanded())
            return;

        // Collapsing brings back the main HUD's right side menu when the HUD widget exists.
        MainHUDWidget main = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if(main != null)
        {
            main.GetRSideMenu().Show();
        }
        
        Shrink();
    }

    public void OnNavigateBack()
    {
        OnClickClose();
    }

    public void OnClickChatBtn()
    {
        MainHUDWidget main = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
        if (main != null)
        {
            main.OnClickChatting();
        }
    }

    public void OnClickScreenShot()
    {
        // A screenshot starts only from the Normal UI state.
        if (ManagerBase<UIManager>.Instance.GetCurrentState() != UIState.Normal)
            return;

        ManagerBase<UIManager>.Instance.DeselectObject();
        ManagerBase<UIManager>.Instance.ChangeState(new UIStateScreenShot());
    }
}
