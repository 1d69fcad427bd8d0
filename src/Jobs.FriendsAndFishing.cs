/*
 * Coroutine jobs that take server snapshots or change lists and copy them into the DataManager
 * caches, then refresh scene controllers, the HUD and any open widgets so they match. Every job
 * ends in yield break without waiting, so its whole body runs on the first step of the enumerator.
 * Change-list jobs walk entries in order, and each entry goes through an else-if chain, so only
 * its first non-null sub-change is applied. Cached data is written before controllers or widgets
 * are touched, so they read the new values. Some jobs queue others: asset unloading re-arms itself
 * on a timer, and pond fishing changes push ApplyPondFishingActionCue and may start
 * TrackPondFishingContest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;
using Advert = QuavaRix.Advert;

public static partial class Jobs {
    /// <summary>
    /// Applies specialty maker changes in list order, then calls ChangeCtrlState once. For most
    /// variants the cached data and the controller are looked up on their own, so a missing record
    /// does not stop the controller refresh. Move and Upgrade are the exceptions: a missing record
    /// skips the whole change.
    /// </summary>
    public static IEnumerator ApplySpecialtyMakerChange(List<SpecialtyMakerChangeBase> changes) {
        foreach (var change in changes) {
            if (change.SpecialtyMakerChangeAdd != null) {
                SpecialtyMakerChangeAdd _change = change.SpecialtyMakerChangeAdd;
                // The new record is filled completely before CreateController, so the controller
                // is built from full data (position, finish time, hander and product).
                SpecialtyMakerData data = DataManager.Instance.AddSpecialtyMaker(_change.NewSpecialtyMaker.SpecialtyMakerNo);
                data.Set(_change.NewSpecialtyMaker.SpecialtyMakerNo, _change.NewSpecialtyMaker.SpecialtyRef);
                data.SetPos(_change.NewSpecialtyMaker.Pos, _change.NewSpecialtyMaker.Direction);
                data.SetFinishAt(_change.NewSpecialtyMaker.FinishAt);
                data.SetHanderTarget(_change.NewSpecialtyMaker.HanderTarget);
                data.SetHanderId(_change.NewSpecialtyMaker.HanderId);
                data.SetProductRef(_change.NewSpecialtyMaker.ProductRef);
                data.SetProductCount(_change.NewSpecialtyMaker.ProductCount);

                var specialtyMakerController = SpecialtyMakerManager.Instance.CreateController(data);
                // The origin data holds the grid form of the new position and direction, the same
                // pair a Move writes later.
                specialtyMakerController.GetPosData().SetOriginData(_change.NewSpecialtyMaker.Pos.ToGridPos(), _change.NewSpecialtyMaker.Direction);
            } else if (change.SpecialtyMakerChangeMove != null) {
                SpecialtyMakerChangeMove _change = change.SpecialtyMakerChangeMove;
                var data = DataManager.Instance.GetSpecialtyMaker(_change.SpecialtyMakerNo);
                // An unknown maker number skips only this entry. continue moves on to the next
                // change, and ChangeCtrlState still runs after the loop.
                if (data == null) continue;
                data.SetPos(_change.Pos, _change.Direction);

                var controller = SpecialtyMakerManager.Instance.FindController(_change.SpecialtyMakerNo);
                // Relocate reads data.GridPos, which the SetPos call just above has updated, so
                // SetPos has to run first.
                controller.Relocate(data.GridPos, _change.Direction);
                controller.GetPosData().SetOriginData(_change.Pos.ToGridPos(), _change.Direction);
            } else if (change.SpecialtyMakerChangeRemove != null) {
                SpecialtyMakerChangeRemove _change = change.SpecialtyMakerChangeRemove;
                // The controller is destroyed only when DelSpecialtyMaker returns true, so
                // removing an unknown number changes nothing in the scene.
                if (DataManager.Instance.DelSpecialtyMaker(_change.SpecialtyMakerNo))
                    SpecialtyMakerManager.Instance.DestroyController(_change.SpecialtyMakerNo);
            } else if (change.SpecialtyMakerChangeHand != null) {
                // Hand change: stores the hander id if the record exists, then respawns the hander
                // and updates the hand marker on any live controller.
                SpecialtyMakerChangeHand _change = change.SpecialtyMakerChangeHand;
                var data = DataManager.Instance.GetSpecialtyMaker(_change.SpecialtyMakerNo);
                if (data != null)
                    data.SetHanderId(_change.HanderId);
                var controller = SpecialtyMakerManager.Instance.FindController(_change.SpecialtyMakerNo);
                if (controller != null) {
                    controller.SpawnHander();
                    controller.ShowHandPossible();
                }
            } else if (change.SpecialtyMakerChangeState != null) {
                SpecialtyMakerChangeState _change = change.SpecialtyMakerChangeState;

                // State change: overwrites hander, acceptance, product and finish time together.
                // The controller also gets ChangeProductState so the product display follows the
                // new values.
                var data = DataManager.Instance.GetSpecialtyMaker(_change.SpecialtyMakerNo);
                if (data != null) {
                    data.SetHanderId(_change.HanderId);
                    data.SetHanderAccept(_change.HanderAccept);
                    data.SetProductRef(_change.ProductRef);
                    data.SetProductCount(_change.ProductCount);
                    data.SetFinishAt(_change.FinishAt);
                }

                var controller = SpecialtyMakerManager.Instance.FindController(_change.SpecialtyMakerNo);
                if (controller != null) {
                    controller.SpawnHander();
                    controller.ShowHandPossible();
                    controller.ChangeProductState();
                }
            } else if (change.SpecialtyMakerChangeHanderTarget != null) {
                // Hander target change: the same refresh as a hand change, but only the target
                // field is stored.
                SpecialtyMakerChangeHanderTarget _change = change.SpecialtyMakerChangeHanderTarget;

                var data = DataManager.Instance.GetSpecialtyMaker(_change.SpecialtyMakerNo);
                if (data != null)
                    data.SetHanderTarget(_change.HanderTarget);

                var controller = SpecialtyMakerManager.Instance.FindController(_change.SpecialtyMakerNo);
                if (controller != null) {
                    controller.SpawnHander();
                    controller.ShowHandPossible();
                }
            } else if (change.SpecialtyMakerChangeHanderConfirm != null) {
                SpecialtyMakerChangeHanderConfirm _change = change.SpecialtyMakerChangeHanderConfirm;

                // Confirm change: stores both hander id and acceptance, then gives the controller
                // the same hander refresh.
                var data = DataManager.Instance.GetSpecialtyMaker(_change.SpecialtyMakerNo);
                if (data != null) {
                    data.SetHanderId(_change.HanderId);
                    data.SetHanderAccept(_change.HanderAccept);
                }

                var controller = SpecialtyMakerManager.Instance.FindController(_change.SpecialtyMakerNo);
                if (controller != null) {
                    controller.SpawnHander();
                    controller.ShowHandPossible();
                }
             } else if (change.SpecialtyMakerChangeUpgrade != null) {
                SpecialtyMakerChangeUpgrade _change = change.SpecialtyMakerChangeUpgrade;
                // Unlike the other variants, the controller refresh and UpgradeFx here are nested
                // under the data check. Set keeps the same maker number and swaps in the new
                // specialty reference.
                var data = DataManager.Instance.GetSpecialtyMaker(_change.SpecialtyMakerNo);
                if (data != null) {
                    data.Set(_change.SpecialtyMakerNo, _change.SpecialtyRef);

                    var controller = SpecialtyMakerManager.Instance.FindController(_change.SpecialtyMakerNo);
                    if (controller != null) {
                        controller.SpawnHander();
                        controller.ShowHandPossible();
                        controller.UpgradeFx();
                    }
                }
            }
        }

        // Runs once per batch, after all changes, whatever their number or kind, including an
        // empty list.
        SpecialtyMakerManager.Instance.ChangeCtrlState();

        yield break;
    }

    /// <summary>
    /// Unloads unused assets and then re-arms itself. The timer callback pushes a fresh instance of
    /// this job after 10 seconds, so once one instance is pushed, each run schedules exactly one
    /// successor and the chain repeats about every 10 seconds.
    /// </summary>
    public static IEnumerator UnloadUnusedAssets() {
        GameManager.UnloadUnusedAssets(false);

        TimerManager.Instance.RunAfter(10f, (_) => {
            JobHelper.Push(Jobs.UnloadUnusedAssets());
        });

        yield break;
    }

    /// <summary>
    /// Stores a friend page and refreshes cached social info for every item in it. A null paper is
    /// ignored. A null ItemList still replaces the stored list but updates no avatars.
    /// </summary>
    public static IEnumerator ApplyFriendList(QuavaRix.FriendPaper friendPaper) {
        if (friendPaper == null) {
            yield break;
        }
        DataManager.Instance.SetFriendList(friendPaper);
        if (friendPaper.ItemList != null) {
            foreach (FriendPaperItem item in friendPaper.ItemList) {
                DataManager.Instance.UpdateAvatarSocialInfo(item);
            }
        }

        // Only while visiting another town: recomputes this avatar's relation to the town's
        // resident, so the HUD can show the right friend state.
        if(!DataManager.Instance.IsInMyTown()) {
            FriendPaperItem item = null;
            if (friendPaper.ItemList != null) {
                // The resident is matched by AvatarId against the resident's ID. When found, the
                // resident's relation is copied from the page item.
                item = friendPaper.ItemList.Find(friend => friend.AvatarId == DataManager.Instance.GetResident().ID);
            }
            AvatarRelation prevRelation = DataManager.Instance.GetTown().AvatarRelation;
            if(item != null) {
                DataManager.Instance.GetTown().AvatarRelation = item.Relation;
            } else {
                // x - (x & Friend) clears exactly the Friend bits and leaves every other flag. If
                // Friend is set it is removed; if not, zero is subtracted and the value is
                // unchanged.
                DataManager.Instance.GetTown().AvatarRelation -= (DataManager.Instance.GetTown().AvatarRelation & AvatarRelation.Friend);
            }
            // The HUD is marked dirty only when the relation really changed, compared with the
            // value read before the update.
            if(prevRelation != DataManager.Instance.GetTown().AvatarRelation) {
                MainHUDWidget.SetDirtyView();
            }
        }

        // The Friend Widget is refreshed only if it is active, and it gets the page number so it
        // can re-read the page just stored.
        if(WidgetManager.Instance.IsWidgetActive("Friend Widget")) {
            FriendWidget widget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
            widget.UpdateSyncedData(friendPaper.PageNo);
        }

        yield break;   
    }

    /// <summary>
    /// Follower page: same pattern as the friend list, store then refresh the active Friend Widget,
    /// without the social info and relation updates.
    /// </summary>
    public static IEnumerator ApplyFollowerList(QuavaRix.FriendPaper followerPaper) {
        if (followerPaper == null) {
            yield break;
        }
        DataManager.Instance.SetFollowerList(followerPaper);
        if (WidgetManager.Instance.IsWidgetActive("Friend Widget")) {
            FriendWidget widget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
            widget.UpdateSyncedData(followerPaper.PageNo);
        }

        yield break;
    }

    /// <summary>
    /// Helper page: stored with SetHelperList, then the Friend Widget refresh if active. A null
    /// page does nothing.
    /// </summary>
    public static IEnumerator ApplyHelperList(QuavaRix.FriendPaper helperPaper) {
        if (helperPaper == null) {
            yield break;
        }
        DataManager.Instance.SetHelperList(helperPaper);
        if (WidgetManager.Instance.IsWidgetActive("Friend Widget")) {
            FriendWidget widget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
            widget.UpdateSyncedData(helperPaper.PageNo);
        }

        yield break;
    }

    /// <summary>
    /// Supply help-needer page: same store-then-refresh pattern, keyed by the page number of the
    /// paper.
    /// </summary>
    public static IEnumerator ApplySupplyHelpNeederList(QuavaRix.FriendPaper helpNeederPaper) {
        if (helpNeederPaper == null) {
            yield break;
        }
        DataManager.Instance.SetSupplyHelpNeederList(helpNeederPaper);
        if (WidgetManager.Instance.IsWidgetActive("Friend Widget")) {
            FriendWidget widget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
            widget.UpdateSyncedData(helpNeederPaper.PageNo);
        }
        
        yield break;
    }

    /// <summary>
    /// Hand help-needer page: same pattern, stored through SetHandHelpNeederList.
    /// </summary>
    public static IEnumerator ApplyHandHelpNeederList(QuavaRix.FriendPaper helpNeederPaper) {
        if (helpNeederPaper == null) {
            yield break;
        }
        DataManager.Instance.SetHandHelpNeederList(helpNeederPaper);
        if (WidgetManager.Instance.IsWidgetActive("Friend Widget")) {
            FriendWidget widget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
            widget.UpdateSyncedData(helpNeederPaper.PageNo);
        }

        yield break;
    }

    /// <summary>
    /// FB friend page: same pattern, stored as the FB friend list.
    /// </summary>
    public static IEnumerator ApplyFBFriendList(QuavaRix.FriendPaper fbFriendPaper) {
        if (fbFriendPaper == null) {
            yield break;
        }

        DataManager.Instance.SetFBFriendList(fbFriendPaper);

        if (WidgetManager.Instance.IsWidgetActive("Friend Widget")) {
            FriendWidget widget = WidgetManager.Instance.GetWidget<FriendWidget>("Friend Widget");
            widget.UpdateSyncedData(fbFriendPaper.PageNo);
        }

        yield break;        
    }

    /// <summary>
    /// Only FriendChangeAdd entries are applied, appending each new item to the FB friend list.
    /// Other variants are skipped, and no widget is refreshed.
    /// </summary>
    public static IEnumerator ApplyFBFriendChanges(List<FriendChangeBase> friendChanges) {
        for(int i = 0; i < friendChanges.Count; ++i) {
            FriendChangeBase change = friendChanges[i];
            if(change.FriendChangeAdd != null) {
                var _change = change.FriendChangeAdd;
                DataManager.Instance.GetFBFriend().AddFriend(_change.NewFriendPaperItem);
            }
        }

        yield break;
    }

    /// <summary>
    /// friendId names the avatar the change is about. When it is 0, an add still updates the friend
    /// count and friend list, but relation and HUD updates are skipped, and a remove updates only
    /// the count.
    /// </summary>
    public static IEnumerator ApplyFriendChanges(List<FriendChangeBase> friendCahnges, long friendId, string nickName) {
        bool needUpdateAvatarWidget = false;
        bool leaveTown = false;
        for(int i = 0; i < friendCahnges.Count; ++i) {
            FriendChangeBase change = friendCahnges[i];
            if(change.FriendChangeAdd != null) {
                var _change = change.FriendChangeAdd;
                // The friend count is overwritten with the server's total, not incremented, so
                // repeated or reordered entries end on the last value sent.
                DataManager.Instance.GetMyAvatar().GameFriendCount = _change.GameFriendCount;
                DataManager.Instance.GetFriend().AddFriend(_change.NewFriendPaperItem);
                if(friendId != 0) {
                    // If the changed friend is the resident of the town being visited, the HUD
                    // needs a redraw to show the new relation.
                    if(!DataManager.Instance.IsInMyTown() && DataManager.Instance.GetResident().ID == friendId) {
                        needUpdateAvatarWidget = true;
                    }
                    // The new relation value comes from the added item and is written into the
                    // cached social relation for friendId.
                    DataManager.Instance.ChangeAvatarSocialRelation(friendId, true, 0, 0, _change.NewFriendPaperItem.Relation);
                }
            } else if(change.FriendChangeRemove != null) {
                var _change = change.FriendChangeRemove;
                DataManager.Instance.GetMyAvatar().GameFriendCount = _change.GameFriendCount;
                if(friendId != 0) {
                    // Removal is keyed by friendId, not by anything in the change entry, so it
                    // needs a non-zero id.
                    DataManager.Instance.GetFriend().RemoveFriend(friendId);
                    if(!DataManager.Instance.IsInMyTown() && DataManager.Instance.GetResident().ID == friendId) {
                        needUpdateAvatarWidget = true;
                    }
                    DataManager.Instance.ChangeAvatarSocialRelation(friendId, false, 0, 0);
                }
            }
        }

        // The redraw is requested once after the loop, however many entries touched the resident.
        if (needUpdateAvatarWidget) {
            MainHUDWidget.SetDirtyView();
        }
        if (leaveTown && !DataManager.Instance.IsInMyTown()) {
            SceneHelper.LeaveTown(DataManager.Instance.GetMyTown().ID);
        }

        yield break;
    }

    /// <summary>
    /// Upserts advert timers into the avatar's LastAdverts list by AdvertRef. A known ref gets its
    /// reward time overwritten, and an unknown one is appended. Two entries with the same new ref
    /// in one batch add it once and then update it. Only AdvertChangeState is handled.
    /// </summary>
    public static IEnumerator ApplyAdvertChange(List<AdvertChangeBase> changes) {
        var advertList = DataManager.Instance.GetMyAvatar().LastAdverts;
        for (int i = 0; i < changes.Count; ++i) {
            var change = changes[i];
            if (change.AdvertChangeState != null) {
                var data = advertList.Find(obj => { return obj.AdvertRef == change.AdvertChangeState.AdvertRef; });
                if (data != null) {
                    data.WillAdvertRewardAt = change.AdvertChangeState.WillAdvertRewardAt;
                } else {
                    advertList.Add(new Advert() {
                        AdvertRef = change.AdvertChangeState.AdvertRef,
                        WillAdvertRewardAt = change.AdvertChangeState.WillAdvertRewardAt
                    });
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Applies pond fishing contest changes to the current town. The two flags gather, across the
    /// whole batch, whether this player's rank or fish changed. After the loop the records are
    /// sorted, a HUD effect may play, and the action cue job is pushed.
    /// </summary>
    public static IEnumerator ApplyPondFishingContestChange(List<PondFishingContestChangeBase> changes, bool notify) {
        TownData townData = DataManager.Instance.GetTown();
        if (townData == null) yield break;

        bool changedTop3 = false;   // 사용자의 순위 1~3 등이 변경됨. 이펙트 띄워야함.
        bool changedFishWithMyRank = false;     // 사용자의 순위가 바뀌지 않았지만 사용자의 물고기 점수 변경으로 인해 토스트 메시지를 띄움. (이펙트는 불필요)
        long myPlayerID = DataManager.Instance.GetMyAvatarID();
        for (int i = 0; i < changes.Count; ++i) {
            var change = changes[i];
            if (change.PondFishingContestChangeAdd != null) {                   // 저수지 낚시 대회 개시
                var _change = change.PondFishingContestChangeAdd;
                townData.SetPondFishingContest(_change.NewPondFishingContest);
                // UpdatedAt is taken from the local clock (DateTime.Now), not from
                // NetworkManager's server time.
                townData.FishingContest.UpdatedAt = DateTime.Now;
                // The HUD expand and close-timer tracking start only if the contest has begun.
                // When notify is false, the player is also marked Joined right away.
                if(townData.IsPondFishingStarted()) {
                    if (!notify)
                        townData.FishingContestJoinState = TownData.PondFishingContestJoinState.Joined;
                    var mainHUD = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
                    mainHUD.ExpandL();
                    JobHelper.Run(TrackPondFishingContest());
                }
            } else if (change.PondFishingContestChangePlayerRecord != null) {    // 저수지 낚시 대회 기록 변경 (schedule 타이밍에만 발생합니다.)
                var changeRecord = change.PondFishingContestChangePlayerRecord;
                var recordList = townData.FishingContest.PlayerList;
                // A record change for a player with no record, or while the list is null, is
                // ignored.
                PondFishingPlayerData changedRecord = recordList != null ? recordList.Find(obj => { return obj.PlayerID == changeRecord.PlayerId; }) : null;
                if (changedRecord != null) {
                    // find min
                    int minIndex = 0;
                    int minFishSize = changedRecord.FishSizeList[minIndex];
                    for (int minFinder = 1; minFinder < 3; ++minFinder) {
                        if (changedRecord.FishSizeList[minFinder] < minFishSize) {
                            minFishSize = changedRecord.FishSizeList[minFinder];
                            minIndex = minFinder;
                        }
                    }

                    // swap
                    changedRecord.FishSizeList[minIndex] = changeRecord.FishSize;

                    if(changedRecord.PlayerID == myPlayerID) {
                        changedFishWithMyRank = true;
                    }
                }
            } else if(change.PondFishingContestChangePlayerJoin != null) {    // 저수지 낚시 대회 참가
                var changeRecord = change.PondFishingContestChangePlayerJoin;
                var recordList = townData.FishingContest.PlayerList;
                // The lookup happens before the list is created, so a join with no list always
                // goes to the add below.
                PondFishingPlayerData changedRecord = recordList != null ? recordList.Find(obj => { return obj.PlayerID == changeRecord.Player.PlayerId; }) : null;
                if (recordList == null) {
                    recordList = townData.FishingContest.PlayerList = new List<PondFishingPlayerData>();
                }
                // A join for a player already listed leaves the existing record as is. The new
                // record uses the message's FishSizeList object directly.
                if(changedRecord == null) {
                    recordList.Add(new PondFishingPlayerData() {
                        PlayerID = changeRecord.Player.PlayerId,
                        Rank = changeRecord.Player.Rank,
                        Nickname = changeRecord.Player.Nickname,
                        FishSizeList = changeRecord.Player.FishSizeList,
                        RewardFame = changeRecord.Player.RewardFame,
                        Rewarded = changeRecord.Player.Rewarded
                    });
                }
                // This player is marked Joined whenever the join is theirs, whether or not a
                // record already existed.
                if(changeRecord.Player.PlayerId == myPlayerID) {
                    DataManager.Instance.GetTown().FishingContestJoinState = TownData.PondFishingContestJoinState.Joined;
                }
            } else if (change.PondFishingContestChangePlayerRank != null) {      // 사용자 저수지 낚시 대회 순위 변경
                var changeRecord = change.PondFishingContestChangePlayerRank;
                var recordList = townData.FishingContest.PlayerList;
                PondFishingPlayerData changedRecord = recordList != null ? recordList.Find(obj => { return obj.PlayerID == changeRecord.PlayerId; }) : null;
                if (changedRecord != null) {
                    // On a real rank change the old rank moves to PrevRank and the reward fame is
                    // updated. For this player with a positive total weight, the HUD effect flag
                    // is set on any move, but the toast appears only when rising into the top 3 or
                    // leaving a top-3 spot.
                    if(changedRecord.Rank != changeRecord.Rank) {
                        int prevRank = changedRecord.Rank;
                        changedRecord.PrevRank = prevRank;
                        changedRecord.Rank = changeRecord.Rank;
                        changedRecord.RewardFame = changeRecord.RewardFame;
                        bool rankUp = changedRecord.Rank < prevRank;
                        
                        if (changedRecord.PlayerID == myPlayerID && changedRecord.GetTotalWeight() > 0) {
                            changedTop3 = true;
                            // Examples: 5→2 rises to 2, which is at most 3, so a toast shows; 2→4
                            // falls from rank 2, which is in 1..3, so a toast shows; 6→4 and 4→5
                            // show none.
                            if ((rankUp && changedRecord.Rank <= 3) || (!rankUp && (1 <= prevRank && prevRank <= 3))) {
                                var widget = WidgetManager.Instance.ShowWidget("Pond Fishing Rank Toast Widget") as PondFishingRankToastWidget;
                                widget.rank = changedRecord.Rank;
                                widget.rankUp = (changedRecord.Rank < prevRank);
                            }
                        }
                    } else {
                        // Same rank: only the reward fame is refreshed, and PrevRank keeps its
                        // older value.
                        changedRecord.RewardFame = changeRecord.RewardFame;
                    }
                }
            }
        }

        // Sorting runs once after the whole batch, so the order reflects every record and rank
        // change above.
        townData.SortPondFishingRecord(true);

        if (changedTop3 || changedFishWithMyRank) {
            var mainHUD = WidgetManager.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
            if (mainHUD != null) {
                mainHUD.GetEventMenu().PlayPondFishingRecordEffect(changedTop3, changedFishWithMyRank);
            }
        }
        // The cue is pushed on every call that gets past the town check, even with an empty change
        // list.
        JobHelper.Push(ApplyPondFishingActionCue());

        yield break;
    }


    /// <summary>
    /// Marks the HUD dirty and, when the scene has ground decoration, asks it to redraw the pond
    /// from the updated contest data.
    /// </summary>
    public static IEnumerator ApplyPondFishingActionCue() {
        TownData townData = DataManager.Instance.GetTown();
        if (townData == null) yield break;

        MainHUDWidget.SetDirtyView();
        if(GameManager.Scene.GroundDeco != null) {
            GameManager.Scene.GroundDeco.GetComponent<GroundDeco>().UpdatePond();
        }

        yield break;
    }

    public static IEnumerator ReserveNextPondFishing() {
        yield break;
    }

    /// <summary>
    /// Schedules PondFishingClosedAtCurrentTown at the contest's WillCloseAt. Any join state other
    /// than NotJoined schedules it at once; NotJoined schedules it only if the contest has started.
    /// </summary>
    public static IEnumerator TrackPondFishingContest() {
        var townData = DataManager.Instance.GetTown();
        if(townData.FishingContestJoinState != TownData.PondFishingContestJoinState.NotJoined) {
            TimerManager.Instance.RunAt(townData.FishingContest.WillCloseAt, TimerJobs.PondFishingClosedAtCurrentTown);
        } else {
            if(townData.IsPondFishingStarted()) {
                TimerManager.Instance.RunAt(townData.FishingContest.WillCloseAt, TimerJobs.PondFishingClosedAtCurrentTown);
            }
        }

        yield break;
    }


    
    /// <summary>
    /// Sets the town's field point from each change, then shows a gain animation for artifactRefId.
    /// The id is looked up in the Artifact, Specialty and Facility tables in that order, and the
    /// first hit's FieldPoint is shown. If none match, the value is stored without an animation.
    /// </summary>
    public static IEnumerator ApplyTownFieldPointChanges(List<FieldPointChangeBase> changes, int artifactRefId = 0) {
        var townData = DataManager.Instance.GetTown();
        if (townData == null) yield break;

        for (int i = 0; i < changes.Count; ++i) {
            var change = changes[i];
            if (change.FieldPointChangeFieldPoint != null) {
                var _change = change.FieldPointChangeFieldPoint;
                townData.FieldPoint = _change.NewFieldPoint;

                // The same id is tried against each table in turn, so the source kind depends only
                // on which table has an entry for it.
                var artifact = BlueprintStorage.Instance.Tables.Artifact[artifactRefId];
                if (artifact != null) {
                    // Each animation gets its own FX id from AssetChangesetManager, and that id is
                    // handed to the spawned widget.
                    var fxId = AssetChangesetManager.Instance.AssignFX();
                    StartFieldPointAnim(artifact.FieldPoint, fxId);
                } else {
                    var specialty = BlueprintStorage.Instance.Tables.Specialty[artifactRefId];
                    if (specialty != null) {
                        var fxId = AssetChangesetManager.Instance.AssignFX();
                        StartFieldPointAnim(specialty.FieldPoint, fxId);
                    } else {
                        var facility = BlueprintStorage.Instance.Tables.Facility[artifactRefId];
                        if (facility!=null) {
                            var fxId = AssetChangesetManager.Instance.AssignFX();
                            StartFieldPointAnim(facility.FieldPoint, fxId);
                        }
                    }
                }
            }
        }       
        yield break;
    }

    /// <summary>
    /// Spawns the field-point widget at its parent's local origin. Its text is a plus sign followed
    /// by the number formatted with ToNumberString, and fxID ties it to the assigned effect.
    /// </summary>
    static void StartFieldPointAnim(int point, long fxId) {
        GameObject go = WidgetManager.Instance.SpawnWidget("Magnet FieldPoint");
        Vector3 v = new Vector3(0.0f, 0.0f, 0.0f);
        go.transform.localPosition = v;
        MagnetFieldPoint fp = go.GetComponent<MagnetFieldPoint>();
        fp.value = "+" + point.ToNumberString();
        fp.fxID = fxId;
    }

    /// <summary>
    /// Sets the town's field point directly, with no animation. It does nothing when no town is
    /// loaded.
    /// </summary>
    public static IEnumerator ApplyTownFieldPoint(int fieldPoint) {
        var townData = DataManager.Instance.GetTown();
        if (townData != null) {
            townData.FieldPoint = fieldPoint;
        }
        yield break;
    }

    /// <summary>
    /// Replaces the cached raft, sets its initial client state, then refreshes the action mark on
    /// the Dock building if one exists.
    /// </summary>
    public static IEnumerator SetRaft(QuavaRix.Raft raft) {
        var raftData = DataManager.Instance.SetRaft(raft);
        raftData.SetInitialRaftState();
        var ctrl = BuildingManager.Instance.FindSlotBuildingControllerByType(SlotBuildingType.Dock);
        if (ctrl != null)
			(ctrl as SlotBuildingController).UpdateActionMark();
        yield break;
    }

    
    /// <summary>
    /// Adds each boat to the cached list through AddBoatList. Nothing here clears the list first.
    /// </summary>
    public static IEnumerator SetBoatList(List<QuavaRix.Boat> boatList) {
        foreach (var boat in boatList) {
            DataManager.Instance.AddBoatList(boat);
        }
        yield break;
    }

    /// <summary>
    /// Applies raft changes, then refreshes the Dock action mark once. An added raft queues Insert
    /// if none was cached before, otherwise Restock. A state change copies the server state and
    /// times; Playing queues None, and any other state re-queues the client state held before the
    /// change.
    /// </summary>
    public static IEnumerator ApplyRaftChange(List<RaftChangeBase> changes) {
        RaftData raftData = null;
        for (int i = 0; i < changes.Count; ++i) {
            var change = changes[i];
            if (change.RaftChangeAdd != null) {
                var _change = change.RaftChangeAdd;
                if (_change.NewRaft != null) {
                    bool initialSet = (DataManager.Instance.GetRaft() == null);
                    raftData = DataManager.Instance.SetRaft(_change.NewRaft);
                    raftData.SetNextRaftState(initialSet ? RaftState.Insert : RaftState.Restock);
                }
            } else if (change.RaftChangeState != null) {
                var _change = change.RaftChangeState;
                raftData = DataManager.Instance.GetRaft();
                if (raftData != null) {
                    // RaftState is read before State is overwritten, so it holds the client state
                    // from before this change.
                    RaftState prevRaftState = raftData.RaftState;
                    raftData.State = _change.RaftState;
                    raftData.WillOpenAt = _change.WillOpenAt;
                    raftData.WillCloseAt = _change.WillCloseAt;
                    if (raftData.State == QuavaRix.RaftState.Playing) {
                        raftData.SetNextRaftState(RaftState.None);
                    } else {
                        raftData.SetNextRaftState(prevRaftState);
                    }
                    raftData.SetDirty();
                    Debug.Log(prevRaftState + " -> " + raftData.RaftState);
                }
            } else if (change.RaftChangeBoxState != null) {
                var _change = change.RaftChangeBoxState;
                raftData = DataManager.Instance.GetRaft();
                if (raftData != null) {
                    // Boxes are matched by BoxNo, and the box's state, help state and helper id
                    // are copied from the change.
                    var raftBox = raftData.Boxes.Find(obj => { return obj.BoxNo == _change.BoxNo; });
                    raftBox.BoxState = _change.BoxState;
                    raftBox.HelpState = _change.HelpState;
                    raftBox.HelperId = _change.HelperId;

                    raftData.SetDirty();
                }
            }
        }

        var ctrl = BuildingManager.Instance.FindSlotBuildingControllerByType(SlotBuildingType.Dock);
        if (ctrl != null)
			(ctrl as SlotBuildingController).UpdateActionMark();

        yield break;
    }

    /// <summary>
    /// Caches an avatar's social preview with an expiry of server time plus the
    /// SocialInfoCacheMinute constant. For example, a constant of 5 expires the entry five minutes
    /// after NetworkManager.Now. It then updates any friend entry for that avatar and re-fetches
    /// the matching info widget.
    /// </summary>
    public static IEnumerator ApplyAvatarSocialInfo(long avatarID, AvatarPreview avatarSocialInfo) {
        // info caching
        var generalCacheMinute = BlueprintStorage.Instance.GetConstantInt(ConstantType.SocialInfoCacheMinute);
        SocialData socialData = new SocialData();
        socialData.AvatarId = avatarID;
        socialData.AvatarInfo = avatarSocialInfo;
        socialData.CacheExpireAt = NetworkManager.Instance.Now + new System.TimeSpan(0, generalCacheMinute, 0);

        DataManager.Instance.SetAvatarSocialInfo(avatarID, socialData);
        // 이미 가지고 있는 친구의 정보 업데이트
        DataManager.Instance.UpdateFriendInfo(avatarID, socialData.AvatarInfo);

        // The player's own avatar and other avatars use different widgets. Each one re-fetches
        // only if it is expanded and showing this same avatar id.
        if(avatarID == DataManager.Instance.GetMyAvatarID()) {
            MySocialInfoWidget widget = WidgetManager.Instance.GetWidget<MySocialInfoWidget>("MySocialInfo Widget");
            if(widget != null && widget.IsExpanded() && widget.avatarID == avatarID) {
                widget.FetchData(avatarID);
            }
        } else {
            SocialInfoWidget soicalInfoWidget = WidgetManager.Instance.GetWidget<SocialInfoWidget>("SocialInfo Widget");
            if(soicalInfoWidget != null && soicalInfoWidget.IsExpanded() && soicalInfoWidget.avatarID == avatarID) {
                soicalInfoWidget.FetchData(avatarID);
            }
        }
        yield break;
    }

    /// <summary>
    /// Sets the town name and sends TOWN_NAME_CHNAGED for each name entry, so a batch with several
    /// renames sends several events, and the last name is kept.
    /// </summary>
    public static IEnumerator ApplyTownNameChange(List<TownChangeBase> changes) {
        for(int i = 0; i < changes.Count; ++i) {
            TownChangeBase change = changes[i];
            if(change.TownChangeName != null) {
                TownChangeName _change = change.TownChangeName;
                DataManager.Instance.GetTown().Name = _change.TownName;
                WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.TOWN_NAME_CHNAGED);
            }
        }
        yield break;
    }

    /// <summary>
    /// Single-name form: sets the name and sends the rename event once.
    /// </summary>
    public static IEnumerator ApplyTownNameChange(string townName) {
        DataManager.Instance.GetTown().Name = townName;
        WorldEventManager.Instance.SendEvent(E_WORLD_EVENT.TOWN_NAME_CHNAGED);
        yield break;
    }

    /// <summary>
    /// Applies dragon boat changes. Add caches the boat and shows a dragon arriving. A box-state
    /// change updates the boat and redraws an expanded DragonBoat Widget. A state change to
    /// SupplyDone sends the boat out and stamps DepartAt with server time. A reward-time change
    /// marks the cooldown skipped and calls the dragon again.
    /// </summary>
    public static IEnumerator ApplyTownBoatChange(List<BoatChangeBase> changes) {
        for(int i = 0; i < changes.Count; ++i) {
            BoatChangeBase change = changes[i];
            if(change.BoatChangeAdd != null) {
                BoatChangeAdd _change = change.BoatChangeAdd;
                DataManager.Instance.AddBoatList(_change.NewBoat);

                GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot.SetDragonAdded();
            } else if(change.BoatChangeBoxState != null) {
                BoatChangeBoxState _change = change.BoatChangeBoxState;
                BoatData boatData = DataManager.Instance.GetBoatData(_change.BoatRef);
                if (boatData != null) {
                    boatData.UpdateBoatBoxItem(_change);
                    DragonBoatWidget widget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
                    if (widget != null && widget.IsExpanded()) {
                        // false is passed to UpdateDragonBoat on this redraw, which happens only
                        // while the widget is expanded.
                        widget.UpdateDragonBoat(false);
                    }
                }
            } else if (change.BoatChangeState != null) {
                BoatChangeState _change = change.BoatChangeState;
                BoatData boatData = DataManager.Instance.GetBoatData(_change.BoatRef);
                if (boatData != null) {
                    boatData.BoatState = _change.BoatState;
                    boatData.RewardAt = _change.RewardAt;
                    boatData.RewardList = _change.RewardList;

                    // 누군가 수령 완료
                    if (boatData.BoatState == BoatState.SupplyDone) {
                        DragonBoatWidget widget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
                        if (widget != null && widget.IsExpanded()) {
                            widget.MoveOutBoatForSend(_change.BoatRef);
                        }
                        // DepartAt uses NetworkManager's server time, so later timing compares
                        // against the same clock.
                        boatData.DepartAt = NetworkManager.Instance.Now;
                        GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot.SetDragonLeave(_change.BoatRef);
                    }
                }
            } else if (change.BoatChangeRewardAt != null) {
                BoatChangeRewardAt _change = change.BoatChangeRewardAt;
                BoatData boatData = DataManager.Instance.GetBoatData(_change.BoatRef);
                if (boatData != null) {
                    boatData.RewardAt = _change.RewardAt;
                    // CoolTimeSkipped is set whenever a new reward time arrives, and an expanded
                    // widget refreshes that boat's cooldown display.
                    boatData.CoolTimeSkipped = true;
                    DragonBoatWidget widget = WidgetManager.Instance.GetWidget<DragonBoatWidget>("DragonBoat Widget");
                    if (widget != null && widget.IsExpanded()) {
                        widget.UpdateRewardCoolTime(_change.BoatRef);
                    }

                    GameManager.Scene.Ground.GetComponent<Ground>().deliveryPot.SetDragonCall(_change.BoatRef);
                }
            }
        }
        yield break;
    }
}
