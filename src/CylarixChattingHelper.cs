/*
 * Keeps per-room callback tables for a native chat plugin and turns the plugin's JSON replies into
 * calls on those callbacks. Callers reach the component through Instance, which creates the tables
 * and registers the callback name with the plugin. The request methods pass the room name to
 * CylarixHubPlugin and store delegates in static Hashtables keyed by room. Each on* method reads a
 * reply's room_name, looks it up in one table and invokes the stored delegate. A null room name
 * from a caller and a null or empty room_name in a reply both map to PUBLIC_ROOM_KEY, and every
 * on* method turns that key back into null before calling the delegate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;


public class CylarixChattingHelper : MonoBehaviour
{
	/// <summary>
	/// Key under which null room names are filed in the tables; it is never passed to the plugin or
	/// to a delegate. Request methods map only null to it, while replies map null and empty, so
	/// delegates filed under "" are not found by a reply whose room_name is "".
	/// </summary>
	private static string PUBLIC_ROOM_KEY = "public_room_key_for_weldarel_cahtting_room";
	/// <summary>
	/// Serves both as the name of the GameObject the getter creates and as the value init registers
	/// with the plugin.
	/// </summary>
	private const string CALLBACK_METHOD = "CylarixChattingHelper";
		
	public delegate void IncomingMessageDelegate(string roomName, List<ChattingMessage> messageList);
	public delegate void NewMessageDelegate (string roomName);
	public delegate void DisconnectedRoomDelegate (string roomName);
	public delegate void ReconnectedRoomDelegate (string roomName);
	public delegate void EnterRoomDelegate(string roomName);
	public delegate void FailedToEnterRoomDelegate(string roomName, int errorCode, string errorMessage);
	public delegate void LeaveRoomDelegate (string roomName);

	/// <summary>
	/// Each table maps a room key to one delegate, and a new registration for the same room
	/// replaces the old one. The tables are static and init recreates them, so everything
	/// registered earlier is dropped whenever the getter has to find or create the instance again.
	/// </summary>
	private static Hashtable mIncomingMessageDelegateHash;
	private static Hashtable mNewMessageDelegateHash;
	private static Hashtable mDisconnectedRoomDelegateHash;
	private static Hashtable mReconnectedRoomDelegateHash;
	private static Hashtable mEnterRoomDelegateHash;
	private static Hashtable mFailedToEnterRoomDelegateHash;
	private static Hashtable mLeaveRoomDelegateHash;
	

	private static CylarixChattingHelper instance;
	
	/// <summary>
	/// Init runs the first time this getter finds or creates the object, so an instance already in
	/// the scene also gets its hash tables and native callback set up.
	/// </summary>
	public static CylarixChattingHelper Instance {
		get {
			if(instance == null) {
				instance = FindObjectOfType(typeof(CylarixChattingHelper)) as CylarixChattingHelper;
				if(instance == null) {
					GameObject go = new GameObject(CALLBACK_METHOD);
					instance = go.AddComponent(typeof(CylarixChattingHelper)) as CylarixChattingHelper;
				}

				instance.init();
			}
			
			return instance;
		}
	}
		
	void Awake()
	{
		print("CylarixChattingHelper | Awake() ");
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Must run before any request or callback method touches the tables; only the Instance getter
	/// calls it.
	/// </summary>
	private void init() 
	{
		mIncomingMessageDelegateHash = new Hashtable ();
		mNewMessageDelegateHash = new Hashtable ();
		mDisconnectedRoomDelegateHash = new Hashtable ();
		mReconnectedRoomDelegateHash = new Hashtable ();
		mEnterRoomDelegateHash = new Hashtable ();
		mFailedToEnterRoomDelegateHash = new Hashtable ();
		mLeaveRoomDelegateHash = new Hashtable ();

		CylarixHubPlugin.RegisterChattingCallback(CALLBACK_METHOD);
	}
	
	public void EnterRoom(string roomName, EnterRoomDelegate erDelegate, FailedToEnterRoomDelegate ferDelegate, IncomingMessageDelegate imDelegate, DisconnectedRoomDelegate rdDelegate, ReconnectedRoomDelegate rrDelegate) {
		// The plugin gets the room name as passed, null included; the PUBLIC_ROOM_KEY mapping
		// below applies only to the local tables.
		CylarixHubPlugin.EnterRoom(roomName);

		if (roomName == null) {
			roomName = PUBLIC_ROOM_KEY;
		}

		// Hashtable.Add throws on an existing key, so each table drops the old entry first.
		// Re-entering a room therefore replaces all five delegates, and null delegates are stored
		// as they are and skipped when the reply arrives.
		if (mEnterRoomDelegateHash.ContainsKey (roomName)) {
			mEnterRoomDelegateHash.Remove(roomName);
		}
		mEnterRoomDelegateHash.Add (roomName, erDelegate);

		if (mFailedToEnterRoomDelegateHash.ContainsKey (roomName)) {
			mFailedToEnterRoomDelegateHash.Remove(roomName);
		}
		mFailedToEnterRoomDelegateHash.Add (roomName, ferDelegate);

		if (mIncomingMessageDelegateHash.ContainsKey (roomName)) {
			mIncomingMessageDelegateHash.Remove(roomName);
		}
		mIncomingMessageDelegateHash.Add (roomName, imDelegate);

		if (mDisconnectedRoomDelegateHash.ContainsKey (roomName)) {
			mDisconnectedRoomDelegateHash.Remove(roomName);
		}
		mDisconnectedRoomDelegateHash.Add (roomName, rdDelegate);

		if (mReconnectedRoomDelegateHash.ContainsKey (roomName)) {
			mReconnectedRoomDelegateHash.Remove(roomName);
		}
		mReconnectedRoomDelegateHash.Add (roomName, rrDelegate);
	}
	
	/// <summary>
	/// Clears the enter, incoming, disconnected and reconnected entries right away, so replies of
	/// those kinds for this room that arrive afterwards are only logged; the failed-to-enter entry
	/// is kept.
	/// </summary>
	public void LeaveRoom(string roomName, LeaveRoomDelegate listener) {
		CylarixHubPlugin.LeaveRoom(roomName);

		if (roomName == null) {
			roomName = PUBLIC_ROOM_KEY;
		}

		if (mEnterRoomDelegateHash.ContainsKey (roomName)) {
			mEnterRoomDelegateHash.Remove(roomName);
		}
		
		if (mIncomingMessageDelegateHash.ContainsKey (roomName)) {
			mIncomingMessageDelegateHash.Remove(roomName);
		}

		if (mDisconnectedRoomDelegateHash.ContainsKey (roomName)) {
			mDisconnectedRoomDelegateHash.Remove(roomName);
		}

		if (mReconnectedRoomDelegateHash.ContainsKey (roomName)) {
			mReconnectedRoomDelegateHash.Remove(roomName);
		}

		// A null listener leaves any listener from an earlier call in place. onLeaveRoom does not
		// remove the entry, so it fires for each later leave reply for that room until replaced.
		if (listener != null) {
			if (mLeaveRoomDelegateHash.ContainsKey (roomName)) {
				mLeaveRoomDelegateHash.Remove(roomName);
			}
			mLeaveRoomDelegateHash.Add (roomName, listener);
		}
	}
	
	public void SendChattingMessage(string roomName, string message)
	{
		CylarixHubPlugin.SendChatMessage(roomName, message);
	}
	
	/// <summary>
	/// New-message delegates sit in their own table, which EnterRoom and LeaveRoom do not touch, so
	/// they outlast leaving the room until UnregisterNewMessageDelegate runs.
	/// </summary>
	public void RegisterNewMessageDelegate(string roomName, NewMessageDelegate nmDelegate) {
		CylarixHubPlugin.RegisterNewMessageHandler(roomName);

		if (roomName == null) {
			roomName = PUBLIC_ROOM_KEY;
		}

		if (mNewMessageDelegateHash.ContainsKey (roomName)) {
			mNewMessageDelegateHash.Remove(roomName);
		}
		mNewMessageDelegateHash.Add (roomName, nmDelegate);
	}
	
	public void UnregisterNewMessageDelegate(string roomName) {
		CylarixHubPlugin.UnregisterNewMessageHandler(roomName);

		if (roomName == null) {
			roomName = PUBLIC_ROOM_KEY;
		}

		if (mNewMessageDelegateHash.ContainsKey (roomName)) {
			mNewMessageDelegateHash.Remove(roomName);
		}
	}
	
	public void SetIncomingMessageInterval (string roomName, int interval) {
		CylarixHubPlugin.SetIncomingMessageInterval(roomName, interval);
	}

	public void onEnterRoom(string msg) {
		Debug.Log("onEnterRoom msg:" + msg);

		// If msg is not a JSON object, the cast gives null and the indexer throws. A missing
		// room_name key throws KeyNotFoundException, while a JSON null value gives null and falls
		// through to PUBLIC_ROOM_KEY.
		var dict = Json.Deserialize(msg) as Dictionary<string, object>;
		string roomName = (string)dict["room_name"];
		if (string.IsNullOrEmpty(roomName)) { roomName = PUBLIC_ROOM_KEY; }

		if (mEnterRoomDelegateHash.ContainsKey (roomName)) {
			EnterRoomDelegate erDelegate = (EnterRoomDelegate) mEnterRoomDelegateHash[roomName];

			if (erDelegate != null) {
				// Example: EnterRoom(null, ...) filed the delegate under PUBLIC_ROOM_KEY; a reply
				// with room_name "" maps to that key, finds it, and the delegate receives null
				// again.
				if (roomName == PUBLIC_ROOM_KEY) {
					roomName = null;
				}
				erDelegate(roomName);
			}

		} else {
			Debug.Log("In CylarixChattingHelper, onEnterRoom roomName is not conatin in HashMap roomName:" + roomName);
		}
	}
	
	public void onFailedToEnterRoom(string msg) {
		Debug.Log("onFailedToEnterRoom msg:" + msg);

		var dict = Json.Deserialize(msg) as Dictionary<string, object>;
		string roomName = (string)dict["room_name"];
		if (string.IsNullOrEmpty(roomName)) { roomName = PUBLIC_ROOM_KEY; }
		// MiniJSON returns numbers without a decimal point as long, so the value is unboxed as
		// long and then narrowed to int; a number written with a decimal point would be a double,
		// and the unbox would throw.
		long statusCode = (long)dict["statusCode"];

		if (mFailedToEnterRoomDelegateHash.ContainsKey (roomName)) {
			FailedToEnterRoomDelegate ferDelegate = (FailedToEnterRoomDelegate) mFailedToEnterRoomDelegateHash[roomName];

			if (ferDelegate != null) {
				if (roomName == PUBLIC_ROOM_KEY) {
					roomName = null;
				}
				// No error text is read from the reply, so the delegate always gets an empty
				// message.
				ferDelegate(roomName, (int)statusCode, string.Empty);
			}

		} else {
			Debug.Log("In CylarixChattingHelper, onFailedToEnterRoom roomName is not conatin in HashMap roomName:" + roomName);
		}
	}

	public void onDisconnectedRoom(string msg) {
		var dict = Json.Deserialize(msg) as Dictionary<string, object>;
		string roomName = (string)dict["room_name"];
		if (string.IsNullOrEmpty(roomName)) { roomName = PUBLIC_ROOM_KEY; }

		if (mDisconnectedRoomDelegateHash.ContainsKey (roomName)) {
			DisconnectedRoomDelegate rdDelegate = (DisconnectedRoomDelegate) mDisconnectedRoomDelegateHash[roomName];

			if (rdDelegate != null) {
				if (roomName == PUBLIC_ROOM_KEY) {
					roomName = null;
				}
				rdDelegate(roomName);
			}

		} else {
			Debug.Log("In CylarixChattingHelper, onDisconnectedRoom roomName is not conatin in HashMap roomName:" + roomName);
		}
	}

	public void onReconnectedRoom(string msg) {
		var dict = Json.Deserialize(msg) as Dictionary<string, object>;
		string roomName = (string)dict["room_name"];
		if (string.IsNullOrEmpty(roomName)) { roomName = PUBLIC_ROOM_KEY; }

		if (mReconnectedRoomDelegateHash.ContainsKey (roomName)) {
			ReconnectedRoomDelegate rrDelegate = (ReconnectedRoomDelegate) mReconnectedRoomDelegateHash[roomName];

			if (rrDelegate != null) {
				if (roomName == PUBLIC_ROOM_KEY) {
					roomName = null;
				}
				rrDelegate(roomName);
			}

		} else {
			Debug.Log("In CylarixChattingHelper, onReconnectedRoom roomName is not conatin in HashMap roomName:" + roomName);
		}
	}

	public void onIncomingMessage(string msg) {
		var dict = Json.Deserialize(msg) as Dictionary<string, object>;
		string roomName = (string)dict["room_name"];
		if (string.IsNullOrEmpty(roomName)) { roomName = PUBLIC_ROOM_KEY; }
		// Every element must be an object with msg_time, msg, user_id and nickname; a missing key
		// or a different type throws before any delegate runs. The list is built even when no
		// delegate is registered, and an empty message_list reaches the delegate as an empty list.
		List<object> list = (List<object>)dict["message_list"];
		
		List<ChattingMessage> messageList = new List<ChattingMessage>();
		for (int i=0; i<list.Count; i++) {
			Dictionary<string, object> message = (Dictionary<string, object>)list[i];
			long msg_time = (long)message["msg_time"];
			string msgString = (string)message["msg"];
			string user_id = (string)message["user_id"];
			string nickname = (string)message["nickname"];
			
			ChattingMessage cMessage = new ChattingMessage(user_id, nickname, msgString, msg_time);
			messageList.Add(cMessage);
		}

		if (mIncomingMessageDelegateHash.ContainsKey (roomName)) {
			IncomingMessageDelegate imDelegate = (IncomingMessageDelegate) mIncomingMessageDelegateHash[roomName];

			if (imDelegate != null) {
				if (roomName == PUBLIC_ROOM_KEY) {
					roomName = null;
				}
				imDelegate(roomName, messageList);
			}

		} else {
			Debug.Log("In CylarixChattingHelper, onIncomingMessage roomName is not conatin in HashMap roomName:" + roomName);
		}
	}

	public void onLeaveRoom(string msg) {
		var dict = Json.Deserialize(msg) as Dictionary<string, object>;
		string roomName = (string)dict["room_name"];
		if (string.IsNullOrEmpty(roomName)) { roomName = PUBLIC_ROOM_KEY; }
		
		if (mLeaveRoomDelegateHash.ContainsKey (roomName)) {
			LeaveRoomDelegate lrDelegate = (LeaveRoomDelegate) mLeaveRoomDelegateHash[roomName];

			if (lrDelegate != null) {
				if (roomName == PUBLIC_ROOM_KEY) {
					roomName = null;
				}
				lrDelegate(roomName);
			}
		} else {
			Debug.Log("In CylarixChattingHelper, onLeaveRoom roomName is not conatin in HashMap roomName:" + roomName);
		}
	}

	/// <summary>
	/// Carries no message content, only the room; it uses the table that RegisterNewMessageDelegate
	/// fills.
	/// </summary>
	public void onNewMessage(string msg) {
		var dict = Json.Deserialize(msg) as Dictionary<string, object>;
		string roomName = (string)dict["room_name"];
		if (string.IsNullOrEmpty(roomName)) { roomName = PUBLIC_ROOM_KEY; }

		if (mNewMessageDelegateHash.ContainsKey (roomName)) {
			NewMessageDelegate nmDelegate = (NewMessageDelegate) mNewMessageDelegateHash[roomName];

			if (nmDelegate != null) {
				if (roomName == PUBLIC_ROOM_KEY) {
					roomName = null;
				}
				nmDelegate(roomName);
			}
		} else {
			Debug.Log("In CylarixChattingHelper, onNewMessage roomName is not conatin in HashMap roomName:" + roomName);
		}
	}
}
