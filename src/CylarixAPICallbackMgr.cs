/*
 * Takes string messages named after CylarixAPIInterface callbacks and hands each one to the
 * listener on top of a stack, so the most recently pushed listener handles the reply. A single
 * instance is reached through the Instance property, which finds one among loaded objects or
 * builds a GameObject for it; that first read also creates the listener stack. Most handlers peek
 * the stack and forward the message text unchanged. onWebApi, onStatusChanged, onUpload,
 * onDeviceVolumeChanged and onShowYesNoDialog instead parse the text and call a delegate kept by
 * CylarixHubPlugin. Listeners must be pushed and popped in matching order, and a stack-routed
 * message that arrives while the stack is empty throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Every handler reads the stack through the static instance field rather than through this. A
/// second copy of the component therefore still routes messages to the singleton's listeners, not
/// to its own stack.
/// </summary>
public class CylarixAPICallbackMgr : MonoBehaviour {

	/// <summary>
	/// Backing field for Instance. The handlers dereference it directly, so a handler that runs
	/// before the first Instance read throws NullReferenceException.
	/// </summary>
	private static CylarixAPICallbackMgr instance = null;
	public static CylarixAPICallbackMgr Instance {
		get {
			// Unity's overloaded == also treats a destroyed component as null. After destruction,
			// the next read finds or creates a new object and calls init again, so any previously
			// pushed listeners are gone.
			if(instance == null) {
				// Reuses a component that already sits on a loaded, active object, so a manager
				// placed in a scene keeps its own GameObject and name.
				instance = FindObjectOfType(typeof(CylarixAPICallbackMgr)) as CylarixAPICallbackMgr;
				
				if(instance) {
					// init is called here and not in Awake, so a component placed in the scene
					// still has no stack until this property runs.
					instance.init ();
				}
				else {
					GameObject g = new GameObject("CylarixAPICallbackMgr");
					// AddComponent runs Awake at once, before the init call on the next line, so
					// the stack is still null while Awake runs.
					instance = g.AddComponent(typeof(CylarixAPICallbackMgr)) as CylarixAPICallbackMgr;
					instance.init();
				}
				
			}
			
			// Once set, the same instance is returned on every later read, as long as it has not
			// been destroyed.
			return instance;
		}
	}

	void Awake() {
		print("CylarixAPICallbackMgr | Awake() ");
		// Passing the component keeps its whole GameObject alive across scene loads, so the stack
		// and its listeners survive scene changes. Without this call, a scene change would destroy
		// the object, and the next Instance read would start with an empty stack.
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// Holds CylarixAPIInterface listeners, most recently pushed on top. It is created in init, not
	/// Awake, so it stays null until Instance has been read once.
	/// </summary>
	Stack callbackStack;
	void init() {
		// Replaces any existing stack with a new empty one. Calling init a second time would
		// silently drop every listener, and it is only called from Instance.
		callbackStack = new Stack();
	}

	/// <summary>
	/// Makes listener the sole target of stack-routed messages until it is popped or another
	/// listener is pushed over it. Only this method adds to the stack, so every entry is a
	/// CylarixAPIInterface or null, and the casts in the handlers never fail.
	/// </summary>
	public void PushListener(CylarixAPIInterface listener)
	{
		callbackStack.Push(listener);
	}
	public void PopListener()
	{
		// Removes whatever is on top, without checking who pushed it, and throws
		// InvalidOperationException on an empty stack. Example: A is pushed, then B. If A's owner
		// pops, B is removed and A goes back to receiving messages.
		callbackStack.Pop();
	}

	/// <summary>
	/// Pattern shared by every stack-routed handler: Peek reads the top without removing it, so the
	/// same listener keeps receiving later messages. Peek on an empty stack throws
	/// InvalidOperationException before the null check is reached.
	/// </summary>
	public void onSuccessExternalLogin(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		// This check only catches a null that was pushed through PushListener. It does not guard
		// against an empty stack.
		if(arg != null)
		{
			// The stack is non-generic, so the stored object must be cast back. The cast cannot
			// fail because PushListener accepts only this interface.
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onSuccessExternalLogin(msg);
		}
	}
	/// <summary>
	/// Success and failure replies both go to whoever is on top when they arrive. The stack keeps
	/// no per-request state, so a reply that comes in after a pop reaches the listener now on top.
	/// </summary>
	public void onFailedExternalLogin(string msg) {		
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedExternalLogin(msg);
		}
	}
	void onCheckExternalAccountStatus(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onCheckExternalAccountStatus(msg);
		}
	}
	void onRegisterExternalAccount(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onRegisterExternalAccount(msg);
		}
	}
	public void onCheckClientVersion(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onCheckClientVersion(msg);
		}
	}
	
	public void onFailedToCheckClientVersion(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToCheckClientVersion(msg);
		}
	}
	
	public void onCheckLoginPopup(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onCheckLoginPopup(msg);
		}
	}
	
	public void onFailedToCheckLoginPopup(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToCheckLoginPopup(msg);
		}
	}
	
	public void onInitialize(string msg) {
		// The log is written before Peek, so it still appears when an empty stack then makes Peek
		// throw.
		print("onInitialize");
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onInitialize(msg);
		}
	}
	
	public void onFailedToInitialize(string msg) {
		// Logs the failure text itself, then routes it like any other handler.
		print ("onFailedToInit:" + msg);
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToInitialize(msg);
		}
	}
	
	public void onValidSession(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onValidSession(msg);
		}
	}
	
	public void onInvalidSession(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onInvalidSession(msg);
		}
	}
	/// <summary>
	/// Only the current top listener learns of a login. A listener lower in the stack gets no
	/// replay when it becomes the top again.
	/// </summary>
	public void onLogin(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onLogin(msg);
		}
		
	}
	
	public void onFailedToLogin(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToLogin(msg);
		}
	}
	
	public void onLogout(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onLogout(msg);
		}
	}
	
	public void onFailedToLogout(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToLogout(msg);
		}
	}
	
	public void onUnRegister(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onUnRegister(msg);
		}
	}

	public void onFailedToUnRegister(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToUnRegister(msg);
		}
	}

	public void onLocalUser(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onLocalUser(msg);
		}
	}

	public void onFailedToLocalUser(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToLocalUser(msg);
		}
	}
	public void onSendMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onSendMessage(msg);
		}
	}
	
	public void onFailedToSendMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToSendMessage(msg);
		}
	}
	
	/// <summary>
	/// The only stack-routed handler that reports a null top listener. The others skip a null top
	/// silently.
	/// </summary>
	public void onFriends(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFriends(msg);
		}
		else
		{
			// Reached only when null was pushed. An empty stack has already thrown at Peek above.
			print("listener item is null");
		}
	}
	
	public void onFailedToFriends(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToFriends(msg);
		}
	}
	
	public void onInviteBySms(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onInviteBySms(msg);
		}
	}
	
	public void onFailedToInviteBySms(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToInviteBySms(msg);
		}
	}

	public void onShowProfilePage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onShowProfilePage(msg);
		}
	}
	
	public void onShowLoginGuidePage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onShowLoginGuidePage(msg);
		}
	}
	
	public void onShowAccountSettingPage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onShowAccountSettingPage(msg);
		}
	}

	/// <summary>
	/// Push messages take the same route as request replies, so they also go to whichever listener
	/// is on top when they arrive.
	/// </summary>
	public void onAndroidPushMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onAndroidPushMessage(msg);
		}
	}

	public void onIOSPushMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onIOSPushMessage(msg);
		}
	}

	public void onShowArticlePage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onShowArticlePage(msg);
		}
	}

	public void onShowArticleContentPage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onShowArticleContentPage(msg);
		}
	}

	public void onShowClanArticlePage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onShowClanArticlePage(msg);
		}
	}

	public void onRequestGameFriend(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onRequestGameFriend(msg);
		}
	}

	public void onFailedToRequestGameFriend(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToRequestGameFriend(msg);
		}
	}

	public void onAcceptFriend(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onAcceptFriend(msg);
		}
	}

	public void onFailedToAcceptFriend(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToAcceptFriend(msg);
		}
	}

	public void onRefuseFriend(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onRefuseFriend(msg);
		}
	}

	public void onFailedToRefuseFriend(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToRefuseFriend(msg);
		}
	}

	public void onGetFriendRequestList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetFriendRequestList(msg);
		}
	}

	public void onFailedToGetFriendRequestList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToGetFriendRequestList(msg);
		}
	}

	public void onRandomGameUserList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onRandomGameUserList(msg);
		}
	}

	public void onFailedToRandomGameUserList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToRandomGameUserList(msg);
		}
	}

	public void onStoreLinkUrl(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onStoreLinkUrl(msg);
		}
	}

	public void onFailedToStoreLinkUrl(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToStoreLinkUrl(msg);
		}
	}

	public void onSendSms(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onSendSms(msg);
		}
	}

	public void onFailedToSendSms(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToSendSms(msg);
		}
	}

	public void onFailedGetCountryList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedGetCountryList(msg);
		}
	}

	public void onGetCountryList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetCountryList(msg);
		}
	}

	public void onFailedSetShardId(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedSetShardId(msg);
		}
	}

	public void onSetShardId(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onSetShardId(msg);
		}
	}

	public void onModifyNickName(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onModifyNickName(msg);
		}
	}

	public void onFailedToModifyNickName(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToModifyNickName(msg);
		}
	}

	public void onGetSmsAuthCode(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetSmsAuthCode(msg);
		}
	}

	public void onFailedToGetSmsAuthCode(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToGetSmsAuthCode(msg);
		}
	}

	public void onVerifySmsCode(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onVerifySmsCode(msg);
		}
	}

	public void onFailedToVerifySmsCode(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToVerifySmsCode(msg);
		}
	}

	public void onQueryUserForReward(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onQueryUserForReward(msg);
		}
	}

	public void onFailedToQueryUserForReward(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToQueryUserForReward(msg);
		}
	}
		
	public void onWebApi(string msg)
	{		
		// Assumes the text is a JSON object. Any other top-level value fails this cast or the
		// ContainsKey call below, so no delegate runs.
		Dictionary<String,object> dObj = (Dictionary<string, object>)MiniJSON.Json.Deserialize(msg);
		// A message without requestId is dropped with no log and no listener call.
		if(dObj.ContainsKey("requestId"))
		{
			// MiniJSON reads whole numbers as long, so an integer id unboxes cleanly. An id
			// written with a fraction or exponent would come back as a double and throw
			// InvalidCastException here.
			long requestId = (long)dObj["requestId"];
			// The reply is matched to its caller by id through CylarixHubPlugin, not through the
			// listener stack.
			CylarixHubPlugin.WebApiDelegate onWebApiFunction = CylarixHubPlugin.popCallbackFunction(requestId);
			// The id is stripped before re-serializing, so the delegate receives only the payload.
			// Example: {"requestId":7,"result":1} reaches the delegate as {"result":1}.
			dObj.Remove("requestId");
			// If no delegate is found for the id, the reply is discarded after parsing.
			if(onWebApiFunction != null)
				onWebApiFunction(MiniJSON.Json.Serialize(dObj));
		}
	}

	/// <summary>
	/// Profile photo picker status goes straight to the delegate registered on CylarixHubPlugin,
	/// not to the listener stack.
	/// </summary>
	public void onStatusChanged(string msg)
	{
		// Logs the raw text before parsing, so a malformed message still shows up in the log
		// before the exception.
		print ("onStatusChanged msg:" + msg);
		// Parsing happens before the delegate check, so malformed text throws even when no picker
		// delegate is set.
		Dictionary<String,object> dObj = (Dictionary<string, object>)MiniJSON.Json.Deserialize(msg);
		CylarixHubPlugin.ProfilePickerStatusChangeDelegate onStatusChanged = CylarixHubPlugin.getProfilePickerDelegate();
		if(onStatusChanged != null)
		{
			// status must be present and be a whole number. A missing key throws
			// KeyNotFoundException, and a fractional value fails the long unbox.
			onStatusChanged((long)dObj["status"]);
		}
	}

	public void onUpload(string msg)
	{
		Dictionary<String,object> dObj = (Dictionary<string, object>)MiniJSON.Json.Deserialize(msg);
		// As with the picker status, the upload delegate is read on each message rather than
		// cached in this class.
		CylarixHubPlugin.OnUploadDelegate onUpload = CylarixHubPlugin.getOnUploadDelegate();
		if(onUpload != null)
		{
			// Both keys are required. errorCode must be a whole number, and profile_image may be a
			// JSON string or null, since casting null to string succeeds. Any other value type
			// throws InvalidCastException.
			onUpload((long)dObj["errorCode"], (string)dObj["profile_image"]);
		}
	}

	/// <summary>
	/// Back to stack routing. Unlike the delegate handlers just above, the text is passed on
	/// unparsed, and the listener decodes it.
	/// </summary>
	public void onOldUser(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onOldUser(msg);
		}
	}

	public void onFailedToOldUser(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToOldUser(msg);
		}
	}

	public void onGetRecommendCodeFromSMSMMS(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetRecommendCodeFromSMSMMS(msg);
		}
	}

	public void onFailedToGetRecommendCodeFromSMSMMS(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToGetRecommendCodeFromSMSMMS(msg);
		}
	}

	public void onGetRejoinTimestamp(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetRejoinTimestamp(msg);
		}
	}

	public void onFailedToGetRejoinTimestamp(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToGetRejoinTimestamp(msg);
		}
	}

	public void onHasNewArticle(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onHasNewArticle(msg);
		}
	}

	public void onHasNewClanArticle(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onHasNewClanArticle(msg);
		}
	}

	public void onRegistPhoneNumber(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onRegistPhoneNumber(msg);
		}
	}

	public void onFailedToRegistPhoneNumber(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToRegistPhoneNumber(msg);
		}
	}

	public void onQueryRegistedPhoneInfo(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onQueryRegistedPhoneInfo(msg);
		}
	}

	public void onFailedToQueryRegistedPhoneInfo(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToQueryRegistedPhoneInfo(msg);
		}
	}

	public void onGetInvitationList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetInvitationList(msg);
		}
	}

	public void onGetInflowFriends(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetInflowFriends(msg);
		}
	}

	public void onGetFriendsEx(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetFriendsEx(msg);
		}
	}

	public void onFailedToGetFriendsEx(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToGetFriendsEx(msg);
		}
	}

	/// <summary>
	/// The timeline handlers forward their text unchanged, so any structure in it is the listener's
	/// to interpret.
	/// </summary>
	public void onInitTimeline(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onInitTimeline(msg);
		}
	}

	public void onNewTimeline(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onNewTimeline(msg);
		}
	}

	public void onRefreshTimeline(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onRefreshTimeline(msg);
		}
	}

	public void onGetTimelineList(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onGetTimelineList(msg);
		}
	}

	public void onSendTimelineMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onSendTimelineMessage(msg);
		}
	}

	public void onFailedToSendTimelineMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToSendTimelineMessage(msg);
		}
	}

	public void onSystemPopup(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onSystemPopup(msg);
		}
	}

	public void onInviteByIMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onInviteByIMessage(msg);
		}
	}

	public void onFailedToInviteByIMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToInviteByIMessage(msg);
		}
	}

	/// <summary>
	/// Routed to the top listener like the others. This class does not act on the message itself,
	/// so any reconnect has to come from the listener.
	/// </summary>
	public void onReconnectRequired(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onReconnectRequired(msg);
		}
	}

	public void onQueryInvitedUserReward(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onQueryInvitedUserReward(msg);
		}
	}

	/// <summary>
	/// Last of the stack-routed handlers. The two handlers below use plain text and
	/// CylarixHubPlugin delegates instead.
	/// </summary>
	public void onFailedToSendInvitationMessage(string msg) {
		object arg = (object)(instance.callbackStack.Peek() );
		if(arg != null)
		{
			CylarixAPIInterface listener = (CylarixAPIInterface)arg;
			listener.onFailedToSendInvitationMessage(msg);
		}
	}
	
	/// <summary>
	/// The volume arrives as plain text, not JSON. float.Parse uses the invariant culture, so
	/// "0.5" parses whatever the device locale. Text that is not a number throws
	/// FormatException.
	/// </summary>
	public void onDeviceVolumeChanged(string volume)
	{
		// The delegate is looked up on every call rather than cached here.
		CylarixHubPlugin.DeviceVolumeChangeDelegate onDeviceVolumeChangeFunction = CylarixHubPlugin.getDeviceVolumeChangeDelegate();
		if(onDeviceVolumeChangeFunction != null)
		{
			// Parsing runs only when a delegate exists, so text that is not a number is ignored
			// when none is set.
			onDeviceVolumeChangeFunction(float.Parse(volume, System.Globalization.CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// The selection arrives as plain text rather than JSON, and is reduced to a bool for the
	/// delegate.
	/// </summary>
	public void onShowYesNoDialog(string selection)
	{
		CylarixHubPlugin.YesNoDialogDelegate yesNoDialogFunction = CylarixHubPlugin.getYesNoDialogDelegate();
		if(yesNoDialogFunction != null)
		{
			// The comparison is exact and case-sensitive. "Yes", "YES", an empty string or null
			// all report false, because "yes".Equals(null) returns false rather than throwing.
			if("yes".Equals(selection))
			{
				yesNoDialogFunction(true);
			}
			else
			{
				yesNoDialogFunction(false);
			}
		}
	}
}
