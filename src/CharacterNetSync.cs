/*
 * Keeps peers informed of where the character on this GameObject is headed, by sending P2P
 * position moves and spawn messages. Each frame Update runs a small stage machine: world events
 * put it in Begin or End, Begin moves on to Update, and End drops back to Idle. In the Update
 * stage, every 0.2 s one tick either marks the state dirty, when the character's target has
 * drifted from the last saved values, or tries to send the pending change through HandleSync.
 * NotifySpawn takes a fresh baseline and sends a full spawn, with peer info and a spawn action
 * added when needed. A shared syncID counter tags every move and action.
 */
using System.Collections.Generic;

public class CharacterNetSync : UnityEngine.MonoBehaviour, EventListener {

	// Enums
	public enum SyncStage { Idle, Begin, Update, End }

	// Class members
	private CharacterBase character;
	/// <summary>
	/// UpdateStage does nothing until this many seconds of RealTime have passed since lastUpdate,
	/// so dirty checks and send attempts happen about five times per second at most.
	/// </summary>
	private const float SYNC_UPDATE_INTERVAL = 0.2f; //0.2f Flushの反応が遅くなるので0.2f必要です
	/// <summary>
	/// Minimum gap between unforced sends: HandleSync(false) needs more than this since lastSync,
	/// which SavePositionAndClearDirty and ClearDirty reset; FlushSync ignores it.
	/// </summary>
	private const float SYNC_SEND_INTERVAL = 1.0f; //つくも、ハウジングなどの最適化
	/// <summary>
	/// Starts Idle, and Update does nothing in Idle until OnMessage or SetStage changes the stage.
	/// </summary>
	private SyncStage syncStage = SyncStage.Idle;
	/// <summary>
	/// Path target captured when the Path flag is set; it becomes targetPosition when saved.
	/// </summary>
	UnityEngine.Vector2 pathTargetPosition;
	/// <summary>
	/// targetPosition, targetHeight and targetAngle hold the last saved (sent) state, and the
	/// character's live values are compared against them to decide dirtiness.
	/// </summary>
	UnityEngine.Vector2 targetPosition;
	float targetHeight;
	float targetAngle;
	float lastUpdate = 0.0f;
	float lastSync = 0.0f;
	bool enterWalkDistance = false; // 近づいてきたかどうかのフラグ
	/// <summary>
	/// Clear means nothing is pending; Position or Path chooses which source HasEnoughDifference
	/// and SavePositionAndClearDirty read.
	/// </summary>
	DirtyFlags dirtyFlag = DirtyFlags.Clear;
	AvatarData avatarData = null;
	/// <summary>
	/// Captured in NotifySpawn; while character.isOutdoor differs from it, UpdateStage stops, so no
	/// moves go out until a new spawn captures it again.
	/// </summary>
	bool isOutdoor;
	/// <summary>
	/// While true, UpdateStage is skipped and Update calls NotifySpawn, which sets it back to
	/// false.
	/// </summary>
	bool isTeleported;
	/// <summary>
	/// NextSyncID pre-increments, so the first issued ID is 1; GetCurrentSyncID reads the latest ID
	/// without advancing it.
	/// </summary>
	long syncID = 0u; //つくも、ハウジングなどの最適化 ID３つ目
	// Properties
	public SyncStage Stage { get { return syncStage; } }

	#region Unity Callbacks

	private void Start() {
		// Update returns early while character is null, so no syncing happens before Start.
		character = GetComponent<CharacterBase>();
		ManagerBase<WorldEventManager>.Instance.AddEventListener(this);
	}

	private void OnDestroy() {
		ManagerBase<WorldEventManager>.Instance.RemoveEventListener(this);
	}

	#endregion

	//つくも、ハウジングなどの最適化
	public long GetCurrentSyncID() {
		return syncID;
	}

	//つくも、ハウジングなどの最適化
	public long NextSyncID() {
		return ++syncID;
	}

	public bool OnMessage(EventBase msg) {
		// Only GAME_MODE_CHANGED and TOWN_CONFIGURED world events matter: Single mode requests End
		// (Idle on the next Update) and CoOp requests Begin (then Update); other modes leave the
		// stage as it is. Always returns false.
		if (msg is WorldEvent) {
			E_WORLD_EVENT msgType = (E_WORLD_EVENT)msg.MsgType;
			if (msgType == E_WORLD_EVENT.GAME_MODE_CHANGED || msgType == E_WORLD_EVENT.TOWN_CONFIGURED) {
				switch (GameManager.CurrentMode) {
				case GameMode.Single:
					SetStage(SyncStage.End);
					break;
				case GameMode.CoOp:
					SetStage(SyncStage.Begin);
					break;
				}
			}
		}
		return false;
	}

	public void SetStage(SyncStage stage) {
		syncStage = stage;
	}

	private void BeginStage() {
		// Begin lasts one Update call before sync ticks start.
		SetStage(SyncStage.Update);
	}

	private void UpdateStage() {
		if (isTeleported) return;
		// lastUpdate only moves when a tick passes, so with a tick at 1.0 s the next one runs at
		// 1.2 s or later.
		if (RealTime.time - lastUpdate < SYNC_UPDATE_INTERVAL) return;
		lastUpdate = RealTime.time;

		if (isOutdoor != character.isOutdoor) {
			return;
		}

		// A tick either detects a change (flag Clear) or tries to send one (flag set), never both,
		// so a send comes at least one tick after detection.
		if (dirtyFlag == DirtyFlags.Clear) {
			// 移動中・待機中ならDirty登録
			if (character.GetCurrentCharacterState() == E_CHARACTER_STATE.WALK || character.GetCurrentCharacterState() == E_CHARACTER_STATE.RUN ||
				character.GetCurrentCharacterState() == E_CHARACTER_STATE.IDLE ||
				character.GetCurrentCharacterState() == E_CHARACTER_STATE.ENTER_WARP ||
				character.GetCurrentCharacterState() == E_CHARACTER_STATE.FISHING_CASTING ||
				character.GetCurrentCharacterState() == E_CHARACTER_STATE.POND_FISHING_CAST) {
				// Path movement: any move of the path target beyond Epsilon from the saved
				// targetPosition marks Path.
				if (character.moveType == CharacterBase.MoveType.Path) {
					UnityEngine.Vector2 currentTargetPosition = character.GetPathTargetPosition();
					float dist = UnityEngine.Vector2.Distance(targetPosition, currentTargetPosition);
					if (dist > UnityEngine.Mathf.Epsilon) {
						// Path方式
						pathTargetPosition = currentTargetPosition;
						dirtyFlag = DirtyFlags.Path;
					}
				} else {
					// クライアント担当であれば通常方式
					if (character.DistanceToStop == 0.0f) {
						if (UnityEngine.Mathf.Abs(UnityEngine.Mathf.DeltaAngle(character.targetAngle, targetAngle)) > 30.0f ||
							UnityEngine.Vector2.SqrMagnitude(targetPosition - character.targetPosition) >= 0.0001f) {
							dirtyFlag = DirtyFlags.Position;
						}
					} else {
						dirtyFlag = DirtyFlags.Position;
					}
				}
			}
		} else {
			HandleSync(false);
		}
	}

	/// <summary>
	/// If the check fails, the flag stays set and the next tick retries. Without active friends the
	/// state is saved and cleared with nothing sent, so the baseline keeps up; in manual sync move
	/// mode it is saved but SendMove is skipped.
	/// </summary>
	private void HandleSync(bool forced) {
		if (dirtyFlag != DirtyFlags.Clear) {
			if (forced || (HasEnoughDifference() && RealTime.time - lastSync > SYNC_SEND_INTERVAL))
			{
				//フレンドがオフラインの場合は送信しない
				if (ManagerBase<AvatarManager>.Instance.HasActiveFriends()) {
					SavePositionAndClearDirty();
					if(!character.IsManualSyncMoveMode()) {
						SendMove();
					}
				}
				else {
					SavePositionAndClearDirty();
				}
			}
		}
	}

	private void SendMove() {
		// Runs after the save, so it sends the new saved position and angle under a fresh ID.
		NetworkHelper.P2P.SendPositionMove(NextSyncID(), targetPosition, targetAngle);
	}

	public void ClearDirty() {
		// Unlike SavePositionAndClearDirty, this copies the character's values whatever the flag
		// is.
		targetPosition = character.targetPosition;
		targetAngle = character.GetMoveTargetAngle();
		targetHeight = character.targetHeight;
		dirtyFlag = DirtyFlags.Clear;
		lastSync = RealTime.time;
	}

	private bool HasEnoughDifference() {
		// Send thresholds: Position needs a squared distance of at least 0.0001 or a turn of at
		// least 3 degrees; Path compares distance only. For example, saved (0,0) against a target
		// at (0.005,0.008) gives 0.000025+0.000064=0.000089, which is below 0.0001, so nothing is
		// sent unless the angle has moved 3 degrees. With the flag Clear, both values stay 0 and
		// the result is false.
		float sqrDist = 0.0f;
		float angle = 0.0f;
		float onGroundAngle = character.GetMoveTargetAngle();
		if (dirtyFlag == DirtyFlags.Position) {
			sqrDist = UnityEngine.Vector2.SqrMagnitude(targetPosition - character.targetPosition);
			angle = UnityEngine.Mathf.Abs(UnityEngine.Mathf.DeltaAngle(targetAngle, onGroundAngle));
		} else if (dirtyFlag == DirtyFlags.Path) {
			sqrDist = UnityEngine.Vector2.SqrMagnitude(targetPosition - pathTargetPosition);
			angle = 0.0f;
		}
		return sqrDist >= 0.0001f || angle >= 3.0f;
	}

	private void SavePositionAndClearDirty() {
		if (dirtyFlag == DirtyFlags.Position) {
			targetPosition = character.targetPosition;
			targetAngle = character.GetMoveTargetAngle();
			targetHeight = character.targetHeight;
		} else if (dirtyFlag == DirtyFlags.Path) {
			targetPosition = pathTargetPosition;
			targetAngle = character.GetMoveTargetAngle();
		}
		dirtyFlag = DirtyFlags.Clear;
		lastSync = RealTime.time;
	}

	public void FlushSync() {
		// Skips both the difference check and the interval; it does nothing if the flag is Clear.
		HandleSync(true);
	}

	public void DiscardSync() {
		// Takes the current values as the baseline without sending; with the flag Clear, only
		// lastSync is reset.
		SavePositionAndClearDirty();
	}

	private void EndStage() {
		SetStage(SyncStage.Idle);
	}

	/// <summary>
	/// For its own group ID, it marks every known peer location as informed and includes peer info
	/// if any was not; for another ID, it looks up that single location and returns without sending
	/// if none is found. peerInfo stays null when no peer needs it.
	/// </summary>
	public void NotifySpawn(int p2pGroupID) {
		isOutdoor = character.isOutdoor;
		isTeleported = false;
		// Forcing Position makes the save copy position, angle and height from the character.
		dirtyFlag = DirtyFlags.Position;
		SavePositionAndClearDirty();

		QuavaRix.PeerInfo peerInfo = null;
		bool needPeerInfo = false;

		// 自分ならば
		if (ManagerBase<DataManager>.Instance.GetP2PGroupID() == p2pGroupID) {
			Dictionary<Nettention.Proud.HostID, PeerLocation> peerLocs = ManagerBase<DataManager>.Instance.GetPeerLocations();
			foreach (KeyValuePair<Nettention.Proud.HostID, PeerLocation> p in peerLocs) {
				if (p.Value.informedMe == false) {
					needPeerInfo = true;
					p.Value.informedMe = true;
				}
			}
		} else {
			PeerLocation peerLoc;

			if (ManagerBase<DataManager>.Instance.GetPeerLocations().TryGetValue((Nettention.Proud.HostID)p2pGroupID, out peerLoc) == false) {
				return;
			}
			needPeerInfo = peerLoc.informedMe == false;
			peerLoc.informedMe = true;
		}

		if (needPeerInfo) {
			MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
			peerInfo = new QuavaRix.PeerInfo() {
				Nickname = myAvatar.Nickname,
				Gender = myAvatar.Appearence.Gender,
				Outfit = myAvatar.Appearence.GetAvatarOutfit(),
				LevelPoint = (short)myAvatar.Level,
				FameRef = myAvatar.FameRef
			};
		}

		QuavaRix.SpawnAction action = GetSpawnAction();

		// The spawn carries the world scene's interior ID type and ID together with the saved
		// position, height and angle.
		NetworkHelper.P2P.SendPositionSpawn(p2pGroupID, ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.idType, ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID.id,
			targetPosition, targetHeight, targetAngle, peerInfo, action /*つくも、ハウジングなどの最適化*/);
	}

	//つくも、ハウジングなどの最適化
	private QuavaRix.SpawnAction GetSpawnAction() {
        // Returns null when the state needs no extra data. Sit, lie and play routes are built only
        // if the occupied prop's parent Identity is a FieldDeco or Furniture with a nonzero ID,
        // and they are tagged with the current sync ID. Any other Identity type adds nothing.
        QuavaRix.SpawnAction spawnAction = null;
        // 座る、寝る、ポンドフィッシング姿勢（NetworkのRPCのみでStateを共有している障害ギミック）なら spawnActionにStateを設定する
        // ゲストへのプロパリングStateチェック（Query・Reply方式）のタイミングでは間に合わないことがある
        // ゲストはStateのロード中は待機モーションで待つ仕様である
        switch (character.GetCurrentCharacterState())
        {
            case E_CHARACTER_STATE.SIT_IDLE:
            case E_CHARACTER_STATE.SIT_START:
                {
                    Identity occupyingPropIdentity = character.occupyingProp != null ? character.occupyingProp.GetComponentInParent<Identity>() : null;
                    if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.FieldDeco && occupyingPropIdentity.instanceID.id != 0u)
                    {
                        spawnAction = new QuavaRix.SpawnAction();
                        spawnAction.FieldDecoSit = new QuavaRix.FieldDecoSitRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FieldDecoId = occupyingPropIdentity.instanceID.id };

                    }
                    else if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.Furniture && occupyingPropIdentity.instanceID.id != 0u)
                    {
                        spawnAction = new QuavaRix.SpawnAction();
                        spawnAction.FurnitureSit = new QuavaRix.FurnitureSitRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FurnitureId = occupyingPropIdentity.instanceID.id };
                    }
                    break;
                }
            case E_CHARACTER_STATE.PLAY_IDLE:
            case E_CHARACTER_STATE.PLAY_START:
                {
                    // Play routes are sent only for props whose play trait loops its idle.
                    if(character.occupyingProp != null && character.occupyingProp.GetComponent<TraitPropFXActorPlay>().loopIdle) 
                    {
                        Identity occupyingPropIdentity = character.occupyingProp.GetComponentInParent<Identity>();
                        if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.FieldDeco && occupyingPropIdentity.instanceID.id != 0u)
                        {
                            spawnAction = new QuavaRix.SpawnAction();
                            spawnAction.FieldDecoPlay = new QuavaRix.FieldDecoPlayRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FieldDecoId = occupyingPropIdentity.instanceID.id };

                        }
                        else if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.Furniture && occupyingPropIdentity.instanceID.id != 0u)
                        {
                            spawnAction = new QuavaRix.SpawnAction();
                            spawnAction.FurniturePlay = new QuavaRix.FurniturePlayRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FurnitureId = occupyingPropIdentity.instanceID.id };
                        }
                    }
                    break;
                }
            case E_CHARACTER_STATE.NPLAY_READY:
            case E_CHARACTER_STATE.NPLAY_HOLD:
            case E_CHARACTER_STATE.NPLAY_IDLE:
            case E_CHARACTER_STATE.NPLAY_START:
                {
                    if (character.occupyingProp != null && character.occupyingProp.GetComponent<TraitPropFXNActorPlay>().loopIdle)
                    {
                        Identity occupyingPropIdentity = character.occupyingProp.GetComponentInParent<Identity>();
                        if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.FieldDeco && occupyingPropIdentity.instanceID.id != 0u)
                        {
                            spawnAction = new QuavaRix.SpawnAction();
                            spawnAction.FieldDecoPlay = new QuavaRix.FieldDecoPlayRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FieldDecoId = occupyingPropIdentity.instanceID.id };

                        }
                        else if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.Furniture && occupyingPropIdentity.instanceID.id != 0u)
                        {
                            spawnAction = new QuavaRix.SpawnAction();
                            spawnAction.FurniturePlay = new QuavaRix.FurniturePlayRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FurnitureId = occupyingPropIdentity.instanceID.id };
                        }
                    }
                    break;
                }
            case E_CHARACTER_STATE.LIE_IDLE:
            case E_CHARACTER_STATE.LIE_START:
                {
                    Identity occupyingPropIdentity = character.occupyingProp != null ? character.occupyingProp.GetComponentInParent<Identity>() : null;
                    if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.FieldDeco && occupyingPropIdentity.instanceID.id != 0u)
                    {
                        spawnAction = new QuavaRix.SpawnAction();
                        spawnAction.FieldDecoLie = new QuavaRix.FieldDecoLieRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FieldDecoId = occupyingPropIdentity.instanceID.id };

                    }
                    else if (occupyingPropIdentity != null && occupyingPropIdentity.instanceID.idType == IdentifierType.Furniture && occupyingPropIdentity.instanceID.id != 0u)
                    {
                        spawnAction = new QuavaRix.SpawnAction();
                        spawnAction.FurnitureLie = new QuavaRix.FurnitureLieRoute() { SyncId = GetCurrentSyncID(), ActorId = character.identity.instanceID.id, FurnitureId = occupyingPropIdentity.instanceID.id };
                    }
                    break;
                }
            case E_CHARACTER_STATE.POND_FISHING_CAST:
            case E_CHARACTER_STATE.POND_FISHING_HOLD:
            case E_CHARACTER_STATE.POND_FISHING_RELEASE:
            case E_CHARACTER_STATE.POND_FISHING_PULL:
                {
                    // Pond fishing is included only while that UI state is active and it returns a
                    // cast payload.
                    if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.PondFishing)
                    {
                        UIStatePondFishing uiPondFishing = ManagerBase<UIManager>.Instance.GetUIStateBase() as UIStatePondFishing;
                        QuavaRix.PondFishingRoute payload = uiPondFishing.GetCastPayload();
                        if(payload != null) {
                            payload.SyncId = GetCurrentSyncID();
                            spawnAction = new QuavaRix.SpawnAction();
                            spawnAction.PondFishingCast = payload;
                        }
                    }
                    break;
                }
        }

        // ゲスト課金フリーズ対策：スウィングギミック中
        if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.GUIView) {
            // Unlike the routes above, this takes NextSyncID, which advances the counter, and it
            // is merged into any action already built.
            QuavaRix.UpdateStateRoute payload = new QuavaRix.UpdateStateRoute() { SyncId = NextSyncID(), UIState = UIState.GUIView.ToString() };
            if (spawnAction == null) {
                spawnAction = new QuavaRix.SpawnAction();
            }
            spawnAction.UpdateState = payload;
        }

        return spawnAction;
    }

	#region Sequence State Logic

	void Update() {

		// 1. 最初、何も無視しない。当然、自分のキャラクターは同期されないといけない。
		if (character == null) return; // 初期化完了していないなら帰る
		// Sync is suspended while riding or while the UI disallows net move sync; the stage, dirty
		// flag and teleport flag then stay as they are.
		if (character.onRiding == true) return; // 馬に乗っているならおさらば // まず、馬の同期処理ができない
		if (ManagerBase<UIManager>.Instance.IsAllowNetMoveSync() == false) return; // なんか知らんけど、UIStateが操作禁止なら帰る（おそらく会話時）

		switch (syncStage) {
			case SyncStage.Begin:
				BeginStage();
				break;
			case SyncStage.Update:
				UpdateStage();
				break;
			case SyncStage.End:
				EndStage();
				break;
		}

		if (isTeleported) {
			// NotifySpawn clears isTeleported before any early return, so this runs once per
			// teleport.
			NotifySpawn(ManagerBase<DataManager>.Instance.GetP2PGroupID());
		}

	}

	#endregion

	// Nested types
	enum DirtyFlags {
		/// <summary>
		/// Clear is 0, so a default DirtyFlags value counts as nothing pending.
		/// </summary>
		Clear, Position = 1, Path = 2
	}
}
