/*
 * Applies peer and server updates to local client state and UI: remote avatar spawn, movement,
 * outfit and emotion sync, chat and one-to-one chat, town dweller, mission and order changes, and
 * attendance and event data. Each public method is an iterator whose only yield is yield break, so
 * its whole body runs on the first MoveNext of whatever drives it. Most handlers walk a list of
 * change wrappers and act on the first non-null member of each, in a fixed if/else order. Shared
 * state is reached through ManagerBase<...>.Instance managers, chiefly the town and avatar data in
 * DataManager. The attendance and money handlers end in UpdateEventDataAndUI, which queues
 * InstallEventNotifications again so the next event-expiry timer is rescheduled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public static partial class Jobs
{
	/// <summary>
	/// 액터가 스폰하였을때 새로운 캐릭터를 스폰하고 애니메이션 실행.
	/// </summary>
	/// <returns>The avatar spawn.</returns>
	/// <param name="senderID">Sender I.</param>
	/// <param name="po">Po.</param>
	static public IEnumerator SyncAvatarSpawn(Nettention.Proud.HostID senderID, QuavaRix.PositionSpawnRoute po)
	{
		//자기 자신은 무시
		if(po.ActorId == ManagerBase<DataManager>.Instance.GetMyAvatarID())
			yield break;		
			
		// 기본 위치 초기화
		PeerLocation peerPos = ManagerBase<DataManager>.Instance.UpdatePeerLocationSpawn(senderID, po);
		// The peer location is recorded before any avatar lookup, so a null result means nothing
		// further can be placed and the whole spawn is dropped.
		if (peerPos == null)
		{
			yield break;
		}
		
		// 브로드캐스팅
		if (po.Broadcast)
		{
			// A broadcast spawn makes the local player's net sync send a spawn notice back to the
			// sender's host id, cast to int.
			ManagerBase<AvatarManager>.Instance.GetPlayerCharacter().GetComponent<CharacterNetSync>().NotifySpawn((int)senderID);
		}
		
		// 동네 전입/전출 처리
		AvatarData foundAvatar;
		// A non-null PeerInfo carries full profile data, so an unknown actor can be created here;
		// without it the avatar must already exist or the spawn is ignored.
		if (po.PeerInfo != null)
		{
			// 전입 메시지 표시
			if (!ManagerBase<DataManager>.Instance.TryGetAvatar(po.ActorId, out foundAvatar))
			{
				foundAvatar = ManagerBase<DataManager>.Instance.GetNewAvatar(po.ActorId);
			}
			// The location keeps the profile so later handlers can read nickname and level from
			// peerPos.info.
			peerPos.info = po.PeerInfo;
			// 아바타 정보 사용 가능하도록 변경
			QuavaRix.AvatarLevel avatarLevel = new QuavaRix.AvatarLevel{ Level = peerPos.info.LevelPoint };
			// The level point is wrapped in an AvatarLevel before being passed to Set with a
			// leading 0, as the call requires.
			foundAvatar.Set(0, peerPos.info.Nickname, peerPos.info.Gender, peerPos.info.Outfit, avatarLevel, peerPos.info.GuildName, peerPos.info.FameRef);
			// 친구 정보 반영
			ManagerBase<AvatarManager>.Instance.SetFriendOnline(foundAvatar);
			// IsNew follows Broadcast, so only spawns announced as broadcasts mark the avatar as
			// new.
			foundAvatar.IsNew = po.Broadcast;
			
			// The join line is only posted for broadcast spawns, so a non-broadcast spawn with
			// profile data updates the avatar silently.
			if (peerPos.info != null && po.Broadcast)
			{
				// 전입 메시지 출력 
				String messages = "[00965a]"+StringUtil.GetUIString("Visitor_JoinMessage");
	            ManagerBase<DialogManager>.Instance.ChattingNormal(peerPos.avatarID, peerPos.info.Nickname, peerPos.info.LevelPoint, messages, ChatType.TOWN_SYSTEM, ManagerBase<NetworkManager>.Instance.Now);
			}
			
			// The visitor list in the chat widget is refreshed only when that widget currently
			// exists.
			ChatWidget chatWidget = ManagerBase<WidgetManager>.Instance.GetWidget<ChatWidget>("Chat Widget");
			if (chatWidget != null)
			{
				chatWidget.UpdateTownVisitor(po.Broadcast);
			}
		}
		else
		{
			if (!ManagerBase<DataManager>.Instance.TryGetAvatar(po.ActorId, out foundAvatar))
			{
				yield break;
			}
		}
		// The position is stored even when the avatar is in another interior, so it is already
		// correct if that interior is loaded later.
		foundAvatar.Position = peerPos.pos;
		// 스폰할 곳이 현재 로드된 interior와 동일한 것인지 체크
		if (peerPos.pos.interiorID == ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID)
		{
			// Placement happens only when the spawn interior equals the loaded world scene's
			// interior.
			ManagerBase<AvatarManager>.Instance.PlaceAvatar(foundAvatar);
			
			if (po.Action != null) 
			{
				// The spawn animation needs a character object that is active, since PlaceAvatar
				// alone does not guarantee either.
				if (foundAvatar.Character != null && foundAvatar.Character.gameObject.activeSelf)
				{
					foundAvatar.Character.GetComponent<CharacterNetSyncPlayback>().PlaySpawnAction(po.Action);
				}
			}
		}
	}
	
	/// <summary>
	/// 액터가 Move/Stop/Bezier하였을때 같은 위치에 캐릭터가 없으면 스폰하고 애니메이션 실행.
	/// </summary>
	/// <returns>The avatar move.</returns>
	/// <param name="senderID">Sender I.</param>
	/// <param name="po">Po.</param>
	static public IEnumerator SyncAvatarMove(Nettention.Proud.HostID senderID, QuavaRix.PositionMoveRoute po)
	{
		//자기 자신은 무시
		if(po.ActorId == ManagerBase<DataManager>.Instance.GetMyAvatarID())
			yield break;
		
		// As in spawn, the location is updated first, even when the actor is in another interior
		// or has no avatar record yet.
		PeerLocation peerPos = ManagerBase<DataManager>.Instance.UpdatePeerLocationMove(senderID, po);
		if (peerPos == null)
			yield break;
		
		// 모두 스폰 청크에 있음
		if (peerPos.pos.interiorID != ManagerBase<DataManager>.Instance.GetWorldScene().InteriorID)
			yield break;
		
		// 리모트 플레이어 만들기
		AvatarData foundAvatar;
		// A move cannot create an avatar; only actors already known from a spawn are moved.
		if (!ManagerBase<DataManager>.Instance.TryGetAvatar(po.ActorId, out foundAvatar))
		{
			yield break;
		}
		foundAvatar.Position = peerPos.pos;
		CharacterBase character = foundAvatar.Character;
		// With no character object the avatar is placed at its new position instead, and the move
		// is not queued for playback.
		if (character == null)
		{
			ManagerBase<AvatarManager>.Instance.PlaceAvatar(foundAvatar);
			yield break;
		}
		CharacterNetSyncPlayback playback = character.GetComponent<CharacterNetSyncPlayback>();
		// Moves are queued on the playback component under their SyncId rather than applied at
		// once.
		playback.Add(po.SyncId, po, false);
	}
	
	
	/// <summary>
	/// Looks the avatar up through AvatarManager, updates its appearance data for every change in
	/// order, then applies the outfit to the character once at the end; an unknown avatar id leaves
	/// everything untouched.
	/// </summary>
	static public IEnumerator SyncOutfitChange(long avatarID, List<QuavaRix.OutfitChangeBase> changes)
	{
		AvatarData foundAvatar;
		if (ManagerBase<AvatarManager>.Instance.TryGetAvatar(avatarID, out foundAvatar))
		{
			foreach (QuavaRix.OutfitChangeBase change in changes)
			{
				// A beauty change sets hair, hair colour, face and skin together; a basic change
				// sets body and the two accessory sockets.
				if (change.OutfitChangeBeauty != null) 
				{
					QuavaRix.OutfitChangeBeauty beauty = change.OutfitChangeBeauty;
					foundAvatar.Appearence.SetEquipment(beauty.HairRef);
					foundAvatar.Appearence.SetHairColor(beauty.HairColorRef);
					foundAvatar.Appearence.SetEquipment(beauty.FaceRef);
					foundAvatar.Appearence.SetSkinColor(beauty.SkinColorRef);				
				}
				else if (change.OutfitChangeBasic != null) 
				{
					QuavaRix.OutfitChangeBasic basic = change.OutfitChangeBasic;
					foundAvatar.Appearence.SetEquipment(basic.BodyRef);
					// A ref of 0 means no accessory, so the socket is cleared; for example
					// HeadAccRef 0 removes any head accessory set by an earlier change.
					if (basic.BodyAccRef != 0)
						foundAvatar.Appearence.SetEquipment(basic.BodyAccRef);
					else
						foundAvatar.Appearence.UnsetEquipment(QuavaRix.Blueprint.Socket.BodyAcc);
					if (basic.HeadAccRef != 0)
						foundAvatar.Appearence.SetEquipment(basic.HeadAccRef);
					else
						foundAvatar.Appearence.UnsetEquipment(QuavaRix.Blueprint.Socket.HeadAcc);
				}					
			}	
			
			// The rendered outfit is rebuilt only for an active character; inactive or missing
			// characters keep the updated data for later.
			if (foundAvatar.Character != null && foundAvatar.Character.gameObject.activeSelf)
				CharacterHelper.ApplyOutfit(foundAvatar.Appearence, foundAvatar.Character, QuavaRix.Blueprint.Socket.Body);
		}		
		yield break;
	}
	
	/// <summary>
	/// Moves the actor toward the target, then in the completion callback shows the speech bubble,
	/// sets facing and plays the emotion.
	/// </summary>
	static public IEnumerator SyncEmotion(long actorID, QuavaRix.Blueprint.Emotion emotionRef, float angle, CharacterBase actee, Vector2 actorPos, bool speak)
	{
		// Emotions are ignored outside the town and for actors without a character object.
		if (!GameManager.IsTownActive())
			yield break;
		AvatarData actorData = null;
		if (!ManagerBase<AvatarManager>.Instance.TryGetAvatar(actorID, out actorData) || actorData.Character == null)
			yield break;
		
		Vector3 targetPos;
		float minDist = 0;
		// With a target character the actor stops 1 unit short of it; otherwise it walks exactly
		// to the ground point under actorPos.
		if (actee != null)
		{
			targetPos = actee.transform.position;
			minDist = 1f;
		}
		else
		{
			// The logic position is raycast against the ground-height mask, with the outdoor flag
			// passed along, to get the world target.
			targetPos = MathFunctions.GetRayCastPhysicPosByLogicPos(ManagerBase<DataManager>.Instance.IsOutdoor(), new Vector2(actorPos.x, actorPos.y), LayerDef.maskForGroundHeight);
			minDist = 0f;
		}
		// The start position is captured before the move so the callback can tell whether the
		// actor actually had to walk.
		Vector2 currentPos = actorData.Character.currentPosition;
		actorData.Character.ManualSyncMoveTo(targetPos, minDist, new Core.Action(() =>
		{
			if (speak)
			{
				// Speech text, start time and duration are all chosen by the actor's gender, and
				// an empty text skips the bubble entirely.
				string emotionSpeak = actorData.Appearence.Gender == QuavaRix.Blueprint.Gender.Male ? emotionRef.L10N().MaleSpeak : emotionRef.L10N().FemaleSpeak;
				if (!string.IsNullOrEmpty(emotionSpeak))
				{
					float speakStartTime = actorData.Appearence.Gender == QuavaRix.Blueprint.Gender.Male ? emotionRef.MaleSpeakStartTime : emotionRef.FemaleSpeakStartTime;
					float speakDuration = actorData.Appearence.Gender == QuavaRix.Blueprint.Gender.Male ? emotionRef.MaleSpeakDuration : emotionRef.FemaleSpeakDuration;
					// A positive start time delays the bubble with a timer; zero or negative shows
					// it at once.
					if (speakStartTime > 0)
					{
						ManagerBase<TimerManager>.Instance.RunAfter(speakStartTime, (timer)=>
						{
							ManagerBase<DialogManager>.Instance.BubbleTalk(actorData.ID, emotionSpeak, speakDuration);
						});
					}
					else
						ManagerBase<DialogManager>.Instance.BubbleTalk(actorData.ID, emotionSpeak, speakDuration);
				}
			}
			
			if (actee != null)
			{
				// With a target the actor turns to face it, and the angle parameter is not used.
				actorData.Character.UpdateTargetAngle(actee.currentPosition);
			}
			else
			{
				// The received angle is only applied when target and start are within 0.01 of each
				// other, comparing x and y only, so a walking actor keeps its walking direction.
				if (Vector2.Distance(targetPos, currentPos) < 0.01f)
				{
					actorData.Character.SetAngle(angle);
				}
			}
			
			// The local player uses the player emotion path, which also receives the target
			// object; other characters use the generic one.
			if (actorData.Character is PlayerCharacter)
				CharacterHelper.ExpressPlayerEmotion(emotionRef, actee != null ? actee.gameObject : null);
			else
				CharacterHelper.ExpressEmotion(actorData.Character, emotionRef);
		}));
	}
	
	/// <summary>
	/// Routes each chat change to its display path; megaphone kinds are only shown when the town
	/// scene phase is Loaded and are dropped otherwise.
	/// </summary>
	static public IEnumerator ApplyChatChanges(TownScenePhase scenePhase, List<QuavaRix.ChatChangeBase> changes)
	{
		// Each change is handled by the first non-null member in this if/else order, so only one
		// kind per change is applied.
		foreach (QuavaRix.ChatChangeBase chatChange in changes)
		{
			// NOTE: QuavaRix.ChatChange 는 oneof thrift 인데 Multiple All 로 선언했음. ChatChange로 들어오면 아래 하나라도 걸림 		
			if(chatChange.ChatChangeChannelMessage != null)
			{
				// Channel and group messages both use ChattingNormal with the network clock time,
				// differing only in ChatType.
				QuavaRix.ChatChangeChannelMessage chatMessage = chatChange.ChatChangeChannelMessage;
				ManagerBase<DialogManager>.Instance.ChattingNormal(chatMessage.SenderId, chatMessage.Nickname, chatMessage.LevelPoint, chatMessage.Message, ChatType.GLOBAL, ManagerBase<NetworkManager>.Instance.Now);
			}
			else if(chatChange.ChatChangeGroupMessage != null)
			{
				QuavaRix.ChatChangeGroupMessage chatMessage = chatChange.ChatChangeGroupMessage;
				ManagerBase<DialogManager>.Instance.ChattingNormal(chatMessage.SenderId, chatMessage.Nickname, chatMessage.LevelPoint, chatMessage.Message, ChatType.GROUP, ManagerBase<NetworkManager>.Instance.Now);
			}
			else if(chatChange.ChatChangeMegaphoneMessage != null)
			{
				if (scenePhase == TownScenePhase.Loaded)
				{
					QuavaRix.ChatChangeMegaphoneMessage chatMessage = chatChange.ChatChangeMegaphoneMessage;
					ManagerBase<DialogManager>.Instance.ChattingMeagaphone(chatMessage.SenderId, chatMessage.Nickname, chatMessage.LevelPoint, chatMessage.Message, ChatType.MEGAPHONE);
				}
			}
			else if(chatChange.ChatChangeSpecialMegaphoneMessage != null)
			{
				if(scenePhase == TownScenePhase.Loaded)
				{
					QuavaRix.ChatChangeSpecialMegaphoneMessage chatMessage = chatChange.ChatChangeSpecialMegaphoneMessage;
					// The special megaphone builds a throwaway male appearance from the message's
					// refs to render the sender's picture.
					CharacterAppearenceData appearanceData = new CharacterAppearenceData ();
			
					appearanceData.Initialize ();
					// Gender is fixed to Male before the equipment refs are applied.
					appearanceData.Gender = QuavaRix.Blueprint.Gender.Male;
			
					appearanceData.SetHairColor (chatMessage.HairColorRef);
					appearanceData.SetSkinColor (chatMessage.SkinColorRef);
			
					appearanceData.SetEquipment (chatMessage.HairRef);
					appearanceData.SetEquipment (chatMessage.FaceRef);
					appearanceData.SetEquipment (chatMessage.BodyRef);
					appearanceData.SetEquipment (chatMessage.HeadAccRef);
					appearanceData.SetEquipment (chatMessage.BodyAccRef);
					
					// 이전 special 광고 타입의 이미지를 무조건 업데이트 하도록 구현.
					ManagerBase<UIManager>.Instance.specialMegaphoneAvatarRT = null;
					// The cached render texture is cleared first so TakeMegaphonePicture renders
					// this message's appearance.
					ManagerBase<UIManager>.Instance.TakeMegaphonePicture(appearanceData);
					
					// The chat line is posted after the picture request, with the SPECIALMEGAPHONE
					// type.
					ManagerBase<DialogManager>.Instance.ChattingMeagaphone(chatMessage.SenderId, chatMessage.Nickname, chatMessage.LevelPoint, chatMessage.Message, ChatType.SPECIALMEGAPHONE);
				}
			}
			else if(chatChange.ChatChangeGroupState != null)
			{
				QuavaRix.ChatChangeGroupState chatMessage = chatChange.ChatChangeGroupState;
				// The new group chat state is written to the town data before the message so
				// UpdateDoChatButton reads the new value.
				ManagerBase<DataManager>.Instance.GetTown().ChatGroupState = chatMessage.ChatGroupState;
				
				String messages = string.Empty;
				// On picks the allow-chat string; any other state picks the do-not-chat string
				// with a different colour prefix.
				if (chatMessage.ChatGroupState == QuavaRix.ChatGroupState.On)
				{
					messages = "[00965a]"+StringUtil.GetUIString("Visitor_DoChatMessage");
				}
				else
				{
					messages = "[FF0000]"+StringUtil.GetUIString("Visitor_DoNotChatMessage");					
				}
				
				// The notice is posted as a town system line under the resident's id, nickname and
				// level cast to short.
				ResidentData resident = ManagerBase<DataManager>.Instance.GetResident();
	            ManagerBase<DialogManager>.Instance.ChattingNormal(resident.ID, resident.Nickname, (short)resident.Level, messages, ChatType.TOWN_SYSTEM, ManagerBase<NetworkManager>.Instance.Now);
				
				ChatWidget chatWidget = ManagerBase<WidgetManager>.Instance.GetWidget<ChatWidget>("Chat Widget");
				if (chatWidget != null)
				{
					chatWidget.UpdateDoChatButton();
				}
			}
		}
		yield break;
	}	
	
	/// <summary>
	/// Handles one-to-one chat proposals, replies, messages and closes, each acting only on UI that
	/// exists or may be shown.
	/// </summary>
	static public IEnumerator ApplyOneToOneChatChanges(List<QuavaRix.OneToOneChatChangeBase> changes)
	{
		foreach (QuavaRix.OneToOneChatChangeBase eachChange in changes)
		{
			if(eachChange.OneToOneChatChangePropose != null)
			{
				QuavaRix.OneToOneChatChangePropose oneToOneProposeInfo = eachChange.OneToOneChatChangePropose;
									
				// A proposal is skipped when modeless popups are not allowed, and continue moves
				// on to the next change.
				if (!ManagerBase<UIManager>.Instance.IsAllowModelessPopup())
				{
					continue;
				}
				
		        // Other modeless popups are hidden before the proposal notice is shown, so only
		        // this one is on screen.
		        ManagerBase<UIManager>.Instance.HideAllModelessPopups();
				// The shown widget is cast with as, and its sender info includes the proposal's
				// expiry time.
				OneToOneNotiWidget notiWidget = ManagerBase<WidgetManager>.Instance.ShowWidget("OneToOneNoti Widget") as OneToOneNotiWidget;
				notiWidget.SetSenderInfo(oneToOneProposeInfo.Nickname, oneToOneProposeInfo.ProposeExpireAt, oneToOneProposeInfo.ProposerId);
			}
			else if(eachChange.OneToOneChatChangeProposeReply != null)
			{
				QuavaRix.OneToOneChatChangeProposeReply oneToOneReply = eachChange.OneToOneChatChangeProposeReply;
				// Deny shows an info alert and Accept switches to the one-to-one chat view; other
				// reply types do nothing.
				if(oneToOneReply.Type == QuavaRix.OneToOneChatReplyType.Deny)
				{
					ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info,  "Chat_OneToOne_Denied");
				}
				// 수락일때
				else if(oneToOneReply.Type == QuavaRix.OneToOneChatReplyType.Accept)
				{
					ManagerBase<UIManager>.Instance.ChangeToGUIView("OneToOneChat Widget", GUIViewOption.Default);
				}
			}
			else if(eachChange.OneToOneChatChangeMessage != null)
			{			
				QuavaRix.OneToOneChatChangeMessage oneToChatMessageInfo = eachChange.OneToOneChatChangeMessage;				
				// Incoming messages are dropped when the chat widget is not present.
				OneToOneChatWidget oToOWidget = ManagerBase<WidgetManager>.Instance.GetWidget<OneToOneChatWidget>("OneToOneChat Widget");
								
				if(oToOWidget != null)
				{
					oToOWidget.AddNewMessage(oneToChatMessageInfo.NewOneToOneChatMessage);
				}
			}
			else if(eachChange.OneToOneChatChangeClose != null)
			{
				QuavaRix.OneToOneChatChangeClose oneToODoneAvatarInfo = eachChange.OneToOneChatChangeClose;
				// Closing is passed the avatar id from the change so the widget can end that
				// conversation.
				OneToOneChatWidget closeWidget = ManagerBase<WidgetManager>.Instance.GetWidget<OneToOneChatWidget>("OneToOneChat Widget");
				
				if(closeWidget != null)
				{
					closeWidget.CloseOneToOneChat(oneToODoneAvatarInfo.AvatarId);
				}
			}
		}
		yield break;
	}
	
	/// <summary>
	/// 마을에 있는 Dweller Active 상태로 
	/// </summary>
	/// <returns>The active dwellers.</returns>
	static public IEnumerator SpawnActiveDwellers()
	{
		// Sets the agent state of every town dweller from its stored action state, without
		// changing the data.
		List<DwellerData> dwellerDatas = ManagerBase<DataManager>.Instance.GetTown().Dwellers;
		for (int i = 0; i < dwellerDatas.Count; i++)
		{
			// The agent is addressed by an Npc instance id built from the dweller's ref id.
			InstanceID dwellerAgentID = new InstanceID(IdentifierType.Npc, dwellerDatas[i].DwellerRef.ID);
			// Running dwellers go to the outdoor active state; every other state goes to the
			// indoor one.
			if (dwellerDatas[i].ActionState == QuavaRix.DwellerActionState.Running)
			{
				NTAgentHelper.ChangeState(dwellerAgentID, "OutdoorDweller_Active");
			}
			else
			{
				NTAgentHelper.ChangeState(dwellerAgentID, "IndoorDweller_Active");
			}
		}
		yield break;
	}
	
	/// <summary>
	/// Applies dweller additions and upgrades to town data, then refreshes the dweller widget and
	/// new-icon flag once after the whole list.
	/// </summary>
	static public IEnumerator ApplyDwellerChanges(List<QuavaRix.DwellerChangeBase> changes)
	{
        for (int i = 0; i < changes.Count; i++)
        {
            QuavaRix.DwellerChangeBase change = changes[i];
            if (change.DwellerChangeAdd != null)
            {
				QuavaRix.DwellerChangeAdd changeAdd = change.DwellerChangeAdd;
				// A new DwellerData is appended with no check for an existing one in the same
				// group.
				DwellerData newDwellerData = new DwellerData(changeAdd.NewDweller);
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				town.Dwellers.Add(newDwellerData);

				// The new-dweller timestamp is set to network time on both add and upgrade.
				ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_NewDweller, ManagerBase<NetworkManager>.Instance.Now);

				// An open detail widget is switched to show the added dweller.
				DwellerDetailWidget dwellerDetailWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerDetailWidget>("Dweller Detail Widget");
				if (dwellerDetailWidget != null)
				{
					dwellerDetailWidget.myDwellerData = newDwellerData;
					dwellerDetailWidget.dwellerRef = BlueprintStorage.Instance.Tables.Dweller[changeAdd.NewDweller.DwellerRef];
					dwellerDetailWidget.RefreshView();
				}
            }
             else if (change.DwellerChangeUpgrade != null)
            {
				QuavaRix.DwellerChangeUpgrade changeUpgrade = change.DwellerChangeUpgrade;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				// Upgrades find the dweller by group, matching GroupID against DwellerGroupRef,
				// then swap in the new dweller ref.
				DwellerData foundDwellerData = town.Dwellers.Find(obj => obj.GroupID == changeUpgrade.DwellerGroupRef);
				// The upgrade is applied through SetDweller on the found record.
				foundDwellerData.SetDweller(changeUpgrade.DwellerRef);

				ManagerBase<DataManager>.Instance.GetLocal().SetData(PlayerLocalData.Key.Timestamp_NewDweller, ManagerBase<NetworkManager>.Instance.Now);
				
				DwellerDetailWidget dwellerDetailWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerDetailWidget>("Dweller Detail Widget");
				if (dwellerDetailWidget != null)
				{
					dwellerDetailWidget.myDwellerData = foundDwellerData;
					dwellerDetailWidget.dwellerRef = BlueprintStorage.Instance.Tables.Dweller[changeUpgrade.DwellerRef];
					dwellerDetailWidget.RefreshView();
				}
            }
        }
		
		// The list widget and new icon are refreshed once after all changes rather than per
		// change.
		DwellerWidget dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
		if (dwellerWidget != null)
		{
			dwellerWidget.RefreshView();
		}
		
		// Marks the main HUD new icon dirty after the list refresh.
		MainHUDWidget.SetDirtyNewIcon();
        yield break;
		
	}
		
	/// <summary>
	/// Applies dweller action state and capacity changes to town data, moving agents only when the
	/// state really changes.
	/// </summary>
	static public IEnumerator ApplyDwellerActionChanges(List<QuavaRix.DwellerActionChangeBase> changes)
	{
        for (int i = 0; i < changes.Count; i++)
        {
            QuavaRix.DwellerActionChangeBase change = changes[i];
            if (change.DwellerActionChangeState != null)
            {
				QuavaRix.DwellerActionChangeState changeRun = change.DwellerActionChangeState;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				DwellerData foundDwellerData = town.Dwellers.Find(obj => obj.GroupID == changeRun.DwellerGroupRef);
				
				// The agent transition runs only on a real state change, so repeating the same
				// state does not restart it.
				if (foundDwellerData.ActionState != changeRun.ActionState)
				{
					InstanceID dwellerAgentID = new InstanceID(IdentifierType.Npc, foundDwellerData.DwellerRef.ID);
					// Idle sends the agent indoors; any other state uses the outdoor start-active
					// state, not the outdoor active state used by SpawnActiveDwellers.
					if (changeRun.ActionState == QuavaRix.DwellerActionState.Idle)
					{
						NTAgentHelper.ChangeState(dwellerAgentID, "IndoorDweller_Active");
					}
					else
					{
						// Used for every non-Idle action state.
						NTAgentHelper.ChangeState(dwellerAgentID, "OutdoorDweller_StartActive");
					}
				}
				
				foundDwellerData.ActionState = changeRun.ActionState;
				// ActionTimeTick keeps the network time in ticks when the dweller starts Running
				// and is 0 otherwise.
				foundDwellerData.ActionTimeTick = changeRun.ActionState == QuavaRix.DwellerActionState.Running ? ManagerBase<NetworkManager>.Instance.Now.Ticks : 0;
            }
            else if (change.DwellerActionChangeCapacity != null) 
            {
				QuavaRix.DwellerActionChangeCapacity changeCapa = change.DwellerActionChangeCapacity;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				// Capacity changes overwrite the town value directly.
				town.DwellerActionCapacity = changeCapa.DwellerActionCapacity;
            }
        }
		
        yield break;
	}
	
	/// <summary>
	/// Applies mission additions, state and box changes, and reopenings to the town's mission list.
	/// </summary>
	static public IEnumerator ApplyDwellerMissionChanges(List<QuavaRix.DwellerMissionChangeBase> changes)
	{
        for (int i = 0; i < changes.Count; i++)
        {
            QuavaRix.DwellerMissionChangeBase change = changes[i];
            if (change.DwellerMissionChangeAdd != null) 
            {
				QuavaRix.DwellerMissionChangeAdd changeAdd = change.DwellerMissionChangeAdd;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				// The mission list is created on first add, and AddRange appends without checking
				// for a MissionNo already present.
				if (town.DwellerMissions == null)
				{
					town.DwellerMissions = new List<QuavaRix.DwellerMission>();
				}
				town.DwellerMissions.AddRange(changeAdd.DwellerMissionList);
            }
            else if (change.DwellerMissionChangeState != null) 
            {
				QuavaRix.DwellerMissionChangeState changeSet = change.DwellerMissionChangeState;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				// The outer loop runs at most once per dweller; each pass searches the whole
				// mission list and breaks on the first match, so a match is applied once.
				for (int jj = 0; jj < town.Dwellers.Count; jj++)
                {
					List<QuavaRix.DwellerMission> missions = town.DwellerMissions;
					if (missions == null || missions.Count == 0)
					{
						continue;
					}
					
					// Missions are matched by MissionNo only.
					QuavaRix.DwellerMission foundMission = missions.Find(obj => obj.MissionNo == changeSet.MissionNo);
					if (foundMission != null)
					{
						foundMission.State = changeSet.State;
						// Only a Closed state is reported to the event log, with the mission's
						// dweller ref and number.
						if (changeSet.State == QuavaRix.MissionState.Closed)
						{
							ManagerBase<EventLogManager>.Instance.OnDwellerMissionBoxCompleted(foundMission.DwellerRef, changeSet.MissionNo);
						}
						// Leaves the dweller loop once the mission has been updated.
						break;
					}
                }
				
				DwellerWidget dwellerWidget = ManagerBase<WidgetManager>.Instance.GetWidget<DwellerWidget>("Dweller Widget");
				if (dwellerWidget != null)
				{
					dwellerWidget.RefreshView();
				}
            }
            else if (change.DwellerMissionChangeBoxState != null)
            {
				QuavaRix.DwellerMissionChangeBoxState changeBoxState = change.DwellerMissionChangeBoxState;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				for (int jj = 0; jj < town.Dwellers.Count; jj++)
                {
					List<QuavaRix.DwellerMission> missions = town.DwellerMissions;
					if (missions == null || missions.Count == 0)
					{
						continue;
					}
					
					QuavaRix.DwellerMission foundMission = missions.Find(obj => obj.MissionNo == changeBoxState.MissionNo);
					
					if (foundMission != null)
					{
						// Within the found mission the box is matched by BoxNo, and its state and
						// remaining count are both overwritten.
						QuavaRix.DwellerMissionBox foundMissionBox = foundMission.MissionBoxList.Find(obj => obj.BoxNo == changeBoxState.BoxNo);
						foundMissionBox.BoxState = changeBoxState.BoxState;
						foundMissionBox.RemainCount = changeBoxState.RemainCount;
						break;
					}
                }
            }
			else if (change.DwellerMissionChangeReOpen != null)
			{
            	QuavaRix.DwellerMissionChangeReOpen changeSet = change.DwellerMissionChangeReOpen;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				// A null list is created so the search below runs on an empty list.
				if (town.DwellerMissions == null)
				{
					town.DwellerMissions = new List<QuavaRix.DwellerMission>();
				}
				// A reopen only refreshes a mission already present; a MissionNo not in the list
				// is not added.
				QuavaRix.DwellerMission foundMission = town.DwellerMissions.Find(obj => obj.MissionNo == changeSet.DwellerMission.MissionNo);
				// Dweller ref, mission ref, state and box list are all replaced, and MissionNo
				// stays as it is.
				if (foundMission != null)
				{
					foundMission.DwellerRef = changeSet.DwellerMission.DwellerRef;
					foundMission.MissionRef = changeSet.DwellerMission.MissionRef;
					foundMission.State = changeSet.DwellerMission.State;
					foundMission.MissionBoxList = changeSet.DwellerMission.MissionBoxList;
				}
			}
        }
		
        yield break;
	}
	
	/// <summary>
	/// Adds, removes or retimes dweller orders, keyed by DwellerGroupRef.
	/// </summary>
	static public IEnumerator ApplyDwellerOrderChanges(List<QuavaRix.DwellerOrderChangeBase> changes)
	{
        for (int i = 0; i < changes.Count; i++)
        {
            QuavaRix.DwellerOrderChangeBase change = changes[i];
            if (change.DwellerOrderChangeAdd != null) 
            {
				QuavaRix.DwellerOrderChangeAdd changeAdd = change.DwellerOrderChangeAdd;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				if (town.DwellerOrders == null)
				{
					town.DwellerOrders = new List<QuavaRix.DwellerOrder>();
				}
				// Adding works as an upsert: at most one order per group is kept by replacing the
				// existing entry at its index.
				var foundDwellerOrder = town.DwellerOrders.Find(obj => obj.DwellerGroupRef == changeAdd.NewDwellerOrder.DwellerGroupRef);
				
				if (foundDwellerOrder == null)
				{
					town.DwellerOrders.Add(changeAdd.NewDwellerOrder);
				}
				else
				{
					// The new order takes the old one's position in the list.
					town.DwellerOrders[town.DwellerOrders.IndexOf(foundDwellerOrder)] = changeAdd.NewDwellerOrder;
				}
            }
            else if (change.DwellerOrderChangeRemove != null) 
            {
				QuavaRix.DwellerOrderChangeRemove changeRemove = change.DwellerOrderChangeRemove;
				TownData town = ManagerBase<DataManager>.Instance.GetTown();
				// A missing order list means nothing to remove.
				if (town.DwellerOrders == null)
				{
					continue;
				}
				// The order to remove is found by group ref before Remove is called.
				var foundDwellerOrder = town.DwellerOrders.Find(obj => obj.DwellerGroupRef == changeRemove.DwellerGroupRef);
				town.DwellerOrders.Remove(foundDwellerOrder);
            }
            else if (change.DwellerOrderChangeTime != null) 
            {
				QuavaRix.DwellerOrderChangeTime changeSet = change.DwellerOrderChangeTime;
				List<QuavaRix.DwellerOrder> dwellerOrders = ManagerBase<DataManager>.Instance.GetTown().DwellerOrders;
				if (dwellerOrders == null)
					continue;
				// Only RewardAt changes for a retime, and an unknown group is ignored.
				QuavaRix.DwellerOrder foundDwellerOrder = dwellerOrders.Find(obj => obj.DwellerGroupRef == changeSet.DwellerGroupRef);
				if (foundDwellerOrder != null)
				{
					foundDwellerOrder.RewardAt = changeSet.RewardAt;
				}
            }
        }		
        yield break;		
	}
	
	/// <summary>
	/// Stores each basic attendance state on the local avatar, then refreshes event data and UI
	/// once.
	/// </summary>
	static public IEnumerator ApplyAttendanceChanges(List<QuavaRix.AttendanceBasicChangeBase> changes)
	{
		foreach (QuavaRix.AttendanceBasicChangeBase eachChange in changes)
		{
			if(eachChange.AttendanceBasicChangeState != null)
			{
				QuavaRix.AttendanceBasicChangeState attendanceState = eachChange.AttendanceBasicChangeState;
				// With several state changes in the list, the last one wins.
				ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarAttendance = attendanceState.AvatarAttendanceBasic;
			}
		}
		
		// Runs even when the list is empty or has no state change.
		UpdateEventDataAndUI();
		yield break;
	}
	
	/// <summary>
	/// Schedules one timer for the soonest event expiry still in the future, so event data is
	/// refreshed when it passes.
	/// </summary>
	static public IEnumerator InstallEventNotifications()
	{
		MyAvatarData avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		// MaxValue marks that no future expiry was found.
		DateTime nextExpire = DateTime.MaxValue;
		foreach (EventData eventData in avatar.EventData.EventList)
		{
			// Expiries at or before the current network time are skipped; for example with Now at
			// 10:00, expiries at 9:00, 11:00 and 12:00 give nextExpire 11:00.
			if (eventData.ExpireAt < nextExpire && eventData.ExpireAt > ManagerBase<NetworkManager>.Instance.Now)
				nextExpire = eventData.ExpireAt;
		}
		// With no future expiry no timer is installed.
		if (nextExpire != DateTime.MaxValue)
		{
			// A timer is installed only when none is recorded (reset time at MinValue) or the new
			// expiry is earlier than the one already scheduled.
			if (avatar.EventData.EventResetTime == DateTime.MinValue || avatar.EventData.EventResetTime > nextExpire)
			{
				// Clearing the id before RunAt returns means a callback from an earlier timer sees
				// a different id and does nothing.
				avatar.EventData.EventResetTimerID = 0;
				avatar.EventData.EventResetTime = nextExpire;
				// The timer fires one second after the expiry so the callback's reset time is
				// already earlier than Now.
				avatar.EventData.EventResetTimerID = ManagerBase<TimerManager>.Instance.RunAt(nextExpire + TimeSpan.FromSeconds(1), (timer) => {
					// The callback acts only if it belongs to the latest timer and the recorded
					// reset time has passed; for example a timer with id 7 is ignored once the
					// stored id becomes 8.
					if (avatar.EventData.EventResetTimerID == timer.ID && avatar.EventData.EventResetTime < ManagerBase<NetworkManager>.Instance.Now)
					{
						UpdateEventDataAndUI();
					}
				});
			}
		}
		yield break;
	}
	
	/// <summary>
	/// Resets the local avatar's event data, reschedules the expiry timer, and refreshes the login
	/// event widget and HUD icon.
	/// </summary>
	private static void UpdateEventDataAndUI()
	{
		// ResetEventData runs before the reschedule so InstallEventNotifications reads the reset
		// event list.
		ManagerBase<DataManager>.Instance.GetMyAvatar().ResetEventData();
		// The next expiry timer is queued as a job rather than run inline.
		JobHelper.Push(InstallEventNotifications());
		// The login event widget is only told to change state while it is active.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Login Event Widget"))
		{
			// The state change also needs fully loaded assets and an avatar level above 5.
			if (ResourceHelper.IsFullAssetsLoaded() && ManagerBase<DataManager>.Instance.GetMyAvatar().Level > 5)
			{
				ManagerBase<WidgetManager>.Instance.GetWidget<LoginEventWidget>("Login Event Widget").ChangeState();				
			}
		}
		
		// The HUD new icon is marked dirty whether or not the widget was updated.
		MainHUDWidget.SetDirtyNewIcon();		
	}
	
	/// <summary>
	/// Stores each event attendance state on the local avatar; as with basic attendance, the last
	/// state wins and the refresh runs once at the end.
	/// </summary>
	static public IEnumerator ApplyAttendanceEventChanges(List<QuavaRix.AttendanceEventChangeBase> changes)
	{
		foreach (QuavaRix.AttendanceEventChangeBase eachChange in changes)
		{
			if(eachChange.AttendanceEventChangeState != null)
			{
				QuavaRix.AttendanceEventChangeState attendanceState = eachChange.AttendanceEventChangeState;
				ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarAttendanceEvent = attendanceState.AvatarAttendanceEvent;
			}
		}
		
		UpdateEventDataAndUI();
		yield break;
	}
	
	/// <summary>
	/// Stores each comeback attendance state on the local avatar; the last state wins and the
	/// refresh runs once at the end.
	/// </summary>
	static public IEnumerator ApplyAttendanceComebackEventChanges(List<QuavaRix.AttendanceComebackEventChangeBase> changes)
	{
		foreach (QuavaRix.AttendanceComebackEventChangeBase eachChange in changes)
		{
			if(eachChange.AttendanceComebackEventChangeState != null)
			{
				QuavaRix.AttendanceComebackEventChangeState attendanceState = eachChange.AttendanceComebackEventChangeState;
				ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarAttendanceComebackEvent = attendanceState.AvatarAttendanceComebackEvent;
			}
		}
		
		UpdateEventDataAndUI();
		yield break;
	}
	
	
	/// <summary>
	/// Updates the local avatar's money accumulation entries in place, matched by event ref, then
	/// refreshes event data and UI.
	/// </summary>
	static public IEnumerator ApplyMoneyAccumulationEventChanges(List<QuavaRix.MoneyAccumulationEventChangeBase> changes)
	{
		foreach (QuavaRix.MoneyAccumulationEventChangeBase eachChange in changes)
		{
			if(eachChange.MoneyAccumulationEventChangeState != null)
			{
				QuavaRix.MoneyAccumulationEventChangeState changeSet = eachChange.MoneyAccumulationEventChangeState;
				// The entry is found by MoneyAccumulationEventRef, and its value, reward step,
				// period and category are copied from the change.
				var foundMoneyAccumulation = ManagerBase<DataManager>.Instance.GetMyAvatar().AvatarMoneyAccumulationEventList.Find(obj => obj.MoneyAccumulationEventRef == changeSet.MoneyAccumulationEventRef);
				foundMoneyAccumulation.Value = changeSet.Value;
				foundMoneyAccumulation.RewardStepNo = changeSet.RewardStepNo;
				foundMoneyAccumulation.Period = changeSet.Period;
				foundMoneyAccumulation.Category = changeSet.Category;
			}		
			
		}
		
		// As with attendance, the refresh runs once after the whole list.
		UpdateEventDataAndUI();
		yield break;
	}		
}
