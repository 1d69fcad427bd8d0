using UnityEngine;
using System;
using System.Collections;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Drives one pond-fishing attempt: cast, wait for a bite, then a reel phase where holding Pull
/// drains fish HP and raises tension. HP reaching 0 is a catch; tension reaching 100 is a miss.
/// </summary>
public class UIStatePondFishing : UIStateBase
{
	/// <summary>
	/// Ticket reference sent with the end and missed reports when auto mode is on; manual play
	/// sends 0 in that slot.
	/// </summary>
	private const int autoFishingTicketRef = 3003;

	private GameObject fishingSpotFX;
	private Vector3 pondFishSpawnPoint;
	private int pondFishRef;
	private int pondFishSize;
	private PondFishingRoute castPayload;
	private DateTime fishingStartedAt;
	/// <summary>
	/// Starts at 1 rather than 0; the reel phase moves it between 0 and 100 from here.
	/// </summary>
	private float tension = 1.0f;
	private bool isCatched = false;
	private float fishHealthFullTime;
	private bool isAutoMode;
	private bool isForceQuit;
	private bool isGuideMode = true;

	public UIStatePondFishing(GameObject fishingSpotFX, Vector3 spawnPoint, bool isGuideMode = false, bool isAutoMode = false) : base(UIState.PondFishing)
	{
		this.fishingSpotFX = fishingSpotFX;
		this.pondFishSpawnPoint = spawnPoint;
		this.isGuideMode = isGuideMode;
		this.isAutoMode = isAutoMode;
	}

	/// <summary>
	/// Null until the server answers the play-begin request, and set back to null once the reel
	/// phase ends.
	/// </summary>
	public PondFishingRoute GetCastPayload()
	{
		return this.castPayload;
	}

	public override void Enter()
	{
		base.Enter();

		// 대사창 숨김
		ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");

		// HUD 축소
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkExceptTop(true, this.isAutoMode);

		ManagerBase<UIManager>.Instance.HideSideWidgets(false, this.isAutoMode);

		ManagerBase<DialogManager>.Instance.ResetRangeEvents();

		if (!this.isGuideMode)
			ManagerBase<WidgetManager>.Instance.ShowWidget("Pond Fishing Rank Board Widget");
	}

	public override void Leave()
	{
		base.Leave();
		// Runs on every exit, including the catch path. EndFishing does work only when isCatched
		// is false, so a miss, timeout or forced exit is reported and cleaned up here.
		EndFishing();

		// 낚시 기록 숨김
		ManagerBase<WidgetManager>.Instance.HideWidget("Pond Fishing Best Widget");

		// 낚시 당기기/놔주기 위젯 숨김
		ManagerBase<WidgetManager>.Instance.HideWidget("Pond Fishing Reel Widget");
		
		// 낚시 HP 위젯 숨김
		ManagerBase<WidgetManager>.Instance.HideWidget("Pond Fishing HP Widget");

		// 연못낚시 위젯 숨김
		ManagerBase<WidgetManager>.Instance.HideWidget("Pond Fishing Widget");

		ManagerBase<WidgetManager>.Instance.HideWidget("Pond Fishing Rank Board Widget");
	}
	
	public override IEnumerator Run()
	{
		int NibbleTimeMin      = BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingNibbleTimeMin);
		int NibbleTimeMax      = BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingNibbleTimeMax);
		int FishHealth         = BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingFishHealth);
		int FishHealthDecrease = BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingFishHealthDecrease);
		int FishHealthIncrease = BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingFishHealthIncrease);
		int FishTensionIncrease = BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingFishTensionIncrease);

		int FishHPFullMaxTime = BlueprintStorage.Instance.GetConstantInt(ConstantType.PondFishingFishHealthFullTimeOut);

		// 주인공에게 낚시찌를 들게 하고 스냅
		PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		playerCharacter.TurnTo(fishingSpotFX.transform.position,
			() =>
			{
				playerCharacter.ChangeState(new CharacterStatePondFishingCast());
			},
			() =>
			{
				playerCharacter.ChangeState(new CharacterStatePondFishingCast());
			});
		
		// idle 상태에 도달할 때까지 기다림
		for (; playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.TURN; )
			yield return null;
		
		for (; playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.POND_FISHING_CAST; )
			yield return null;

		// Fishing time is counted from the moment the cast animation ends, not from Enter; both
		// end and missed reports send the elapsed whole seconds.
		fishingStartedAt = DateTime.Now;

		// 바늘을 드랍 시킴
		playerCharacter.pondFishingrod.DropCork(fishingSpotFX.transform.position, fishingSpotFX);

		// Outside guide mode the fish comes from the server callback, so pondFishRef stays 0 until
		// the reply arrives. If the request fails, the state is left.
		if (!isGuideMode)
		{
			// @서버 새로운 물고기 정보 요구 했을 때 답이 오면 물고기 오브젝트 생성
			NetworkHelper.SendPondFishingPlayBegin
			(
				0,
				GOAction<int, int>.New(GetUIStateHostage()).OnLive((int fishRef, int fishSize) =>
				{
					// 생성 위치
					playerCharacter.pondFishingrod.AttachFishObject(fishRef, this.pondFishSpawnPoint);

					this.pondFishRef = fishRef;
					this.pondFishSize = fishSize;

					if (GameManager.CurrentMode == GameMode.CoOp)
					{
						CharacterNetSync sync = playerCharacter.GetComponent<CharacterNetSync>();
						// 잠금 정보 공유(코옵 모드에서만)
						this.castPayload = NetworkHelper.P2P.SendPondFishingCast
						(
							sync.NextSyncID(),
							E_CHARACTER_STATE.POND_FISHING_CAST.ToString(),
							this.pondFishRef,
							this.pondFishSize,
							playerCharacter.currentPosition,
							MathFunctions.GetLogicPosByPhysicPos(true, fishingSpotFX.transform.position)
						);
					}
					else
					{
						this.castPayload = new PondFishingRoute()
						{
							ActorId = playerCharacter.identity.instanceID.id,
							CharacterState = E_CHARACTER_STATE.POND_FISHING_CAST.ToString(),
							FishRef = this.pondFishRef,
							FishSize = this.pondFishSize,
							CurPos = playerCharacter.currentPosition.ToProtocolVector2(),
							CorkPos = MathFunctions.GetLogicPosByPhysicPos(true, fishingSpotFX.transform.position).ToProtocolVector2()
						};
					}
				}),

				GOAction.New(GetUIStateHostage()).OnLive(() =>
				{
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
				})
			);

		}
		else
		{
			// Guide mode uses a fixed fish and size and never contacts the server.
			playerCharacter.pondFishingrod.AttachFishObject(15000, this.pondFishSpawnPoint);
			this.pondFishRef = 15000;
			this.pondFishSize = 1500;
		}

		if(!isGuideMode)
		ManagerBase<WidgetManager>.Instance.ShowWidget("Pond Fishing Best Widget");

		PondFishingReelWidget reelWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Pond Fishing Reel Widget") as PondFishingReelWidget;
		if (this.isAutoMode)
			reelWidget.HideReel();

		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Floating Pond Message") == true)
		{
			FloatingPondMessage widget = ManagerBase<WidgetManager>.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
			if (widget != null)
			{
				widget.ShowAutoButton(this.isAutoMode);
				widget.Hide(PondAlertMessageType.Wait);
			}
		}

		// 물고기가 주변에 올 때까지 기다림
		for (; playerCharacter.pondFishingrod == null || playerCharacter.pondFishingrod.IsFishAround() == false; )
		{
			yield return null;
		}

		PondFishObject fish = playerCharacter.pondFishingrod.GetFishObject();

		// 물고기 체력은 100%일 때 이벤트를 입력 받지 않는 상태를 1분간 지속하면 자동 종료
		this.fishHealthFullTime = 0.0f;

		PondFishingHPWidget fishingHPWidget = null;

		// Full HP scales with fish size over 1000; for example size 1500 with FishHealth 10 gives
		// 15 HP.
		float fullHp = ((float)this.pondFishSize / 1000.0f) * FishHealth;
		
		float hp = fullHp;

		// Bite loop: every round waits a random NibbleTimeMin..NibbleTimeMax seconds (both ends
		// inclusive, because of the +1 on the int Range) before the fish bites. It leaves when the
		// reel widget is no longer Idle or the character leaves the hold state.
		for (; playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.POND_FISHING_HOLD;)
		{
			// 물고기
			if (reelWidget.state != PondFishingReelWidget.ReelState.Undefined)
			{
				break;
			}
			if (fish.GetCurrentPondFishState() != E_POND_FISH_STATE.RUN_AROUND)
				fish.ChangeState(new PondFishStateRunAround());

			int waitSec = UnityEngine.Random.Range(NibbleTimeMin, NibbleTimeMax + 1);
			yield return new StateWaitForSeconds(waitSec);
			fish.ChangeState(new PondFishStateBite(false));
			for (;fish.GetCurrentPondFishState()==E_POND_FISH_STATE.BITE;)
				yield return null;
			if (fish.GetCurrentPondFishState() == E_POND_FISH_STATE.SHAKE)
			{
				// HP 위젯 보여주기
				// HP, Tension 초기화
				fishingHPWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("Pond Fishing HP Widget") as PondFishingHPWidget;
				fishingHPWidget.FillHP(hp / fullHp);
				// The tension gauge starts full on the widget, separate from the tension field.
				fishingHPWidget.FillTension(1f); // 입질 후 3단계 반응 방식의 경우 장력 초기값이 최대값이여야 함.
				fishingHPWidget.SetFishResist(false);
				if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Floating Pond Message") == true)
				{
					FloatingPondMessage widget = ManagerBase<WidgetManager>.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
					if (widget != null)
					{
						PondAlertMessageType curType = widget.GetPondAlertMsgType();

						if (curType != PondAlertMessageType.Pull && curType != PondAlertMessageType.Release)
							widget.Play(PondAlertMessageType.Release, "PondFishing_Alert_Success");
					}
				}
			}
			// While the fish shakes, auto mode presses the wheel for the player. Outside guide
			// mode, waiting FishHPFullMaxTime seconds of real time without pulling ends the
			// attempt.
			for (;fish.GetCurrentPondFishState()==E_POND_FISH_STATE.SHAKE;)
			{
				if (playerCharacter.pondFishingrod.CanPressWheel() == true)
				{
					if(isAutoMode)
						reelWidget.OnPressWheel();
				}
				if (playerCharacter.GetCurrentCharacterState() == E_CHARACTER_STATE.POND_FISHING_PULL)
					break;

				yield return null;
				
				fishHealthFullTime += RealTime.deltaTime;
				if (!isGuideMode && fishHealthFullTime >= FishHPFullMaxTime)
				{
					ManagerBase<UIManager>.Instance.ChangeToBasicState();
					yield break;
				}
			}
		}
		// No bite reached SHAKE, so no fish is hooked: the attempt ends as a miss.
		if (fishingHPWidget == null)
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
			yield break;
		}
		// Reused below as the idle timer for the reel phase.
		this.fishHealthFullTime = 0;

		fish.ChangeState(new PondFishStateNotResist());

		// 코드 변경하며 오류발생 가능성이 있기에 fail-safe 코드 추가.
		PondFishingContestData pondFishing = ManagerBase<DataManager>.Instance.GetTown().FishingContest;
		// Reel phase runs only while the fishing contest is still open, or always in guide mode.
		// If the contest closes or its data is null, the loop ends with isCatched still false.
		for (; isGuideMode || pondFishing != null && pondFishing.WillCloseAt > ManagerBase<NetworkManager>.Instance.Now; )
		{
			yield return null;

			// The idle timeout counts only while HP sits exactly at full, meaning the player has
			// not pulled yet. Any drop below full resets it.
			if (hp != fullHp)
				fishHealthFullTime = 0.0f;
			else
				fishHealthFullTime += RealTime.deltaTime;

			// 이벤트가 발생하지 않으면 일정 시간 후 자동 종료
			if (fishHealthFullTime >= FishHPFullMaxTime)
			{
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
				yield break;
			}

			bool isResist = false;
			if (fish.GetCurrentPondFishState() == E_POND_FISH_STATE.RESIST)
				isResist = true;

			// fishingHPWidget is assigned when a bite reaches SHAKE; this phase is not reached
			// otherwise.
			fishingHPWidget.SetFishResist(isResist == true);
			{
				if (reelWidget.state == PondFishingReelWidget.ReelState.Release)
				{
					// 레버 놓기는 무조건 장력 감소(물고기가 버틸 때 조금 더 빨리 장력 감소)
					hp = Mathf.Min(hp + FishHealthIncrease * RealTime.deltaTime, fullHp);
					fishingHPWidget.FillHP(hp / fullHp);

					// Releasing lowers tension five times faster while the fish resists (factor 1
					// against 0.2). It never goes below 0.
					tension = Mathf.Max(tension - FishTensionIncrease * RealTime.deltaTime * (isResist == true ? 1f : 0.2f), 0f);
					fishingHPWidget.FillTension(tension);
					// 낚싯대 톱니바퀴 화면 효과
					playerCharacter.pondFishingrod.SetTension(tension);
					if (playerCharacter.pondFishingrod.CanPressWheel() == true)
					{
						if (isAutoMode && isResist == false)
                            reelWidget.OnPressWheel();
					}
				}
				// 레버 당기기일 때
				else if (reelWidget.state == PondFishingReelWidget.ReelState.Pull)
				{
					hp = Mathf.Max(hp - FishHealthDecrease * RealTime.deltaTime, 0f);
					fishingHPWidget.FillHP(hp / fullHp);
					// 캐치가 성공하면 루프 종료
					if (hp == 0)
					{
						isCatched = true;
						break;
					}

					// 버틸 때는 Resist값을 증가
					tension = Mathf.Min(tension + FishTensionIncrease * RealTime.deltaTime * (isResist == true ? 2f : 0.5f), 100f);
					fishingHPWidget.FillTension(tension);
					// 낚싯대 톱니바퀴 화면 효과
					playerCharacter.pondFishingrod.SetTension(tension);

					// 물고기가 버팅겨서 오토모드가 의도와다르게 감긴다는 피드백이 있었음.
					//- 무한낚시 3003권의 경우 두번째 힘 조절 페이즈에서 물고기의 저항에 의해 피로도만 과하게 증가하는 문제로
					//- 물고기 버틸시 및 버틸 바로 직후에만 릴 감지 처리
					if (isAutoMode)
					{
						if (isResist == true)
						{
							// Compares the widget's normalized values. Auto mode lets go once
							// tension comes within 0.05 of remaining HP while the fish resists.
							if (fishingHPWidget.GetTensionValue() >= fishingHPWidget.GetHPValue() - 0.05f)	//현재 위젯 상황으로 판단
							{
								reelWidget.OnReleaseWheel();
							}
						}
					}

					// 실제 게임에서는 최대 찌를 당기면 소스 실패
					if (tension == 100)
					{
						isCatched = false;
						break;
					}
				}
			}
		}
		// Clearing this marks that no cast is in progress for GetCastPayload callers.
		castPayload = null;

		// HP 위젯 숨기기
		ManagerBase<WidgetManager>.Instance.HideWidget("Pond Fishing HP Widget");
		if (fish.soundTarget != null)
		{
			GameObject.DestroyObject(fish.soundTarget);
			fish.soundTarget = null;
		}
		if (isCatched == true)
		{
			Core.Action snapAction = () =>
			{
				playerCharacter. ChangeState(new CharacterStateIdle());
				// HUD 복원
				ManagerBase<UIManager>.Instance.ChangeToBasicState();
			};

			// The snap action returns the character to idle and restores the HUD once the catch
			// animation finishes.
			playerCharacter.ChangeState(new CharacterStatePondFishingCatch(pondFishRef, pondFishSize, fishingSpotFX.transform.position, snapAction));

			// 낚시 스팟 FX 지움
			GameObject.Destroy(fishingSpotFX);

			if (!isGuideMode)
			{
				// 낚시 끝을 보고함
				if (isAutoMode)
				{
					NetworkHelper.SendPondFishingPlayEnd(pondFishRef, pondFishSize, (int)(DateTime.Now - fishingStartedAt).TotalSeconds, 0, autoFishingTicketRef);
				}
				else
				{
					NetworkHelper.SendPondFishingPlayEnd(pondFishRef, pondFishSize, (int)(DateTime.Now - fishingStartedAt).TotalSeconds, 0, 0);
                }

				if (GameManager.CurrentMode == GameMode.CoOp)
				{
					CharacterNetSync sync = playerCharacter.GetComponent<CharacterNetSync>();
					// 잠금 정보 공유(코옵 모드에서만)
					NetworkHelper.P2P.SendPondFishing
					(
						sync.GetCurrentSyncID(),
						E_CHARACTER_STATE.POND_FISHING_CATCH.ToString(),
						pondFishRef,
						pondFishSize
					);
				}
			}
		}
		else
		{
			// 잡지 못했을 때는 그대로 종료
			
			// HUD 복원
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}

	public bool CanCancelFishing()
	{
		// True once a fish is assigned, by the server reply or by guide mode; before that there is
		// nothing to cancel.
		return (pondFishRef != 0);
	}

	public void ForceCancelAutoFishing()
	{
		this.isAutoMode = false;
		// isForceQuit stops EndFishing from sending a missed report for a cancel the player asked
		// for.
		this.isForceQuit = true;
		ManagerBase<UIManager>.Instance.ChangeToBasicState();
	}

	private void EndFishing()
	{
		// 낚시를 끝까지 했으면 물고기에 대한 충돌을 제거하지 않음
		PlayerCharacter playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		PondFishObject fish = playerCharacter.pondFishingrod != null ? playerCharacter.pondFishingrod.GetFishObject() : null;
		// The catch path has already destroyed the sound target and FX and sent its report, so
		// only non-catch exits are handled here.
		if (isCatched == false)
		{
			if (fish != null && fish.soundTarget != null)
			{
				GameObject.DestroyObject(fish.soundTarget);
				fish.soundTarget = null;
			}
			// No report without an assigned fish, in guide mode, or after a forced quit.
			if (pondFishRef != 0 && !isGuideMode && !isForceQuit)
			{
				// 낚시 실패를 보고함
				if (isAutoMode)
				{
					NetworkHelper.SendPondFishingPlayMissed(pondFishRef, pondFishSize, (int)(DateTime.Now - fishingStartedAt).TotalSeconds, 0, autoFishingTicketRef);
				}
				else
				{
					NetworkHelper.SendPondFishingPlayMissed(pondFishRef, pondFishSize, (int)(DateTime.Now - fishingStartedAt).TotalSeconds, 0, 0);
				}
			}

			// 물고기는 도망가는 상태로 변환
			if(fish != null)
				fish.ChangeState(new PondFishStateDisappear());

			// 주인공은 폴짝 뛰면서 취소되는 상태로 변경		
			playerCharacter.ChangeState(new CharacterStatePondFishingCancel());

			// 낚시 스팟 FX 지움
			GameObject.Destroy(fishingSpotFX);

			// 잡았든 못잡았든 상대방에게는 무조건 보냄(코옵 모드에서만)
			if (!isGuideMode && GameManager.CurrentMode == GameMode.CoOp)
			{
				CharacterNetSync sync = playerCharacter.GetComponent<CharacterNetSync>();
				NetworkHelper.P2P.SendPondFishing
				(
					sync.GetCurrentSyncID(),
					E_CHARACTER_STATE.POND_FISHING_CANCEL.ToString(),
					0,
					0
				);

			}

            FloatingPondMessage pondFishingWidget = ManagerBase<WidgetManager>.Instance.GetWidget<FloatingPondMessage>("Floating Pond Message");
			// Order matters: a tension failure is reported before a contest closing; any other
			// exit shows the generic miss message.
			if (tension >= 100) //장력으로 실패한 경우
			{
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Prohibition, "PondFishing_Alert_Fail");
			}
			else if (!ManagerBase<DataManager>.Instance.GetTown().IsPondFishingStarted())
			{
				//낚시대회가 종료돼서 취소된 경우
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "PondFishing_Finished");//문구:낚시 대회가 종료됐습니다.
			}
			else //낚시에 실패한 경우
			{
				ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, "PondFishing_Missing");
			}

			// 연못낚시 대기상태 메세지가 살아있다면 해당 메세지가 사라지기 전까지 대기상태로 돌아가도록 처리한다.
			if(pondFishingWidget != null)
			{
				pondFishingWidget.Play(PondAlertMessageType.Idle, "PondFishing_Alert_Ready");
				// 낚시 끝나면 Main HUD 가 상단 메뉴까지 펼쳐진 상태일 수 있다. 이 때 메뉴를 finish 대신 auto로 바꿔줘야 한다.
				MainHUDWidget mainHUD = ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget");
				if (mainHUD != null && mainHUD.GetSubMenu().IsActive() == false)
				{
					// 메시지에 마우스 커서를 올려 놓고 낚시가 끝나는 경우도 있기 때문에 강제로 할당하지 않고 Show() 해준다
					pondFishingWidget.ShowAutoButton(true);
				}
			}
		}
	}
	public bool GetIsCatched()
	{
		return isCatched;
	}
}
