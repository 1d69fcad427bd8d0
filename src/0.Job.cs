/*
 * Static coroutine jobs that apply change lists sent by the server to the player's own avatar data
 * held by DataManager, then set dirty flags or refresh any open widget that shows that data. Each
 * job does all its work on the first MoveNext and ends with yield break, so it finishes in a
 * single step wherever it is started. ApplyMyData fills the whole avatar from a full server
 * snapshot. Most other jobs call GetMyAvatar and use the result without a null check, so they rely
 * on that avatar already existing. AcquireMail plays pickup effects and then starts
 * ApplyMailChange through JobHelper.Run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;
using QuavaRix;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public static partial class Jobs
{
    #region Public Jobs
    
    /// <summary>
    /// Spawns a "Magnet Favor" widget and sets it up to show the gained amount as "+" followed by
    /// the formatted delta. It gets a fresh effect ID from AssetChangesetManager and starts after
    /// startDelayInSec. The position is written to localPosition, so it is taken relative to the
    /// widget's parent.
    /// </summary>
    public static void SpawnFavorFX(Vector3 position, float startDelayInSec, int delta)
    {
        var fxObj = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Favor");
        fxObj.transform.localPosition = position;
        var magnetFavor = fxObj.GetComponent<MagnetFavor>();
        magnetFavor.fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        magnetFavor.startDelayInSec = startDelayInSec;
        magnetFavor.value = "+" + delta.ToNumberString();
    }

    /// <summary>
    /// Copies a full server avatar snapshot into the local MyAvatarData in fixed groups: profile
    /// and town, general data, skills, assets, events, pond fishing, and quests. Afterwards it
    /// pushes a changed nickname to the hub. If no avatar can be obtained, nothing is applied and
    /// the job just ends.
    /// </summary>
    public static IEnumerator ApplyMyData(AvatarBag po, long townID)
    {
        var serverAvatar = po;

        MyAvatarData myAvatarData;
        // An ID of 0 means no local avatar has been set up yet, so a new one is created under the
        // account's avatar ID. Otherwise the existing avatar is reused and its fields are
        // overwritten.
        if (ManagerBase<DataManager>.Instance.GetMyAvatarID() == 0)
        {
            myAvatarData = ManagerBase<DataManager>.Instance.GetNewMyAvatar(GameManager.Account.AvatarID);
        }
        else
        {
            myAvatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        }

        if (myAvatarData != null)
        {
            myAvatarData.Set(townID, serverAvatar.Nickname, serverAvatar.Gender, serverAvatar.Outfit, serverAvatar.AvatarLevel, null, 0);
            myAvatarData.SetMyData(serverAvatar.Bingo,
                                    serverAvatar.Tutorial,
                                    serverAvatar.GameFriendCount,
                                    serverAvatar.Greeting,
                                    serverAvatar.LoginFreq,
                                    serverAvatar.MailList,
                                    serverAvatar.AdvertList,
                                    serverAvatar.AchievementList,
                                    serverAvatar.MarketOptionList,
                                    serverAvatar.AvatarPreferenceList,
                                    serverAvatar.NicknameChangeCount,
                                    serverAvatar.ChatChannelRef,
                                    serverAvatar.OutfitOriginReplaced,
                                    serverAvatar.AvatarSpecialBoardOrder,
                                    serverAvatar.HandInfo,
                                    serverAvatar.FacebookFriendListChecksum,
                                    serverAvatar.FacebookFriendRewardRef,
                                    serverAvatar.AvatarFishingGrade,
                                    serverAvatar.OutfitBeautyBoughtList,
                                    serverAvatar.ClothBagList,
                                    serverAvatar.ClothRecord,
                                    serverAvatar.ClothCollection,
                                    serverAvatar.ClothCabinetItemList,
                                    serverAvatar.FurnitureRecord,
                                    serverAvatar.FurnitureCollection,
                                    serverAvatar.ArtifactRecord,
                                    serverAvatar.AvatarFame, serverAvatar.FameChangeList,
                                    serverAvatar.SurveyList,
                                    serverAvatar.BoardOrderItemList,
                                    serverAvatar.Gacha);
            myAvatarData.SetSkillData(serverAvatar.SkillList);
            myAvatarData.SetMyAssetData(serverAvatar.AvatarMoney,
                                        serverAvatar.Silo,
                                        serverAvatar.Barn,
                                        serverAvatar.Furniture,
                                        serverAvatar.Artifact,
                                        serverAvatar.SpecialtyItemList,
                                        serverAvatar.TicketList,
                                        serverAvatar.RandomBox,
                                        serverAvatar.LetterPaperInfo,
                                        serverAvatar.FarmWaterBucketInfo,
                                        serverAvatar.AquariumFishFeedInfo,
                                        serverAvatar.FishKeepnet);
            myAvatarData.SetMyEventData(serverAvatar.AttendanceBasic,
                                        serverAvatar.AvatarAttendanceBasic,
                                        serverAvatar.AttendanceEvent,
                                        serverAvatar.AvatarAttendanceEvent,
                                        serverAvatar.PaymentFirstEvent,
                                        serverAvatar.PaymentFirst,
                                        serverAvatar.SpecialItemEventList,
                                        serverAvatar.AvatarSpecialItemEventList,
                                        serverAvatar.MoneyAccumulationEventList,
                                        serverAvatar.AvatarMoneyAccumulationEventList,
                                        serverAvatar.BannerEventList,
                                        serverAvatar.GoalItemEventList,
                                        serverAvatar.AvatarGoalItemEventList,
                                        serverAvatar.AvatarLevelChanceShop,
                                        serverAvatar.AvatarChanceShopList,
                                        serverAvatar.AttendanceComebackEvent,
                                        serverAvatar.AvatarAttendanceComebackEvent,
                                        serverAvatar.GoalAchieveEventList,
                                        serverAvatar.AvatarGoalAchieveEventList,
                                        serverAvatar.SaleItemList);
            // Assigned directly rather than through a setter, so the avatar holds the same object
            // that the snapshot carries.
            myAvatarData.PondFishing = serverAvatar.AvatarPondFishing;
            
            // Quests are cleared before the new quest data is set, so quests from an earlier load
            // cannot remain mixed in with the server's current list.
            ManagerBase<QuestManager>.Instance.ClearQuests();

            ManagerBase<QuestManager>.Instance.SetQuestData(serverAvatar.MainQuest, 
                                                            serverAvatar.SideQuest,
                                                            serverAvatar.TimeOrder,
                                                            serverAvatar.EventQuestList);
            // The account nickname is read after Set has stored the snapshot's nickname on the
            // avatar, so the two can be compared. The hub is updated only when both are non-empty
            // and differ. For example, "Ann" on the account and "Bea" from the server triggers an
            // update, while an empty account nickname skips it.
            var oldNick = GameManager.Account.Nickname;

            if (!string.IsNullOrEmpty(oldNick) && !string.IsNullOrEmpty(myAvatarData.Nickname))
            {
                if (oldNick != myAvatarData.Nickname)
                {
                    CylarixHubMain.Instance.SetGameNickName(myAvatarData.Nickname, myAvatarData.Level);
                }
            }
        }

        yield break;
    }

    /// <summary>
    /// Plays one "Magnet MailBox" pickup effect for each MailChangeAdd entry that carries a new
    /// mail. Entries without an add, or whose NewMail is null, spawn nothing. The whole list,
    /// removals included, is then handed to ApplyMailChange, so the mail data is updated whether or
    /// not any effect was spawned.
    /// </summary>
    public static IEnumerator AcquireMail(Vector2 targetPosition, List<MailChangeBase> mailChangeList)
    {
        foreach (var line in mailChangeList)
        {
            MailChangeAdd info = line.MailChangeAdd;
            if (info != null)
            {
                if (info.NewMail == null)
                {
                    continue;
                }

                // The delay is 0 on every pass, so all spawned mailbox effects start at the same
                // moment.
                float delayTiem = 0;

                var gameObj = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet MailBox");
                gameObj.transform.localPosition = targetPosition;
                var magnetMailBox = gameObj.GetComponent<MagnetMailBox>();
                magnetMailBox.startDelayInSec = delayTiem;
            }
        }

        // Started as a separate job through JobHelper.Run rather than yielded, so this coroutine
        // ends without waiting for the mail update to run.
        JobHelper.Run(ApplyMailChange(mailChangeList));

        yield break;
    }

    /// <summary>
    /// Applies outfit changes to the avatar's Appearence in place and in list order, so when two
    /// entries touch the same slot the later one wins. Each entry is handled as exactly one kind,
    /// checked in the order beauty, basic, origin. An entry with none of the three set is skipped.
    /// </summary>
    public static IEnumerator ApplyAvatarOutfit(List<OutfitChangeBase> outfitChanges)
    {
        var avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        var appearence = avatarData.Appearence;
        var changes = outfitChanges;
 
        foreach (var line in changes)
        {
            if(line.OutfitChangeBeauty != null)
            {
                var beauty = line.OutfitChangeBeauty;
                // A beauty change sets hair, hair colour, face and skin colour. It does not touch
                // gender or the body slots.
                appearence.SetEquipment(beauty.HairRef);
                appearence.SetHairColor(beauty.HairColorRef);
                appearence.SetEquipment(beauty.FaceRef);
                appearence.SetSkinColor(beauty.SkinColorRef);
            }
            else if(line.OutfitChangeBasic != null)
            {
                var basic = line.OutfitChangeBasic;

                // The body slot is always set. For the two accessory slots, a reference of 0 means
                // "no accessory", so that socket is cleared instead of being set.
                appearence.SetEquipment(basic.BodyRef);

                if (basic.BodyAccRef != 0)
                {
                    appearence.SetEquipment(basic.BodyAccRef);
                }
                else
                {
                    appearence.UnsetEquipment(QuavaRix.Blueprint.Socket.BodyAcc);
                }

                if (basic.HeadAccRef != 0)
                {
                    appearence.SetEquipment(basic.HeadAccRef);
                }
                else
                {
                    appearence.UnsetEquipment(QuavaRix.Blueprint.Socket.HeadAcc);
                }
            }
            else if(line.OutfitChangeOrigin != null)
            {
                var origin = line.OutfitChangeOrigin;
                // Only an origin change sets Gender. It then applies the same hair, face and
                // colour fields as a beauty change.
                appearence.Gender = origin.Gender;
                appearence.SetEquipment(origin.HairRef);
                appearence.SetHairColor(origin.HairColorRef);
                appearence.SetEquipment(origin.FaceRef);
                appearence.SetSkinColor(origin.SkinColorRef);

            }
        }

        // If the resident currently held by DataManager is this same avatar, it is given the
        // avatar's Appearence object. This keeps the resident's look in line with the changes just
        // made.
        if(ManagerBase<DataManager>.Instance.GetResident().ID == avatarData.ID)
        {
            ManagerBase<DataManager>.Instance.GetResident().Appearence = avatarData.Appearence;
        }

        yield break;
    }

    #region Bingo
    

    /// <summary>
    /// Applies bingo changes in order. An add replaces the whole board, a box change updates one
    /// box by number, and a line change updates one line by number. BingoChanged is raised when a
    /// board is replaced or when a box or line reaches Closed. The bingo widget is redrawn only
    /// while it is active.
    /// </summary>
    public static IEnumerator ApplyBingoChange(List<BingoChangeBase> changes)
    {
        foreach (var line in changes)
        {
            if (line.BingoChangeAdd != null)
            {
                var bAdd = line.BingoChangeAdd;

                // The board is replaced wholesale by the server's new bingo. Every box that is
                // already Closed on the new board is then reported to the event log, because a
                // fresh board can arrive with boxes already completed.
                ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo = null;
                ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo = bAdd.NewBingo;
                ManagerBase<DataManager>.Instance.GetMyAvatar().BingoChanged = true;

                for (int i = 0; i < bAdd.NewBingo.BoxList.Count; i++)
                {
                    BingoBox box = bAdd.NewBingo.BoxList[i];

                    if (box.BoxState == BingoBoxState.Closed)
                    {
                        ManagerBase<EventLogManager>.Instance.OnBingoBoxCompleted(box.BoxNo, box.Action, box.GoalValue);
                    }
                }
            }
            else if (line.BingoChangeBoxState != null)
            {
                var bBox = line.BingoChangeBoxState;

                var myBingo = ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo;

                // Box and line updates need an existing board. When there is none, the entry is
                // skipped, so an update that arrives before any board has been added is dropped.
                if (myBingo == null || myBingo.BoxList == null)
                {
                    continue;
                }

                // Only the first box with a matching BoxNo is updated. For example, a change for
                // box 5 with state Closed sets box 5's value and state, raises BingoChanged and
                // logs the completion. A BoxNo that matches no box changes nothing, but the widget
                // is still redrawn.
                foreach (var boxMank in myBingo.BoxList)
                {
                    if (boxMank.BoxNo == bBox.BoxNo)
                    {
                        boxMank.Value = bBox.Value;
                        boxMank.BoxState = bBox.BoxState;

                        if (boxMank.BoxState == BingoBoxState.Closed)
                        {
                            ManagerBase<DataManager>.Instance.GetMyAvatar().BingoChanged = true;
                            ManagerBase<EventLogManager>.Instance.OnBingoBoxCompleted(boxMank.BoxNo, boxMank.Action, boxMank.GoalValue);
                        }

                        break;
                    }
                }

                var bingoWidget = ManagerBase<WidgetManager>.Instance.GetWidget<BingoWidget>("Bingo Widget");
                if (bingoWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Bingo Widget"))
                {
                    bingoWidget.SetupView();
                }

            }
            else if (line.BingoChangeLineState != null)
            {
                var bLine = line.BingoChangeLineState;

                var myBingo = ManagerBase<DataManager>.Instance.GetMyAvatar().Bingo;

                if (myBingo == null || myBingo.BoxList == null)
                {
                    continue;
                }

                // Line states use the BingoBoxState enum as well. Only the first line with a
                // matching number is updated, and only a Closed state raises BingoChanged.
                foreach (var lineMank in myBingo.LineList)
                {
                    if (lineMank.LineNo == bLine.LineNo)
                    {
                        lineMank.LineState = bLine.LineState;

                        if (lineMank.LineState == BingoBoxState.Closed)
                        {
                            ManagerBase<DataManager>.Instance.GetMyAvatar().BingoChanged = true;
                        }

                        break;
                    }
                }

                var bingoWidget = ManagerBase<WidgetManager>.Instance.GetWidget<BingoWidget>("Bingo Widget");
                if (bingoWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Bingo Widget"))
                {
                    bingoWidget.SetupView();
                    // CheckCompleteLine is called with the changed line number even when no line
                    // in the local board matched it.
                    bingoWidget.CheckCompleteLine(bLine.LineNo);
                }
            }
        }

        yield break;
    }
    #endregion

    #region Fish
    /// <summary>
    /// Adds fish to the keepnet list or removes them by fish reference. The HUD's new-icon and
    /// sub-menu state is then marked dirty so it is rebuilt.
    /// </summary>
    public static IEnumerator ApplyKeepnetChange(List<FishKeepnetChangeBase> changes)
    {
        var currKeepnet = ManagerBase<DataManager>.Instance.GetMyAvatar().Keepnet;

        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];
            if (change.FishKeepnetChangeAdd != null)
            {
                var addData = change.FishKeepnetChangeAdd;
                currKeepnet.Add(new FishKeepnet { FishRef = addData.FishRef, FishSize = addData.FishSize, FishGrade = addData.FishGrade });
            }
            else if (change.FishKeepnetChangeRemove != null)
            {
                var removeData = change.FishKeepnetChangeRemove;
                // A removal deletes every entry with that FishRef, whatever its size or grade. For
                // example, two fish of ref 101 at sizes 30 and 45 are both removed by one change
                // for ref 101.
                currKeepnet.RemoveAll(obj => obj.FishRef == removeData.FishRef);
            }
        }

        MainHUDWidget.SetDirtyNewIcon();
        MainHUDWidget.SetDirtySubMenu();

        yield break;
    }

    /// <summary>
    /// Updates the fish guidebook for three kinds of change: a newly recorded fish, a new size at a
    /// grade, and a collected grade reward. Each kind sets the avatar's guidebook flags and logs
    /// the record where one is made.
    /// </summary>
    public static IEnumerator ApplyFishGuideBookChange(List<FishBookChangeBase> changes)
    {
        var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

        for (int i = 0; i < changes.Count; i++)
        {
            FishBookChangeBase change = changes[i];

            if (change.FishBookItemChangeAdd != null)
            {
                var addData = change.FishBookItemChangeAdd;
                // A new fish is appended without checking whether its reference is already in the
                // list. The new-fish and state-changed flags are both raised.
                myAvatar.FishGuidebook.FishBookItemList.Add(addData.NewFishBookItem);
                myAvatar.FishGuidebookNewFish = true;
                myAvatar.FishGuidebookStateChanged = true;

                ManagerBase<EventLogManager>.Instance.OnFishBookItemRecorded(ManagerBase<DataManager>.Instance.GetTown().ID, addData.NewFishBookItem.FishRef);
            }
            else if (change.FishBookItemChangeNewSize != null)
            {
                var newSizeData = change.FishBookItemChangeNewSize;
                var targetItem = myAvatar.FishGuidebook.FishBookItemList.Find(item => item.FishRef == newSizeData.ItemRef);

                // Both flags stay true when the fish is not found in the guidebook or the grade is
                // outside 1 to 3.
                bool newRecord = true;
                bool stateChanged = true;

                if (targetItem != null)
                {
                    // A size counts as a new record when no size has been stored yet at this grade
                    // or any higher grade. The state changes only when this grade's slot was
                    // empty. For example, with grade 1 at 20 and grades 2 and 3 at 0, a grade-2
                    // size gives newRecord true and stateChanged true. A later grade-1 size then
                    // gives false for both, because grade 2 is now set and grade 1 was already
                    // set.
                    switch (newSizeData.Grade)
                    {
                        case 1:
                            newRecord = targetItem.SizeGrade3 == 0 && targetItem.SizeGrade2 == 0 && targetItem.SizeGrade1 == 0;
                            stateChanged = targetItem.SizeGrade1 == 0;
                            targetItem.SizeGrade1 = newSizeData.NewSize;
                            break;

                        case 2:
                            newRecord = targetItem.SizeGrade3 == 0 && targetItem.SizeGrade2 == 0;
                            stateChanged = targetItem.SizeGrade2 == 0;
                            targetItem.SizeGrade2 = newSizeData.NewSize;
                            break;

                        case 3:
                            newRecord = targetItem.SizeGrade3 == 0;
                            stateChanged = targetItem.SizeGrade3 == 0;
                            targetItem.SizeGrade3 = newSizeData.NewSize;
                            break;
                    }
                }

                // NewRecord is overwritten by each size change, so the last one in the list
                // decides it. StateChanged is OR-ed in, so once raised it stays raised for the
                // rest of the list.
                myAvatar.FishGuidebookNewRecord = newRecord;
                myAvatar.FishGuidebookStateChanged |= stateChanged;

                ManagerBase<EventLogManager>.Instance.OnFishBookItemRecorded(ManagerBase<DataManager>.Instance.GetTown().ID, (int)newSizeData.ItemRef);
            }
            else if (change.FishBookItemChangeCollectReward != null)
            {
                var rewardData = change.FishBookItemChangeCollectReward;
                var targetItem = myAvatar.FishGuidebook.FishBookItemList.Find(item => item.FishRef == rewardData.ItemRef);

                if (targetItem != null)
                {
                    // Marks the collected reward for grade 1, 2 or 3. Any other grade sets no
                    // reward flag, but the open guidebook page is still refreshed.
                    switch (rewardData.Grade)
                    {
                        case 1:
                            targetItem.RewardGrade1 = true;
                            break;

                        case 2:
                            targetItem.RewardGrade2 = true;
                            break;

                        case 3:
                            targetItem.RewardGrade3 = true;
                            break;
                    }

                    if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Fish Guidebook Widget"))
                    {
                        var widget = ManagerBase<WidgetManager>.Instance.GetWidget<FishGuidebookWidget>("Fish Guidebook Widget");
                        widget.RefreshPage(targetItem.FishRef);
                    }
                }

                // Raised for every reward change, even when the fish was not found.
                myAvatar.FishGuidebookStateChanged = true;
            }

            
        }

        yield break;
    }
    #endregion

    #region Fishing
    
    /// <summary>
    /// Only token changes are handled. They overwrite the pond-fishing token count and its
    /// last-update time, and they assume PondFishing is already set.
    /// </summary>
    public static IEnumerator ApplyPondFishingChanges(List<PondFishingChangeBase> changes)
    {
        var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];

            if (change.PondFishingChangeToken != null)
            {
                var data = change.PondFishingChangeToken;
                myAvatar.PondFishing.TokenCount = data.TokenCount;
                myAvatar.PondFishing.TokenLastUpdateAt = data.TokenLastUpdateAt;
            }
        }

        yield break;
    }

    /// <summary>
    /// Updates the avatar's fishing grade and reward grade, creating the grade object on first use.
    /// One entry may carry both changes, since the two checks are independent rather than else-if.
    /// </summary>
    public static IEnumerator ApplyFishingChanges(List<AvatarFishingChangeBase> changes)
    {
        var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];

            // Created inside the loop, so an empty change list leaves a null FishingGrade as it
            // was.
            if(myAvatar.FishingGrade == null)
            {
                myAvatar.FishingGrade = new AvatarFishingGrade();
            }

            if (change.AvatarFishingChangeGrade != null)
            {
                var data = change.AvatarFishingChangeGrade;
                myAvatar.FishingGrade.Grade = data.Grade;
                myAvatar.FishingGrade.Size = data.Size;
            }
            if (change.AvatarFishingChangeRewardGrade != null)
            {
                var data = change.AvatarFishingChangeRewardGrade;
                myAvatar.FishingGrade.RewardGrade = data.RewardGrade;
                myAvatar.FishingGrade.RewardSize = data.RewardSize;
            }
        }

        yield break;
    }
    #endregion

    #region Board Order
    /// <summary>
    /// Applies board order changes to the avatar's order list and special-order info. It then
    /// raises OrderBoardChanged and redraws the board widget. Both happen even when the list is
    /// empty.
    /// </summary>
    public static IEnumerator ApplyBoardOrderChanges(List<BoardOrderChangeBase> changes)
    {
        var myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        var orders = myAvatar.Orders;

        for (int i = 0; i < changes.Count; i++)
        {
            BoardOrderChangeBase change = changes[i];

            if (change.BoardOrderChangeItemAdd != null)
            {
                var data = change.BoardOrderChangeItemAdd;

                // Added items are wrapped in BoardOrderItemData and appended. The list is then
                // re-sorted by ascending SlotNo, which the later slot lookups and the view depend
                // on.
                data.BoardOrderItemList.ForEach(obj => { orders.Add(new BoardOrderItemData(obj)); });
                orders.Sort((obj1, obj2) => { return obj1.SlotNo - obj2.SlotNo; });
            }
            else if (change.BoardOrderChangeItemUpdate != null)
            {
                var data = change.BoardOrderChangeItemUpdate;

                // An update replaces orders by slot. Every existing order in an updated slot is
                // removed first, the new items are appended, and the list is re-sorted. For
                // example, with slots 1, 2, 3 and an update for slot 2, the old slot-2 order goes,
                // the new one is appended last, and sorting moves it back between 1 and 3. A slot
                // not yet present is simply added.
                data.BoardOrderItemList.ForEach(obj => { orders.RemoveAll(order => obj.SlotNo == order.SlotNo); });
                data.BoardOrderItemList.ForEach(obj => { orders.Add(new BoardOrderItemData(obj)); });
                orders.Sort((obj1, obj2) => { return obj1.SlotNo - obj2.SlotNo; });
            }
            else if (change.BoardOrderChangeItemState != null)
            {
                var data = change.BoardOrderChangeItemState;

                // Only the first order in that slot gets the new state and cool-down end time. A
                // slot with no order is ignored.
                var item = orders.Find(obj => obj.SlotNo == data.SlotNo);
                if (item != null)
                {
                    item.State = data.State;
                    item.CoolEndAt = data.CoolEndAt;
                }
            }
            else if (change.BoardOrderChangeSpecialInfo != null)
            {
                var data = change.BoardOrderChangeSpecialInfo;
                // The special board-order record is created on first use, then its three fields
                // are overwritten with the server values.
                if (myAvatar.AvatarSpecialBoardOrder == null)
                {
                    myAvatar.AvatarSpecialBoardOrder = new AvatarSpecialBoardOrder();
                }

                myAvatar.AvatarSpecialBoardOrder.ExtraOrderCount = data.ExtraOrderCount;
                myAvatar.AvatarSpecialBoardOrder.RemainOrderLimit = data.RemainOrderLimit;
                myAvatar.AvatarSpecialBoardOrder.WillResetAt = data.WillResetAt;
            }
        }

        myAvatar.OrderBoardChanged = true;

        BoardOrderWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<BoardOrderWidget>("Board Order Widget");
        // The widget is updated whenever it exists, without the active check used by the other
        // jobs here.
        if (widget != null)
        {
            widget.UpdateView();
        }

        yield break;
    }

    /// <summary>
    /// Replaces the avatar's water-bucket info with the given object, null included.
    /// </summary>
    public static IEnumerator ApplyFarmWaterChange(FarmWaterBucketInfo change)
    {
        ManagerBase<DataManager>.Instance.GetMyAvatar().WaterBucket = change;
        yield break;
    }

    /// <summary>
    /// Applies gacha changes: a renew replaces the whole gacha, and a state change updates one box
    /// by number. Pick entries are accepted here but change nothing.
    /// </summary>
    public static IEnumerator ApplyGachaChange(List<GachaChangeBase> changes)
    {
        foreach (var line in changes)
        {
            if (line.GachaChangeRenew != null)
            {
                var gachaAdd = line.GachaChangeRenew;

                ManagerBase<DataManager>.Instance.GetMyAvatar().Gacha = gachaAdd.NewGacha;

                var gachaWidget = ManagerBase<WidgetManager>.Instance.GetWidget<GachaWidget>("Gacha Widget");
                // After a renew, the widget reloads its data only while it is expanded.
                if (gachaWidget != null && gachaWidget.IsExpanded())
                {
                    gachaWidget.OnRefreshData();
                }
            }
            else if (line.GachaChangeState != null)
            {
                var gachaState = line.GachaChangeState;
                // Assumes the avatar already has a gacha. Only the first box with a matching
                // number gets the new state.
                var gachaBoxes = ManagerBase<DataManager>.Instance.GetMyAvatar().Gacha.BoxList;

                foreach (var boxMank in gachaBoxes)
                {
                    if (boxMank.BoxNo == gachaState.BoxNo)
                    {
                        boxMank.BoxState = gachaState.BoxState;
                        break;
                    }
                }

                GachaWidget gachaWidget = ManagerBase<WidgetManager>.Instance.GetWidget<GachaWidget>("Gacha Widget");

                if (gachaWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Gacha Widget"))
                {
                    gachaWidget.UpdateView();
                }
            }
            else if (line.GachaChangePick != null)
            {
            }
        }

        yield break;
    }

    /// <summary>
    /// Appends each gacha pick to the avatar's notification list, which is capped at 50 entries.
    /// Once the town scene is loaded, it also updates the gacha widget: straight away for the
    /// player's own picks, and after 10 seconds with an optional on-screen line for other players'
    /// picks.
    /// </summary>
    public static IEnumerator ApplyGachaChangeNoti(TownScenePhase scenePhase, GachaChangeNoti changes)
    {
        foreach (var line in changes.GachaChangeList)
        {
            {
                var gachaPick = line;

                // The oldest entry is dropped before adding whenever the count is 50 or more. For
                // example, 50 entries become 49 and then 50 again, so the list never grows past
                // its size at the time of the call.
                if (ManagerBase<DataManager>.Instance.GetMyAvatar().GachaNoti.Count >= 50)
                {
                    ManagerBase<DataManager>.Instance.GetMyAvatar().GachaNoti.RemoveAt(0);
                }

                // Every entry is treated as a pick, and the list stores the pick object itself.
                ManagerBase<DataManager>.Instance.GetMyAvatar().GachaNoti.Add(gachaPick.GachaChangePick);

                if (scenePhase == TownScenePhase.Loaded)
                {
                    if (gachaPick.GachaChangePick.AvatarId == ManagerBase<DataManager>.Instance.GetMyAvatarID())
                    {
                        var gachaWidget = ManagerBase<WidgetManager>.Instance.GetWidget<GachaWidget>("Gacha Widget");

                        // For the player's own pick, the notification view is refreshed only while
                        // the widget is not running.
                        if (gachaWidget != null && !gachaWidget.IsRunning())
                        {
                            gachaWidget.UpdateNoti();
                        }
                    }
                    else
                    {
                        // gachaPick is declared inside the loop, so each delayed callback sees its
                        // own entry and not the last one in the list. When the timer fires, the
                        // widget is looked up again, so a widget closed in the meantime is
                        // skipped.
                        ManagerBase<TimerManager>.Instance.RunAfter(10f, (t) =>
                        {
                            var gachaWidget = ManagerBase<WidgetManager>.Instance.GetWidget<GachaWidget>("Gacha Widget");

                            if (gachaWidget != null)
                            {
                                gachaWidget.UpdateNoti();
                            }

                            // A line notification with nickname, item and grade is shown only for
                            // picks not flagged NoticeInside.
                            if (!gachaPick.GachaChangePick.NoticeInside)
                            {
                                ManagerBase<UIManager>.Instance.LineNotiGacha(gachaPick.GachaChangePick.Nickname, gachaPick.GachaChangePick.ItemType, gachaPick.GachaChangePick.ItemRef, gachaPick.GachaChangePick.DisplayGrade);
                            }
                        });
                    }
                }
            }
        }


        yield break;
    }

    /// <summary>
    /// A null change is ignored, so the previous feed info stays. Any other value replaces it.
    /// </summary>
    public static IEnumerator ApplyAquariumFishFeedChange(AquariumFishFeedInfo change)
    {
        if (change != null)
        {
            ManagerBase<DataManager>.Instance.GetMyAvatar().AquariumFeed = change;
        }
        yield break;
    }
    #endregion

    /// <summary>
    /// Applies mail adds and removals to the avatar's mailbox in list order, then marks the HUD's
    /// new icon dirty.
    /// </summary>
    public static IEnumerator ApplyMailChange(List<MailChangeBase> changes)
    {
        foreach (var line in changes)
        {
            if (line.MailChangeAdd != null)
            {
                var mailAdd = line.MailChangeAdd;

                ManagerBase<DataManager>.Instance.GetMyAvatar().AddMailBox(mailAdd.NewMail);
            }
            else if (line.MailChangeRemove != null)
            {
                var mailRemove = line.MailChangeRemove;

                // Removals delete each listed mail number in turn. The mailbox widget is redrawn
                // only after a removal list and only while the widget is active, so adds alone do
                // not redraw it here. A null list is skipped.
                if (mailRemove.RemovedMailNoList != null)
                {
                    for (int i = 0; i < mailRemove.RemovedMailNoList.Count; i++)
                    {
                        ManagerBase<DataManager>.Instance.GetMyAvatar().DelMailBox(mailRemove.RemovedMailNoList[i]);
                    }

                    var mailboxWidget = ManagerBase<WidgetManager>.Instance.GetWidget<MailBoxWidget>("MailBox Widget");

                    if (mailboxWidget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("MailBox Widget"))
                    {
                        mailboxWidget.SetupView(true);
                    }
                }
            }
        }

        MainHUDWidget.SetDirtyNewIcon();

        yield break;
    }

    #region Achievement
    /// <summary>
    /// Applies achievement changes, each found by GroupRef in the avatar's achievement list. A
    /// state change sets the state, a step change moves to the next achievement, and a value change
    /// updates progress. An unknown group is ignored. Any open achievement widget is redrawn, and
    /// TalkTreeUpdated is raised after the list, even when it is empty.
    /// </summary>
    public static IEnumerator ApplyAchievementChange(List<AchievementChangeBase> changes)
    {
        foreach (var line in changes)
        {
            if (line.AchievementChangeState != null)
            {
                var changeSet = line.AchievementChangeState;
                var currAchievement = ManagerBase<DataManager>.Instance.GetMyAvatar().Achievements.Find((obj) =>
                {
                    return obj.GroupRef == changeSet.GroupRef;
                });

                if (currAchievement != null)
                {
                    currAchievement.State = changeSet.State;

                    var widget = ManagerBase<WidgetManager>.Instance.GetWidget<AchieveWidget>("Achieve Widget");
                    if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Achieve Widget"))
                    {
                        widget.SetupView(currAchievement);
                    }

                    // Only state changes mark the HUD's new icon dirty.
                    MainHUDWidget.SetDirtyNewIcon();
                }

                
            }
            else if (line.AchievementChangeStep != null)
            {
                var changeSet = line.AchievementChangeStep;
                var currAchievement = ManagerBase<DataManager>.Instance.GetMyAvatar().Achievements.Find((obj) =>
                {
                    return obj.GroupRef == changeSet.GroupRef;
                });

                if (currAchievement != null)
                {
                    // The blueprint is looked up from the current AchivementRef before it is
                    // overwritten below. The one unlocked in the hub is therefore the achievement
                    // being left, not the one it advances to. Swapping these steps would unlock
                    // the wrong achievement.
                    var achievement = BlueprintStorage.Instance.Tables.Achievement[currAchievement.AchivementRef];

                    if (achievement.PlaygameAID != null)
                    {
                        CylarixHubMain.Instance.AchieveMentsUnlock(achievement.PlaygameAID);
                    }

                    currAchievement.State = changeSet.State;
                    currAchievement.AchivementRef = changeSet.AchivementRef;

                    var widget = ManagerBase<WidgetManager>.Instance.GetWidget<AchieveWidget>("Achieve Widget");
                    if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Achieve Widget"))
                    {
                        widget.SetupView(currAchievement);
                    }
                }
                
            }
            else if (line.AchievementChangeValue != null)
            {
                var changeSet = line.AchievementChangeValue;
                var currAchievement = ManagerBase<DataManager>.Instance.GetMyAvatar().Achievements.Find((obj) =>
                {
                    return obj.GroupRef == changeSet.GroupRef;
                });

                if (currAchievement != null)
                {
                    currAchievement.Value = changeSet.NewValue;

                    var widget = ManagerBase<WidgetManager>.Instance.GetWidget<AchieveWidget>("Achieve Widget");
                    if (widget != null && ManagerBase<WidgetManager>.Instance.IsWidgetActive("Achieve Widget"))
                    {
                        widget.SetupView(currAchievement);
                    }
                }
            }
        }

        ManagerBase<DataManager>.Instance.GetMyAvatar().TalkTreeUpdated = true;

        yield break;
    }
    #endregion

    /// <summary>
    /// Copies each random-box state change into the avatar's RandomBox, creating it on first use.
    /// Later changes in the list overwrite earlier ones, then the HUD's new-icon and sub-menu state
    /// is marked dirty.
    /// </summary>
    public static IEnumerator ApplyRandomBoxChanges(List<RandomBoxChangeBase> changes)
    {
        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];

            if(change.RandomBoxChangeState != null)
            {
                var data = change.RandomBoxChangeState;

                if(ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox == null)
                    {
                    ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox = new RandomBox();
                }

                ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox.RandomBoxRef = data.RandomBoxRef;
                ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox.ExpireAt = data.ExpireAt;
                ManagerBase<DataManager>.Instance.GetMyAvatar().RandomBox.State = data.State;
            }
        }

        MainHUDWidget.SetDirtyNewIcon();
        MainHUDWidget.SetDirtySubMenu();

        yield break;
    }

    /// <summary>
    /// Only nickname-count changes are handled. Each one overwrites the stored count, so the last
    /// in the list wins.
    /// </summary>
    public static IEnumerator ApplyAvatarNicknameChange(List<AvatarNicknameChangeBase> changes)
    {
        for (int i = 0; i < changes.Count; i++)
        {
            var change = changes[i];

            if (change.AvatarNicknameChangeCount != null)
            {
                var data = change.AvatarNicknameChangeCount;

                ManagerBase<DataManager>.Instance.GetMyAvatar().NicknameChangeCount = data.NewNicknameChangeCount;
            }
        }

        yield break;
    }

    /// <summary>
    /// Appends the newly bought beauty items to the bought list, creating the list when it is null.
    /// Entries already in the list are not filtered, so repeated references remain.
    /// </summary>
    public static IEnumerator ApplyBeautyBougthChange(List<int> newBoughtList)
    {
        if (ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitBeautyBoughtList == null)
        {
            ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitBeautyBoughtList = new List<int>();
        }

        ManagerBase<DataManager>.Instance.GetMyAvatar().OutfitBeautyBoughtList.AddRange(newBoughtList);

        yield break;
    }

    /// <summary>
    /// Builds a house from server data. It looks up the house blueprint, registers the house under
    /// the blueprint's group ID, fills in position, direction and the full interior, then creates
    /// and spawns its building controller at the house's grid position.
    /// </summary>
    public static IEnumerator ApplyHouseInfo(House house)
    {
        var houseRef = BlueprintStorage.Instance.Tables.House[house.HouseRef];
        var uData = ManagerBase<DataManager>.Instance.AddHouse(houseRef.GroupID);
        uData.Set(houseRef.GroupID, house.HouseRef, house.Pos, house.Direction);

        var uInterior = new HouseInteriorData();
        uInterior.Set(houseRef.GroupID, house.HouseRef);
        uInterior.SetLinoleums(house.LinoleumList);
        uInterior.SetWallpapers(house.WallPaperList);
        uInterior.SetParitions(house.PartitionList);
        uInterior.SetDecoItems(house.DecoItemList);
        // The interior and interior point are set before the controller is created, so the
        // controller is built from complete house data. FIRSTPLACE is set as the build state
        // before spawning.
        uData.SetInteriorData(uInterior);
        uData.SetInteriorPoint(house.InteriorPoint);
        uData.BuildState = BuildingBuildState.FIRSTPLACE;

        var uController = ManagerBase<BuildingManager>.Instance.CreateController(uData);
        uController.Spawn();
        uController.GetPosData().SetOriginData(house.Pos.ToGridPos(), house.Direction);

        // The avatar's interior reference is recorded only while in the player's own town, so
        // visiting another town leaves it unchanged.
        if (ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            ManagerBase<DataManager>.Instance.GetMyAvatar().HouseInteriorRef = uData.HouseRef.ID;
        }

        yield break;
    }

    #endregion
}
