/*
 * Wraps each farm, field decoration, name plate and friend request in a static helper that sends a
 * request message with NetworkManager.Instance.SendToTS and registers a typed Ack callback for the
 * reply. Each callback branches on the reply's Result. On success it turns the change lists
 * carried in the reply into jobs handed to JobHelper, such as farm, field decoration, name plate,
 * quest, bingo, achievement and asset updates, and usually an EventLogManager entry. On failure it
 * pushes a warning job built from the result name. Caller callbacks and widget updates are also
 * pushed through JobHelper, after the branch's change jobs. Some methods set local state before
 * sending, such as a farm controller lock or a list's IsServerSyncing flag, and the reply callback
 * resets it, in some methods only on failure.
 */
using Core;
using QuavaRix;
using System.Collections.Generic;
using UnityEngine;
using Blueprint = QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// 서버 연결해 주는 함수래퍼
/// </summary>
public static partial class NetworkHelper
{
    // 농장 이동
    public static void SendFarmMove(int farmNo, GrPos pos)
    {
        // Sends the new position and changes nothing locally at send time; the only local change
        // comes later, from the reply's FarmChangeList.
        var c = NetworkManager.Instance.SendToTS(new FarmMoveReq() { FarmNo = farmNo, Pos = pos });

        // The callback's work is pushed to JobHelper rather than done inline, so local state
        // changes happen when those jobs run, not when the ack arrives.
        c.Ack<FarmMoveAck>((a, context) =>
        {
            if (a.Result == FarmResult.Success)
            {
                // Jobs.ApplyFarmChange builds its job before PushIf sees the list, since C#
                // evaluates every argument before the call; PushIf only decides whether that job
                // is pushed.
                JobHelper.PushIf(a.FarmChangeList, Jobs.ApplyFarmChange(a.FarmChangeList));
            }
            else
            {
                // Any non-success result, whatever its value, becomes a warning whose text is the
                // enum name from ToString, with the ack passed along.
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }


    // 농장 삭제
    public static void SendFarmRemove(int farmNo)
    {
        var c = NetworkManager.Instance.SendToTS(new FarmRemoveReq() { FarmNo = farmNo });

        c.Ack<FarmRemoveAck>((a, context) =>
        {
            if (a.Result == FarmResult.Success)
            {
                JobHelper.PushIf(a.FarmChangeList, Jobs.ApplyFarmChange(a.FarmChangeList));
                // The event log call is wrapped in a lambda so it becomes a job pushed after the
                // farm change job, instead of running immediately inside the callback.
                JobHelper.Push(() => EventLogManager.Instance.OnFarmRemove());
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }


    /// <summary> 농장 크롭 심기
    public static void SendFarmCropAdd(AssetBasketData assetBasket, int cropRefID, List<int> targetList, Core.Action<FarmResult> ackHandler)
    {
        // Sends one request for every farm number in targetList, all with the same crop; the reply
        // carries the farm, silo and barn changes that result.
        NetworkManager.Instance.SendToTS(new FarmCropAddReq() { CropRef = cropRefID, FarmNoList = targetList }).Ack<FarmCropAddAck>((_, context) =>
        {
            if (_.Result == FarmResult.Success)
            {
                // 농장 변화 정보 적용
                JobHelper.PushIf(_.FarmChangeList, Jobs.ApplyFarmChange(_.FarmChangeList));
                // 에셋 정보 추가
                AssetArgs args = AssetArgs.New().Set(assetBasket).Set(_.SiloChangeList).Set(_.BarnChangeList);
                // The args merge the caller's assetBasket with the silo and barn changes from the
                // reply; the acquire job at the zero position is pushed only when that merge is
                // not empty, so a planting with no asset change pushes no acquire job.
                JobHelper.PushIf(!args.IsEmpty(), Jobs.AcquireAssets(Vector2.zero, args));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // ackHandler is optional and runs on both success and failure with the raw result,
            // pushed after the change or warning job.
            if (ackHandler != null)
            {
                JobHelper.Push(()=>
                {
                    ackHandler(_.Result);
                });
            }
        });
    }


    /// <summary> 농장 크롭 코인으로 심기
    public static void SendFarmCropAddByCoin(AssetBasketData assetBasket, int cropRefID, List<int> targetList, int coin, Core.Action<FarmResult> ackHandler)
    {
        // Same flow as SendFarmCropAdd, but the request carries CostCoin, and on success the
        // reply's money changes, not silo or barn changes, are turned into an acquire job.
        NetworkManager.Instance.SendToTS(new FarmCropAddByCoinReq() { CropRef = cropRefID, FarmNoList = targetList, CostCoin = coin }).Ack<FarmCropAddByCoinAck>((_, context) =>
        {
            if (_.Result == FarmResult.Success)
            {
                // 농장 변화 정보 적용
                JobHelper.PushIf(_.FarmChangeList, Jobs.ApplyFarmChange(_.FarmChangeList));
                // 재화 정보 추가
                JobHelper.PushIf(_.MoneyChangeList, Jobs.AcquireAssets(Vector2.zero, AssetArgs.New().Set(_.MoneyChangeList)));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            if (ackHandler != null)
            {
                JobHelper.Push(() =>
                {
                    ackHandler(_.Result);
                });
            }
        });
    }


    /// <summary> 농장 작물 즉시 완료
    public static void SendFarmCropFinishNow(int farmNo, int cropRef, int crystalCost, Core.Action<FarmResult, long> ackHandler, Core.Action underflowCrystalHandler)
    {
        // CostCrystalSum is the crystal price the caller passes in; the reply separates an
        // UnderflowCrystal result from all other failures.
        NetworkManager.Instance.SendToTS(new FarmCropFinishNowReq() { FarmNo = farmNo, CropRef = cropRef, CostCrystalSum = crystalCost }).Ack<FarmCropFinishNowAck>((_, context) =>
        {
            if (_.Result == FarmResult.Success)
            {
                // 농장 변화 정보 적용
                JobHelper.PushIf(_.FarmChangeList, Jobs.ApplyFarmChange(_.FarmChangeList));

                // On success the money change is applied to the avatar with ApplyAvatarMoneyChange
                // rather than through an AcquireAssets job as in the planting methods, and the
                // same list is then logged under EventSources.FarmCropFinishNow.
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));
                // This log job is pushed with Push, not PushIf, so it is pushed even when
                // MoneyChangeList is null or empty.
                JobHelper.Push(() => EventLogManager.Instance.OnMoneyChanged(EventSources.FarmCropFinishNow, _.MoneyChangeList));
            }
            else if (_.Result == FarmResult.UnderflowCrystal)
            {
                // UnderflowCrystal goes to the caller's handler instead of a warning, so no
                // warning job is pushed for it; underflowCrystalHandler is pushed as given.
                JobHelper.Push(underflowCrystalHandler);
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            if (ackHandler != null)
            {
                JobHelper.Push(() =>
                {
                    // farmNo is captured from the call and widened from int to long for the
                    // handler, so the caller learns which farm the result belongs to, e.g. a
                    // request on farm 7 that succeeds calls ackHandler(Success, 7).
                    ackHandler(_.Result, farmNo);
                });
            }
        });
    }


    /// <summary> 농장 작물 수확물 수거
    public static void SendFarmCropCollect(AssetBasketData assetBasket, List<int> targetList, Dictionary<int, int> cropQtys, Vector3 position, Core.Action<FarmResult> ackHandler)
    {
        // Collects from every farm in targetList in one request; position is where the acquire job
        // is placed in the field.
        NetworkManager.Instance.SendToTS(new FarmCropCollectReq() { FarmNoList = targetList }).Ack<FarmCropCollectAck>((_, context) =>
        {
            if (_.Result == FarmResult.Success)
            {
                // 빙고판 정보 적용
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));

                // 농장 변화 정보 적용
                JobHelper.PushIf(_.FarmChangeList, Jobs.ApplyFarmChange(_.FarmChangeList));

                // 유맹 업데이트
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));

                // 업적 적용
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));

                // 재화, 에셋 정보 추가
                AssetArgs args = AssetArgs.New().Set(assetBasket).Set(_.LevelChangeList).Set(_.SiloChangeList).Set(_.BarnChangeList).Set(_.SkillChangeList);
                // The merged args combine the caller's assetBasket with level, silo, barn and
                // skill changes from the reply. The acquire job is anchored at position with 1f
                // and a true flag, and is skipped when the merge is empty. Bingo, farm, quest and
                // achievement change jobs are pushed before it, in that order.
                JobHelper.PushIf(!args.IsEmpty(), Jobs.AcquireAssetsInField(position, 1f, args, true));
            }
            else if (_.Result != FarmResult.OverflowStorage)
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // Unlike the planting methods, the handler itself is the PushIf gate; it runs for
            // every result, including OverflowStorage.
            JobHelper.PushIf(ackHandler, () => ackHandler(_.Result));
        });
    }


    /// <summary> 농장 작물 물 주기
    public static void SendFarmCropWater(int farmNo, Vector3 position)
    {
        // The town id is read when the request is sent and captured for the event log, so the log
        // uses the id at send time rather than at reply time.
        long townID = DataManager.Instance.GetTown().ID;
        // The farm's controller is found and locked before sending, and the lock is cleared only
        // in the final job of the reply callback; this method expects FindController to return a
        // controller for farmNo.
        FarmController farmCtrl = FarmManager.Instance.FindController(farmNo);
        farmCtrl.Locked = true;

        NetworkManager.Instance.SendToTS(new FarmCropWaterReq() { FarmNo = farmNo }).Ack<FarmCropWaterAck>((_, context) =>
        {
            if (_.Result == FarmResult.Success)
            {
                // 빙고판 정보 적용
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));

                // 농장 변화 정보 적용
                JobHelper.PushIf(_.FarmChangeList, Jobs.ApplyFarmChange(_.FarmChangeList));

                // 농장에 물을 주어 변화된 물 양 저장
                JobHelper.PushIf(_.FarmWaterBucketInfo, Jobs.ApplyFarmWaterChange(_.FarmWaterBucketInfo));

                // 유맹 업데이트
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));

                // 재화, 에셋 정보 추가
                AssetArgs assetArgs = AssetArgs.New().Set(_.MoneyChangeList).Set(_.BarnChangeList).Set(_.TicketChangeList);
                // Money, barn and ticket changes are merged into one acquire job at position with
                // 1f; the event log job below receives the same args and is pushed even when they
                // are empty.
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssetsInField(position, 1f, assetArgs));
                
                // 이벤트 로그
                JobHelper.Push(() => EventLogManager.Instance.OnFarmCropWater(townID, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // Pushed after either branch, so the farm is unlocked and the UI returns to its basic
            // state on success and failure alike, but only once a reply arrives.
            JobHelper.Push(() =>
            {
                farmCtrl.Locked = false;
                UIManager.Instance.ChangeToBasicState();
            });
        });
    }

    // 아티펙트 아이템 구매
    public static void SendArtifactItemBuy(int artifactRefId, GOAction nextFun, GOAction failFun)
    {
        // Buys one artifact by its ref id; on success the money, ticket and artifact changes are
        // applied together through ApplyAssets, not through an acquire job.
        NetworkManager.Instance.SendToTS(new ArtifactItemBuyReq()
        {
            ArtifactRef = artifactRefId,
        }).Ack<ArtifactItemBuyAck>((_, Context) =>
        {
            // This reply uses the shared Result enum rather than FarmResult, as do the field
            // decoration and name plate replies below.
            if (_.Result == Result.Success)
            {
                AssetArgs assetArgs = AssetArgs.New().Set(_.MoneyChangeList).Set(_.TicketChangeList).Set(_.ArtifactChangeList);
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.ApplyAssets(assetArgs));

                // nextFun runs only on success and failFun only on failure, each after the asset
                // or warning job; PushIf is given the action itself as its gate.
                JobHelper.PushIf(nextFun, () => nextFun.Do());
                JobHelper.Push(() => EventLogManager.Instance.OnArtifactItemBuy(artifactRefId, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
                JobHelper.PushIf(failFun, () => failFun.Do());
            }
        });
    }

    // 아티펙트 설치
    public static void SendFieldDecoAdd(int artifactRefId, GrPos pos, Blueprint.Direction dir, GOAction nextFun)
    {
        // Places an artifact at pos facing dir; the reply reports artifact, field point, field
        // decoration and quest changes.
        NetworkManager.Instance.SendToTS(new FieldDecoAddReq()
        {
            ArtifactRef = artifactRefId,
            Pos = pos,
            Direction = dir,
        }).Ack<FieldDecoAddAck>((_, Context) =>
        {
            if (_.Result == Result.Success)
            {
                AssetArgs assetArgs = AssetArgs.New().Set(_.ArtifactChangeList);
                // ApplyAssets is pushed with Push, not PushIf, so it is pushed even when
                // ArtifactChangeList gives empty args.
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                // The placed artifact's ref id is passed with the field point changes; the removal
                // methods below pass 0 instead.
                JobHelper.PushIf(_.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(_.FieldPointChangeList, artifactRefId));

                JobHelper.PushIf(_.FieldDecoChangeList, Jobs.ApplyFieldDecoChange(_.FieldDecoChangeList));
                
                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));

                JobHelper.Push(() => EventLogManager.Instance.OnFieldDecoAdd(artifactRefId, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            // nextFun is pushed after both branches, so the caller continues whether placement
            // succeeded or failed, unlike SendArtifactItemBuy, which splits success and failure
            // callbacks.
            JobHelper.Push(nextFun);
        });
    }

    // 아티펙트 이동
    public static void SendFieldDecoMove(long fieldDecoId, GrPos pos, Blueprint.Direction dir)
    {
        // FieldDecoNo is an int, so the long id is cast down; the cast keeps only the low 32 bits,
        // so the id must fit in an int to reach the server unchanged.
        var c = NetworkManager.Instance.SendToTS(new FieldDecoMoveReq() {
            FieldDecoNo = (int)fieldDecoId, Pos = pos, Direction = dir 
        });

        c.Ack<FieldDecoMoveAck>((a, context) =>
        {
            if (a.Result == Result.Success)
            {
                // A move changes only the field decoration list; no assets, points or logs are
                // touched.
                JobHelper.PushIf(a.FieldDecoChangeList, Jobs.ApplyFieldDecoChange(a.FieldDecoChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 아티펙트 삭제
    public static void SendFieldDecoRemove(long fieldDecoId)
    {
        // The decoration record is read before the request goes out, so the removal log job can
        // take its artifact ref id without a lookup after the field decoration change job has run;
        // this expects a local record for fieldDecoId.
        ArtifactData fieldDecoData = DataManager.Instance.GetFieldDeco(fieldDecoId);

        NetworkManager.Instance.SendToTS(new FieldDecoRemoveReq() { FieldDecoNo = (int)fieldDecoId }).Ack<FieldDecoRemoveAck>((a, context) =>
        {
            if (a.Result == Result.Success)
            {
                AssetArgs assetArgs = AssetArgs.New().Set(a.ArtifactChangeList);
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                // Removals pass 0 as the ref id for field point changes, where placement passes
                // the placed artifact's id.
                JobHelper.PushIf(a.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(a.FieldPointChangeList, 0));

                JobHelper.PushIf(a.FieldDecoChangeList, Jobs.ApplyFieldDecoChange(a.FieldDecoChangeList));

                JobHelper.Push(() => EventLogManager.Instance.OnFieldDecoRemove(fieldDecoData.ArtifactRef.ID, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 아티펙트 REF로 삭제
    public static void SendFieldDecoRemoveByRef(int artifactRef)
    {
        // Removes decorations by artifact ref rather than by placed number; the log records the
        // ref passed in, since no local record is read.
        NetworkManager.Instance.SendToTS(new FieldDecoRemoveByRefReq() { ArtifactRef = artifactRef }).Ack<FieldDecoRemoveByRefAck>((a, context) =>
        {
            if (a.Result == Result.Success)
            {
                AssetArgs assetArgs = AssetArgs.New().Set(a.ArtifactChangeList);
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(a.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(a.FieldPointChangeList, 0));

                JobHelper.PushIf(a.FieldDecoChangeList, Jobs.ApplyFieldDecoChange(a.FieldDecoChangeList));

                JobHelper.Push(() => EventLogManager.Instance.OnFieldDecoRemoveByRef(artifactRef, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 아티펙트 모두 삭제
    public static void SendFieldDecoRemoveAll()
    {
        // The request carries no fields; the reply's artifact, field point and decoration change
        // lists are applied in that order, and the log entry takes no arguments.
        NetworkManager.Instance.SendToTS(new FieldDecoRemoveAllReq()).Ack<FieldDecoRemoveAllAck>((a, context) =>
        {
            if (a.Result == Result.Success)
            {
                AssetArgs args = AssetArgs.New().Set(a.ArtifactChangeList);
                JobHelper.Push(Jobs.ApplyAssets(args));

                JobHelper.PushIf(a.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(a.FieldPointChangeList, 0));

                JobHelper.PushIf(a.FieldDecoChangeList, Jobs.ApplyFieldDecoChange(a.FieldDecoChangeList));

                JobHelper.Push(() => EventLogManager.Instance.OnFieldDecoRemoveAll());
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 그림표 설치
    public static void SendNamePlateAdd(int artifactRefId, GrPos pos, Blueprint.Direction dir, GOAction nextFun)
    {
        // Follows the same flow as SendFieldDecoAdd, but the reply's NamePlateChangeList replaces
        // the decoration list, no quest changes are applied, and nextFun is pushed whatever the
        // result.
        NetworkManager.Instance.SendToTS(new NamePlateAddReq()
        {
            ArtifactRef = artifactRefId,
            Pos = pos,
            Direction = dir,
        }).Ack<NamePlateAddAck>((_, Context) =>
        {
            if (_.Result == Result.Success)
            {
                AssetArgs assetArgs = AssetArgs.New().Set(_.ArtifactChangeList);
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(_.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(_.FieldPointChangeList, artifactRefId));

                JobHelper.PushIf(_.NamePlateChangeList, Jobs.ApplyNamePlateChange(_.NamePlateChangeList));

                // Placing a name plate is logged as a field decoration add with the plate's
                // artifact ref id.
                JobHelper.Push(() => EventLogManager.Instance.OnFieldDecoAdd(artifactRefId, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
            JobHelper.Push(nextFun);
        });
    }

    // 그림표 이동
    public static void SendNamePlateMove(long fieldDecoNo, GrPos pos, Blueprint.Direction dir)
    {
        // The long number is narrowed to the int NamePlateNo, in the same way as in
        // SendFieldDecoMove.
        var c = NetworkManager.Instance.SendToTS(new NamePlateMoveReq()
        {
            NamePlateNo = (int)fieldDecoNo,
            Pos = pos,
            Direction = dir
        });

        c.Ack<NamePlateMoveAck>((a, context) =>
        {
            if (a.Result == Result.Success)
            {
                JobHelper.PushIf(a.NamePlateChangeList, Jobs.ApplyNamePlateChange(a.NamePlateChangeList));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });

    }

    // 그림표 삭제
    public static void SendNamePlateRemove(int fieldDecoNo)
    {
        // Looked up before sending so the log job has the plate's artifact ref; the removal is
        // logged with OnFieldDecoRemove, the same event as a decoration removal.
        NamePlateData fieldDecoData = DataManager.Instance.GetNamePlate(fieldDecoNo);

        NetworkManager.Instance.SendToTS(new NamePlateRemoveReq() { NamePlateNo = fieldDecoNo }).Ack<NamePlateRemoveAck>((a, context) =>
        {
            if (a.Result == Result.Success)
            {
                AssetArgs assetArgs = AssetArgs.New().Set(a.ArtifactChangeList);
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(a.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(a.FieldPointChangeList, 0));

                JobHelper.PushIf(a.NamePlateChangeList, Jobs.ApplyNamePlateChange(a.NamePlateChangeList));
                
                JobHelper.Push(() => EventLogManager.Instance.OnFieldDecoRemove(fieldDecoData.ArtifactRef.ID, assetArgs));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    /// <summary>
    /// Changes a placed name plate's text; the log records the text the caller sent, not text read
    /// back from the reply.
    /// </summary>
    public static void SendNamePlateTextChange(int fieldDecoNo, string text)
    {
        // Read before the request only to supply the artifact ref id to the log job.
        NamePlateData fieldDecoData = DataManager.Instance.GetNamePlate(fieldDecoNo);
        
        NetworkManager.Instance.SendToTS(new NamePlateTextChangeReq()
        {
            NamePlateNo = fieldDecoNo, 
            Text = text,
        }).Ack<NamePlateTextChangeAck>((a, context) =>
        {
            if (a.Result == Result.Success)
            {
                JobHelper.PushIf(a.NamePlateChangeList, Jobs.ApplyNamePlateChange(a.NamePlateChangeList));

                JobHelper.Push(() => EventLogManager.Instance.OnNamePlateTextChange(fieldDecoData.ArtifactRef.ID, text));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
            
        });
    }

    // 친구 목록 가져오기
    public static void SendFriendList(short pageNo)
    {
        // The flag is raised before the request goes out; in this method only the failure branch
        // lowers it, in a job pushed before the warning.
        DataManager.Instance.GetFriend().IsServerSyncing = true;
        // pageNo selects which page of the friend list the server returns; the reply's FriendPaper
        // is handed to ApplyFriendList.
        var c = NetworkManager.Instance.SendToTS(new FriendPaperReq() { PageNo = pageNo });

        c.Ack<FriendPaperAck>((a, context) =>
        {
            if (a.Result == FriendResult.Success)
            {
                JobHelper.PushIf(a.FriendPaper, Jobs.ApplyFriendList(a.FriendPaper));
            }
            else
            {
                JobHelper.Push(() => DataManager.Instance.GetFriend().IsServerSyncing = false);
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }


    // 친구 팔로우 목록 가져오기
    public static void SendFriendFollowerList(short pageNo)
    {
        // Same flag pattern as SendFriendList, applied to the follower data.
        DataManager.Instance.GetFollower().IsServerSyncing = true;
        var c = NetworkManager.Instance.SendToTS(new FriendFollowerPaperReq() { PageNo = pageNo });
        
        c.Ack<FriendFollowerPaperAck>((_, context) =>
        {
            if (_.Result == FriendResult.Success)
            {
                JobHelper.PushIf(_.FollowerPaper, Jobs.ApplyFollowerList(_.FollowerPaper));
                // LastPageNo comes from the reply and is written in its own job after the follower
                // list job; because it uses Push, it is set even when PushIf skips the list job.
                JobHelper.Push(() => DataManager.Instance.GetFollower().LastPageNo = _.FollowerLastPageNo);
            }
            else
            {
                JobHelper.Push(() => DataManager.Instance.GetFollower().IsServerSyncing = false);
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }


    // 친구 헬퍼 목록 가져오기
    public static void SendFriendHelperList(short pageNo)
    {
        // Same flag pattern for helpers; unlike the follower list, no last page number is stored
        // from this reply.
        DataManager.Instance.GetHelper().IsServerSyncing = true;
        var c = NetworkManager.Instance.SendToTS(new FriendHelperPaperReq() { PageNo = pageNo });
        
        c.Ack<FriendHelperPaperAck>((a, context) =>
        {
            if (a.Result == FriendResult.Success)
            {
                JobHelper.PushIf(a.HelperPaper, Jobs.ApplyHelperList(a.HelperPaper));
            }
            else
            {
                JobHelper.Push(() => DataManager.Instance.GetHelper().IsServerSyncing = false);
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 지원 요청 지역 목록 가져오기
    public static void SendFriendSupplyHelpNeederPaper(short pageNo)
    {
        // Same flag pattern, applied to the supply help list.
        DataManager.Instance.GetSupplyHelpNeeder().IsServerSyncing = true;
        var c = NetworkManager.Instance.SendToTS(new FriendSupplyHelpNeederPaperReq() { PageNo = pageNo });
        
        c.Ack<FriendSupplyHelpNeederPaperAck>((a, context) =>
        {
            if (a.Result == FriendResult.Success)
            {
                JobHelper.PushIf(a.SupplyHelpNeederPaper, Jobs.ApplySupplyHelpNeederList(a.SupplyHelpNeederPaper));
            }
            else
            {
                JobHelper.Push(() => DataManager.Instance.GetSupplyHelpNeeder().IsServerSyncing = false);
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 구조 요청 지역 목록 가져오기
    public static void SendFriendHandHelpNeederPaper(short pageNo)
    {
        // Same flag pattern, applied to the hand help list.
        DataManager.Instance.GetHandHelpNeeder().IsServerSyncing = true;
        var c = NetworkManager.Instance.SendToTS(new FriendHandHelpNeederPaperReq() { PageNo = pageNo });
        
        c.Ack<FriendHandHelpNeederPaperAck>((a, context) =>
        {
            if (a.Result == FriendResult.Success)
            {
                JobHelper.PushIf(a.HandHelpNeederPaper, Jobs.ApplyHandHelpNeederList(a.HandHelpNeederPaper));
            }
            else
            {
                JobHelper.Push(() => DataManager.Instance.GetHandHelpNeeder().IsServerSyncing = false);
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    // 추천 친구 목록 가져오기
    public static void SendFriendRecommendationList()
    {
        // The reply's list goes straight to the widget, not into DataManager; if "Friend Recommend
        // Widget" is not found when the job runs, the list is dropped.
        NetworkManager.Instance.SendToTS(new FriendRecommendationListReq()).Ack<FriendRecommendationListAck>((_, context) =>
        {
            if (_.Result == FriendResult.Success)
            {
                JobHelper.Push(() =>
                {
                    FriendRecommendWidget widget = WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget");
                    if (widget != null)
                    {
                        // The list is set before UpdateRecommendFriends, so the refresh sees it.
                        widget.SetRecommendFriends(_.RecommendationList);
                        widget.UpdateRecommendFriends();
                    }
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    // 친구 검색
    public static void SendFriendSearch(long avatarId)
    {
        // Looks up one avatar by id; the result goes to the same widget as recommendations,
        // through SetSearchedFriends, and is dropped if the widget is not found.
        var c = NetworkManager.Instance.SendToTS(new FriendSearchReq() { AvatarId = avatarId });

        c.Ack<FriendSearchAck>((_, context) =>
        {
            if (_.Result == FriendResult.Success)
            {
                JobHelper.Push(() =>
                {
                    FriendRecommendWidget widget = WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget");
                    if (widget != null)
                    {
                        widget.SetSearchedFriends(_.FindFriend);
                        widget.UpdateRecommendFriends();
                    }
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }

    // 친구 추가
    public static void SendFriendAdd(long friendId, TWaitSprite uiWait = null, GOAction nextFun = null)
    {
        // The town id is read at send time for the log job, as in SendFarmCropWater.
        long townID = DataManager.Instance.GetTown().ID;
        NetworkManager.Instance.SendToTS(new FriendAddReq() { AvatarId = friendId }).Ack<FriendAddAck>((_, Context) =>
        {
            if (_.Result == FriendResult.Success)
            {
                // The friend change job gets the added friend's id and an empty string as its
                // third argument.
                JobHelper.PushIf(_.FriendChangeList, Jobs.ApplyFriendChanges(_.FriendChangeList, friendId, string.Empty));

                JobHelper.PushIf(_.MainQuestChangeList, () => Jobs.ApplyQuestChanges(_.MainQuestChangeList, false));

                JobHelper.Push(() =>
                {
                    FriendRecommendWidget widget = WidgetManager.Instance.GetWidget<FriendRecommendWidget>("Friend Recommend Widget");

                    if (widget != null)
                    {
                        // uiWait is stopped only when the widget is found and uiWait is not null;
                        // on failure, or when the widget is gone, this method does not stop it.
                        if (uiWait != null)
                            uiWait.Stop();

                        widget.UpdateRecommendFriends();
                    }
                });
                // nextFun runs only on success, pushed after the widget refresh job and before the
                // log job.
                JobHelper.PushIf(nextFun, () => nextFun.Do());
                JobHelper.Push(() => EventLogManager.Instance.OnFriendAdd(townID, friendId));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }
        });
    }


    // 친구 삭제
    public static void SendFriendRemove(long friendId, GOAction nextFun = null)
    {
        // Removal mirrors SendFriendAdd without quest changes, widget refresh or wait sprite;
        // nextFun runs only on success.
        NetworkManager.Instance.SendToTS(new FriendRemoveReq() { AvatarId = friendId }).Ack<FriendRemoveAck>((a, context) =>
        {
            if (a.Result == FriendResult.Success)
            {
                JobHelper.PushIf(a.FriendChangeList, Jobs.ApplyFriendChanges(a.FriendChangeList, friendId, string.Empty));
                JobHelper.PushIf(nextFun, () => nextFun.Do());
                JobHelper.Push(() => EventLogManager.Instance.OnFriendRemove(friendId));
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }
}
