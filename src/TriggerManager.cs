/*
 * Turns world and widget events into trigger bits in three event storages, two for dialog and one
 * for agents, and passes every message to registered poller callbacks. Awake subscribes to the
 * world event manager. Start resets the storages and caches the player, and
 * CollectPeripheralEvents needs that cached player. CollectPeripheralEvents is called on demand
 * and throttled by time and by a three-step counter; it marks the player as approaching each
 * nearby character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using Talkative;

public class TriggerManager : ManagerBase<TriggerManager>, EventListener {

	private DialogEventStorage dialogTriggeredEvents = new DialogEventStorage();
	private DialogEventStorage dialogTriggeredSysEvents = new DialogEventStorage();
	private AgentEventStorage agentTriggeredEvents = new AgentEventStorage();

	private PlayerCharacter playerCharacter = null;
	/// <summary>
	/// Player position at the last collection that passed the time checks; it is used to detect
	/// that the player is idle.
	/// </summary>
	private Vector2 lastPos;

	private float lastCollectPeriEventTime = 0;
	/// <summary>
	/// Cycles through 0, 1 and 2. Characters are gathered only when it is 0.
	/// </summary>
	private int periEventIndex = 0;

	private long pollerID = 0;
	private KVList<long, Core.Action<EventBase>> pollers = new KVList<long, Core.Action<EventBase>>();

	///
	///	@Mark Properties
	///

	public DialogEventStorage DialogEvents {
		get { return this.dialogTriggeredEvents; }
	}
	public DialogEventStorage DialogSysEvents {
		get { return this.dialogTriggeredSysEvents; }
	}
	public AgentEventStorage AgentEvents {
		get { return this.agentTriggeredEvents; }
	}

	///
	/// @Mark Monobehaviour
	///
	
	public override void Awake() {
		// 監視
		WorldEventManager.Instance.AddEventListener(this);
	}

	public override void Start() {
		this.dialogTriggeredEvents.Reset();
		this.dialogTriggeredSysEvents.Reset();
		this.agentTriggeredEvents.Reset();
		this.playerCharacter = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
		// Starts the interval clock, so the first collection waits a full interval after Start.
		this.lastCollectPeriEventTime = Time.time;
	}

	///
	///	@Mark Events
	///

	// イベント監視
	public bool OnMessage(EventBase msg) {
		if (msg is WorldEvent) {
			switch ((E_WORLD_EVENT)msg.MsgType) {
				case E_WORLD_EVENT.PLAYER_APPROACH_TARGET:
					// Only the normal dialog storage gets this bit, and only when the UI allows
					// the player to approach.
					if (ManagerBase<UIManager>.Instance.IsPlayerApproachable()) {
						this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_PLAYER_IS_APPROACHED, msg);
					}
					break;
				// 近づき過ぎたのでまだ話しかけられない
				case E_WORLD_EVENT.CHARACTER_PLAYER_OUT_OF_RANGE:
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_CHARACTER_OUT_OF_RANGE, msg);
					break;
				case E_WORLD_EVENT.TOWN_CONFIGURED:
				case E_WORLD_EVENT.SCENE_PREPARING:
				case E_WORLD_EVENT.SCENE_CHANGED:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_SCENE_CHANGED, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_SCENE_CHANGED, msg);
					this.agentTriggeredEvents.SetTriggered(Reactive.EventBits.WorldAction, msg);
					break;

				case E_WORLD_EVENT.CHARACTER_SPAWNED:
				case E_WORLD_EVENT.CHARACTER_DESPAWNED:
				case E_WORLD_EVENT.CHARACTER_GAVE:
				case E_WORLD_EVENT.CHARACTER_RECEIVED:
				case E_WORLD_EVENT.CHARACTER_ARRIVED:
				case E_WORLD_EVENT.CHARACTER_DOOR_OPENED:
				case E_WORLD_EVENT.CHARACTER_SPEAK:
				case E_WORLD_EVENT.CHARACTER_TALK:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_CHARACTER_ACTION, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_CHARACTER_ACTION, msg);
					this.agentTriggeredEvents.SetTriggered(Reactive.EventBits.CharacterAction, msg);
					break;

				case E_WORLD_EVENT.PLAYER_SPEAK:
				case E_WORLD_EVENT.PLAYER_LEVEL_UP:
				case E_WORLD_EVENT.PLAYER_PHONE_ANSWERED:
				case E_WORLD_EVENT.PLAYER_STEP_ON_TARGET:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_PLAYER_ACTION, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_PLAYER_ACTION, msg);
					this.agentTriggeredEvents.SetTriggered(Reactive.EventBits.PlayerAction, msg);
					break;

				case E_WORLD_EVENT.UI_STATE_BEAUTYSHOP_ENTER:
				case E_WORLD_EVENT.UI_STATE_BEAUTYSHOP_LEAVE:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_UI_ACTION, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_UI_ACTION, msg);
					this.agentTriggeredEvents.SetTriggered(Reactive.EventBits.UIAction, msg);
					break;
			}
		} else if (msg is WidgetEvent) {
			// Widget events set bits in the two dialog storages only, never in the agent storage.
			switch ((E_WIDGET_EVENT)msg.MsgType) {
				// 通話画面が表示された
				case E_WIDGET_EVENT.WIDGET_SHOW:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_WIDGET_SHOW, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_WIDGET_SHOW, msg);
					break;
				// 通話画面が閉じた
				case E_WIDGET_EVENT.WIDGET_HIDE:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_WIDGET_HIDE, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_WIDGET_HIDE, msg);
					break;
				// ボタンイベント
				case E_WIDGET_EVENT.BUTTON_PRESSED:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_UI_ACTION, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_UI_ACTION, msg);
					break;
				// User-Actionボタン
				case E_WIDGET_EVENT.USER_ACTION_BUTTON_CLICKED:
					this.dialogTriggeredSysEvents.SetTriggered(EventBits.BITS_UI_ACTION, msg);
					this.dialogTriggeredEvents.SetTriggered(EventBits.BITS_UI_ACTION, msg);
					break;
			}
		}

		// Every poller receives every message in the order they were added, including messages
		// that set no bit.
		for (int i = 0; i < this.pollers.Count; i++) {
			this.pollers[i].Value(msg);
		}

		return false;
	}

	public long AddEventPoller(Core.Action<EventBase> callback) {
		// IDs start at 0 and increase with each call, so the first poller gets 0 and the second
		// gets 1.
		long nextID = pollerID++;
		this.pollers.Add(nextID, callback);
		return nextID;
	}

	public void RemoveEventPoller(long pollerID) {
		this.pollers.Remove(pollerID);
	}

	///
	///	@Mark Quries
	///
	
	// 周辺イベントの取得処理を明示的に行う

	public void CollectPeripheralEvents() {
		// @Mark プレイヤーを中心に発生対象のキャラクターを取得します
		this.CollectPeripheralEvents(ref this.dialogTriggeredEvents);
	}
	
	private void CollectPeripheralEvents(ref DialogEventStorage triggeredEvents) {
		float timeDelta = Time.time-this.lastCollectPeriEventTime;
		// Every collection needs at least the normal interval. If the player has not moved since
		// the last collection, it also needs the idle interval.
		if (timeDelta < GameConfig.PeriEventGatheringInterval) {
			return;
		}
		if(this.lastPos == this.playerCharacter.currentPosition && timeDelta < GameConfig.PeriEventGatheringIntervalOnIdle) {
			return;
		}

		// Time and position are recorded before the counter check, so a pass that emits nothing
		// still restarts the interval.
		this.lastCollectPeriEventTime = Time.time;
		this.lastPos = this.playerCharacter.currentPosition;
		
		GridPos playerPos = this.playerCharacter.CurrentGridPos;
		if (this.periEventIndex == 0) {
			//プレイヤーから近いキャラクターを引っ張ってくる
			BetterList<CharacterBase> charas = PerceptionManager.Instance.PeripheralCharacters;

			//対象の数だけ、プレイヤーが反応したイベントを通す。
			for (int i = 0, imax = charas.size; i < imax; ++i) {
				CharacterBase chara = charas[i];
				if (chara == null) { continue; }
				// Each event carries the character and its grid distance from the player. Null
				// entries in the list are skipped.
				triggeredEvents.SetTriggered(EventBits.BITS_PLAYER_IS_APPROACHING, new WorldEvent(E_WORLD_EVENT.PLAYER_APPROACH_TARGET, chara as object, playerPos.Distance(chara.CurrentGridPos)));
			}
		}

		// Only one in three passes that get through the time checks emits events; the passes at
		// counts 0, 1 and 2 emit, skip, skip, and then the cycle repeats.
		this.periEventIndex = ( this.periEventIndex + 1 ) % 3;
	}
}
