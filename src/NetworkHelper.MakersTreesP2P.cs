/*
 * Sends specialty maker and fruit tree requests to the TS socket, and handles each typed
 * acknowledgement by queuing follow-up work through JobHelper. That work applies the server's
 * change lists, shows a warning or the storage-full UI, logs an event and then runs the caller's
 * continuation. Each callback checks for OK first, sends some result codes to their own handlers
 * and turns the rest into a warning. No method waits for its ack, so every effect happens later,
 * inside the ack callback. The nested P2P class sends route messages that expect no ack, each
 * carrying the local avatar ID. Most go to the local P2P group with reliable delivery.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using QuavaRix;
using Blueprint = QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;


/// <summary>
/// 网路操作的帮助
/// 一些高层次的网路操作函式在这边进行处理
/// </summary>
public static partial class NetworkHelper
{
    #region Specialty Maker
    //Confirm
    public static void SendSpecialtyMakerHanderConfirm(int specialtyNo, int specialtyMakerRefID, long handerID, bool handerAccept, GOAction nextFun)
    {
        // The request carries only the maker number and the accept flag; specialtyMakerRefID and
        // handerID are used only by the event log inside the callback.
        ManagerBase<NetworkManager>.Instance.SendToTS(new SpecialtyMakerHanderConfirmReq
        {
            SpecialtyMakerNo = specialtyNo,
            HanderAccept = handerAccept
        }).Ack<SpecialtyMakerHanderConfirmAck>((a, context) =>
        {
            // Change application and logging happen only on OK; any other result becomes a warning
            // built from the enum name and the ack.
            if (a.Result == global::QuavaRix.SpecialtyResult.OK)
            {
                // The change list is both the PushIf condition and the input to the change job, so
                // the job is queued based on that list.
                JobHelper.PushIf(a.SpecialtyMakerChangeList,                    
                    Jobs.ApplySpecialtyMakerChange(a.SpecialtyMakerChangeList));

                JobHelper.Push(() =>
                {
                    // The log call is wrapped in a job, so it goes through the queue after the
                    // change job rather than running straight from the callback.
                    ManagerBase<EventLogManager>.Instance.OnSpecialtyMakerHanderConfirm(specialtyMakerRefID, handerID, handerAccept);
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            // The continuation is queued whatever the result, so the caller resumes after success
            // and failure alike.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    //SpecialtyMakerCollect
    public static void SendSpecialtyMakerCollect(int specialtyNo, int specialtyMakerRefID, Vector3 position, Core.Action nextFun)
    {
        // Only the maker number is sent; the position and ref ID are kept for the pickup effect
        // and the log in the callback.
        ManagerBase<NetworkManager>.Instance.SendToTS(new SpecialtyMakerCollectReq
        {
            SpecialtyMakerNo = specialtyNo,
        }).Ack<SpecialtyMakerCollectAck>((a, context) =>
        {
            if (a.Result == global::QuavaRix.SpecialtyResult.OK)
            {
                // Level, silo, barn and ticket changes go into one AssetArgs; the same object
                // feeds both the field pickup job and the event log.
                var assetArgs = AssetArgs.New().Set(a.LevelChangeList).Set(a.SiloChangeList).Set(a.BarnChangeList).Set(a.TicketChangeList);

                // Assets are acquired at the position the caller passed, with 0f as the second
                // argument (fruit picking passes 1f).
                JobHelper.Push(Jobs.AcquireAssetsInField(position, 0f, assetArgs));

                JobHelper.PushIf(a.SpecialtyMakerChangeList,
                    Jobs.ApplySpecialtyMakerChange(a.SpecialtyMakerChangeList));

                JobHelper.Push(() =>
                {
                    ManagerBase<EventLogManager>.Instance.OnSpecialtyMakerCollect(specialtyMakerRefID, assetArgs);
                });
            }

            else if (a.Result == SpecialtyResult.OverflowStorage)
            {
                // OverflowStorage shows the barn storage-full UI instead of a generic warning, and
                // no change list is applied.
                JobHelper.Push(() => ManagerBase<UIManager>.Instance.StorageFull(Blueprint.StuffType.Barn));
            }

            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            // Here nextFun is pushed directly without a PushIf guard, unlike the GOAction
            // continuations in this class.
            JobHelper.Push(nextFun);
        });
    }
    
    //Avatar Specialty maker hand cool time skip
    public static void SendAvatarSpecialtyMakerHandCoolTimeSkip(int costCrystal, GOAction nextFun)
    {
        // Only the crystal cost is sent; the reply carries the new hand info and the money
        // changes.
        ManagerBase<NetworkManager>.Instance.SendToTS(new AvatarSpecialtyMakerHandCoolTimeSkipReq
        {
            CostCrystal = costCrystal,
            
        }).Ack<AvatarSpecialtyMakerHandCoolTimeSkipAck>((_, context) =>
        {
            // `_` is the ack object here, not a discard, and every field below is read from it.
            if (_.Result == global::QuavaRix.SpecialtyResult.OK)
            {
                // Hand info is applied with Push on every OK, while the money change goes through
                // PushIf.
                JobHelper.Push(Jobs.ApplySpecialtyHandInfo(_.HandInfo));

                JobHelper.PushIf(_.MoneyChangeList,
                    Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));

                JobHelper.Push(() =>
                {
                    // The log receives the money change list from the ack, not the costCrystal
                    // argument.
                    ManagerBase<EventLogManager>.Instance.OnSpecialtyMakerHandCoolTimeSkip(_.MoneyChangeList);
                });
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // nextFun is queued on every result, after either the success jobs or the warning.
            JobHelper.PushIf(nextFun, () => nextFun.Do());
        });
    }

    //Upgrade
    public static void SendSpecialtyMakerUpgrade(int specialtyNo, GOAction ackHandler, GOAction successHandler)
    {
        // Two continuations: successHandler only on OK, ackHandler on every result.
        ManagerBase<NetworkManager>.Instance.SendToTS(new SpecialtyMakerUpgradeReq
        {
            SpecialtyMakerNo = specialtyNo,
        }).Ack<SpecialtyMakerUpgradeAck>((a, context) =>
        {
            if (a.Result == global::QuavaRix.SpecialtyResult.OK)
            {
                // Only barn changes go into the bundle, and they are applied directly rather than
                // through the field acquisition used by collect and pick.
                var assetArgs = AssetArgs.New().Set(a.BarnChangeList);
                JobHelper.Push(Jobs.ApplyAssets(assetArgs));

                JobHelper.PushIf(a.SpecialtyMakerChangeList,
                    Jobs.ApplySpecialtyMakerChange(a.SpecialtyMakerChangeList));
                // Field point changes are applied only when the ack has them.
                JobHelper.PushIf(a.FieldPointChangeList, Jobs.ApplyTownFieldPointChanges(a.FieldPointChangeList));

                // Queued after the change jobs, so the success handler follows the upgrade's data
                // changes in the queue.
                JobHelper.PushIf(successHandler, () => successHandler.Do());
            }            

            else
            {
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }

            // On OK this is pushed after successHandler; on failure it follows the warning.
            JobHelper.PushIf(ackHandler, () => ackHandler.Do());
        });
    }
    #endregion

    #region Fruit 
    //Add
    public static void SendTreeAdd(int treeRef, QuavaRix.GrPos pos, GOAction nextFun)
    {
        // The tree reference and grid position go to the server; the new tree's data comes back in
        // TreeChangeList.
        ManagerBase<NetworkManager>.Instance.SendToTS(new TreeAddReq
        {
            TreeRef = treeRef,
            Pos = pos,
        }).Ack<TreeAddAck>((_, context) =>
        {
            if (_.Result == TreeResult.OK)
            {
                // The tree and money changes are each queued only when their list is present.
                JobHelper.PushIf(_.TreeChangeList, Jobs.ApplyTreeChange(_.TreeChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));

                JobHelper.Push(() => {
                    // The log uses the caller's treeRef together with the money changes from the
                    // ack.
                    ManagerBase<EventLogManager>.Instance.OnTreeAdd(treeRef, _.MoneyChangeList);
                });
            } 

            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // nextFun is pushed on every result, after the success or warning jobs.
            JobHelper.Push(nextFun);
        });
    }

    //Pick
    public static void SendTreePickFruit(List<int> targetList, Core.Action<TreeFruitCollectAck> ackHandler)
    {
        // One request collects from every tree number in the list at once.
        ManagerBase<NetworkManager>.Instance.SendToTS(new TreeFruitCollectReq
        {
            TreeNoList = targetList,
        }).Ack<TreeFruitCollectAck>((_, context) =>
        {
            if (_.Result == TreeResult.OK)
            {
                // Bingo, quest and achievement changes are each queued only when present.
                JobHelper.PushIf(_.BingoChangeList, Jobs.ApplyBingoChange(_.BingoChangeList));
                
                // Quest changes are wrapped in a lambda, unlike the other change jobs here, which
                // are passed in directly.
                JobHelper.PushIf(_.MainQuestChangeList, () => { Jobs.ApplyQuestChanges(_.MainQuestChangeList); });
                
                JobHelper.PushIf(_.AchievementChangeList, Jobs.ApplyAchievementChange(_.AchievementChangeList));

                // Unlike collect, this bundle takes skill changes instead of ticket changes.
                AssetArgs assetArgs = AssetArgs.New().Set(_.LevelChangeList).Set(_.SiloChangeList).Set(_.BarnChangeList).Set(_.SkillChangeList);

                // Acquisition is queued only for a non-empty bundle, at the player's position read
                // when the callback runs, with 1f and true as extra arguments.
                JobHelper.PushIf(!assetArgs.IsEmpty(), Jobs.AcquireAssetsInField(PlayerHelper.GetPlayer().transform.position, 1f, assetArgs, true));

                JobHelper.Push(() => {
                    // The same bundle as the acquisition is logged, even when it is empty.
                    ManagerBase<EventLogManager>.Instance.OnTreePickFruit(assetArgs);
                });
            }

            else if (_.Result == TreeResult.OverflowStorage)
            {
                // Storage overflow shows the barn storage-full UI, as in specialty maker collect.
                JobHelper.Push(() => ManagerBase<UIManager>.Instance.StorageFull(Blueprint.StuffType.Barn));
            }

            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // The caller gets the raw ack on every result and can inspect Result itself.
            JobHelper.PushIf(ackHandler, () => ackHandler(_));
        });
    }

    //Move
    public static void SendTreeMove(int treeNo, GrPos pos)
    {
        // The send job is kept in a variable before Ack is attached; there is no continuation
        // parameter, so the caller is not told when the ack arrives.
        var job = ManagerBase<NetworkManager>.Instance.SendToTS(new TreeMoveReq
        {
            TreeNo = treeNo,
            Pos = pos,
        });

        job.Ack<TreeMoveAck>((a, context) =>
        {
            if (a.Result == global::QuavaRix.TreeResult.OK)
            {
                // Only the tree change list is applied; no money or log step follows a move.
                JobHelper.PushIf(a.TreeChangeList, Jobs.ApplyTreeChange(a.TreeChangeList));
            }
            else
            {
                // A failed move only shows a warning; the caller's local tree position is not
                // touched here.
                JobHelper.Push(Jobs.WarningMessage(a.Result.ToString(), a));
            }
        });
    }

    //BearNow
    public static void SendTreeFruitBearNow(int treeNo, int crystalSum, TreeController data, GOAction underflowCrystalHandler)
    {
        // The controller is locked before the send and unlocked by the job queued at the end of
        // the callback, so it stays locked until the ack is handled.
        data.Locked = true;

        ManagerBase<NetworkManager>.Instance.SendToTS(new TreeFruitBearNowReq
        {
            TreeNo = treeNo,
            CostCrystalSum = crystalSum,
        }).Ack<TreeFruitBearNowAck>((_, context) =>
        {
            if (_.Result == TreeResult.OK)
            {
                // Tree and money changes are each queued only when present.
                JobHelper.PushIf(_.TreeChangeList, Jobs.ApplyTreeChange(_.TreeChangeList));
                JobHelper.PushIf(_.MoneyChangeList, Jobs.ApplyAvatarMoneyChange(_.MoneyChangeList));

                JobHelper.Push(() =>
                {
                    // Logged through the generic money-change event, tagged with the
                    // TreeFruitBearNow source.
                    ManagerBase<EventLogManager>.Instance.OnMoneyChanged(EventSources.TreeFruitBearNow, _.MoneyChangeList);
                });
            }
            else if (_.Result == TreeResult.UnderflowCrystal)
            {
                // UnderflowCrystal goes to the caller's handler instead of a warning, and only
                // when that handler is set.
                JobHelper.PushIf(underflowCrystalHandler, () => underflowCrystalHandler.Do());
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // The unlock is queued on every result, after the branch's own jobs.
            JobHelper.Push(() =>
            {
                data.Locked = false;
            });
        });
    }

    //Remove
    public static void SendTreeRemove(List<int> treeNoList, List<int> treeRefList, Core.Action<TreeRemoveAck> ackHandler)
    {
        // Only tree numbers are sent; treeRefList is not used in the request or the callback.
        ManagerBase<NetworkManager>.Instance.SendToTS(new TreeRemoveReq
        {
            TreeNoList = treeNoList,
        }).Ack<TreeRemoveAck>((_, context) =>
        {
            // On OK nothing is queued here, so the caller's ackHandler is the only follow-up.
            if (_.Result == TreeResult.OK)
            {
            }
            else
            {
                JobHelper.Push(Jobs.WarningMessage(_.Result.ToString(), _));
            }

            // ackHandler receives the ack on every result.
            JobHelper.PushIf(ackHandler, () => ackHandler(_));
        });
    }
    #endregion

    #region P2P
    /// <summary>
    /// Route messages sent through SendRouteTo on the TS socket type; none of them registers an
    /// ack.
    /// </summary>
    public static class P2P
    {
        //Position
        public static void SendPositionSpawn(int p2pGroupID, IdentifierType interiorType, long buildingId, Vector2 targetPosition, float targetHeight, float targetAngle, PeerInfo peerInfo, SpawnAction action)
        {
            // Only spawn takes the group ID as a parameter. Broadcast is true only when it matches
            // the local group: with a local group of 5, target 5 gives true and target 7 gives
            // false.
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, p2pGroupID, new PositionSpawnRoute
            {
                //From
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),

                //To
                Broadcast = p2pGroupID == ManagerBase<DataManager>.Instance.GetP2PGroupID(),

                InteriorType = (int)interiorType,
                HouseId = buildingId,
                CurPos = new Vector2f { X = targetPosition.x, Y = targetPosition.y },
                CurHeight = targetHeight,
                CurAngle = targetAngle,
                PeerInfo = peerInfo,
                Action = action,
            }, P2POption.ReliableSend);
        }

        /// <summary>
        /// Move is sent with UnreliableSend, unlike spawn and the action routes, which use
        /// ReliableSend.
        /// </summary>
        public static void SendPositionMove(long syncID, Vector2 targetPosition, float targetAngle)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new PositionMoveRoute
            {
                //From
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,

                //To
                TarPos = new Vector2f { X = targetPosition.x, Y = targetPosition.y },
                TarAngle = targetAngle,
            }, P2POption.UnreliableSend);
        }

        //Emotion
        public static void SendEmotion(int emotionRefID, long acteeID, Vector2 acteePos)
        {
            // The emotion ref is cast to short, so it must fit that range; the angle is read from
            // the player character when the message is sent.
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new EmotionRoute
            {
                //From
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                EmotionRef = (short)emotionRefID,
                Angle = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().currentAngle,

                //To
                ActeeID = acteeID,
                ActeePos = new Vector2f { X = acteePos.x, Y = acteePos.y },
            }, P2POption.ReliableSend);
        }

        //PointAction Sit
        public static void SendFurnitureSit(long syncID, long furnitureID)
        {
            // Sit, lie and play each have one route per target kind (furniture, field deco,
            // facility), each pairing the sync ID with that target's ID.
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FurnitureSitRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FurnitureId = furnitureID,
            }, P2POption.ReliableSend);
        }

        public static void SendFieldDecoSit(long syncID, long fieldDecoID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FieldDecoSitRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID, 
                FieldDecoId = fieldDecoID,
            }, P2POption.ReliableSend);
        }

        public static void SendFacilitySit(long syncID, long facilityID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FacilitySitRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FacilityId = facilityID,
            }, P2POption.ReliableSend);
        }

        /// <summary>
        /// Unsit carries a direction but no target ID.
        /// </summary>
        public static void SendUnsit(long syncID, PropActionPointDirection direction)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new UnsitRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                Direction = direction,
            }, P2POption.ReliableSend);
        }

        //PointAction Lie
        public static void SendFurnitureLie(long syncID, long furnitureID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FurnitureLieRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FurnitureId = furnitureID,
            }, P2POption.ReliableSend);
        }

        public static void SendFieldDecoLie(long syncID, long fieldDecoID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FieldDecoLieRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FieldDecoId = fieldDecoID,
            }, P2POption.ReliableSend);
        }

        public static void SendFacilityLie(long syncID, long facilityID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FacilityLieRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FacilityId = facilityID,
            }, P2POption.ReliableSend);
        }

        /// <summary>
        /// Unlie mirrors unsit: sync ID and direction only.
        /// </summary>
        public static void SendUnlie(long syncID, PropActionPointDirection direction)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new UnlieRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                Direction = direction,
            }, P2POption.ReliableSend);
        }

        //PointAction Play
        public static void SendFurniturePlay(long syncID, long furnitureID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FurniturePlayRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FurnitureId = furnitureID,
            }, P2POption.ReliableSend);
        }

        public static void SendFieldDecoPlay(long syncID, long fieldDecoID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FieldDecoPlayRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FieldDecoId = fieldDecoID,
            }, P2POption.ReliableSend);
        }

        public static void SendFacilityPlay(long syncID, long facilityID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FacilityPlayRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FacilityId = facilityID,
            }, P2POption.ReliableSend);
        }

        /// <summary>
        /// The dice routes add the caller's number to the sync ID and the target ID.
        /// </summary>
        public static void SendFurnitureDice(long syncID, long furnitureID, int number)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FurnitureDiceRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FurnitureId = furnitureID,
                Number = number,
            }, P2POption.ReliableSend);
        }

        public static void SendFieldDecoDice(long syncID, long fieldDecoID, int number)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FieldDecoDiceRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FieldDecoId = fieldDecoID,
                Number = number,
            }, P2POption.ReliableSend);
        }

        public static void SendFacilityDice(long syncID, long facilityID, int number)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new FacilityDiceRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                FacilityId = facilityID,
                Number = number,
            }, P2POption.ReliableSend);
        }

        /// <summary>
        /// Unplay carries only the actor and sync IDs, with no target or direction.
        /// </summary>
        public static void SendUnplay(long syncID)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new UnplayRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
            }, P2POption.ReliableSend);
        }

        //PondFishing
        public static PondFishingRoute SendPondFishingCast(long syncID, string characterState, int fishRef, int fishSize, Vector2 currentPos, Vector2 corkPos)
        {
            // The route is built first so that it can be returned to the caller after sending,
            // with the positions already converted.
            var route = new PondFishingRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                CharacterState = characterState,
                FishRef = fishRef,
                FishSize = fishSize,
                CurPos = currentPos.ToProtocolVector2(),
                CorkPos = corkPos.ToProtocolVector2(),
            };

            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), 
                route, P2POption.ReliableSend);

            return route;
        }

        /// <summary>
        /// This variant sends no positions; fishRef and fishSize default to 0.
        /// </summary>
        public static void SendPondFishing(long syncID, string characterState, int fishRef = 0, int fishSize = 0)
        {
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new PondFishingRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                CharacterState = characterState,
                FishRef = fishRef,
                FishSize = fishSize,
            }, P2POption.ReliableSend);
        }

        //Update State
        public static void SendUpdateUIState(long syncID, UIState state)
        {
            // The UI state is sent as its enum name through ToString, with unreliable delivery.
            ManagerBase<NetworkManager>.Instance.SendRouteTo(TSocketType.TS, ManagerBase<DataManager>.Instance.GetP2PGroupID(), new UpdateStateRoute
            {
                ActorId = ManagerBase<DataManager>.Instance.GetMyAvatarID(),
                SyncId = syncID,
                UIState = state.ToString(),
            }, P2POption.UnreliableSend);
        }
    }
    #endregion
}
