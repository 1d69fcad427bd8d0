/*
 * Controls the right-side chat button and its new-message badges. lastChatAt remembers the newest
 * chat time seen, and UpdateNewChatIcon compares it with the town and global chat timestamps to
 * pick which badge, if any, to show. UpdateLastChatTime moves lastChatAt forward, which clears the
 * badges on the next UpdateNewChatIcon call.
 */
using UnityEngine;
using System;
using QuavaRix.Blueprint;

public class MainHUDRSideMenu : MonoBehaviour
{
	private System.DateTime lastChatAt;
	
	void Awake()
	{
		// Starting from the newest existing message means no badge shows for chat that was already
		// there.
		UpdateLastChatTime();
	}
	
	public void Show()
	{
		// The chat button shows only once the avatar's level reaches the level needed for the Chat
		// action.
		this.transform.Find("RUnsafe/H/Chat").gameObject.SetActive(ManagerBase<DataManager>.Instance.GetMyAvatar().Level >= BlueprintStorage.Instance.GetActionPermitLevel(PermitActionType.Chat));
        UpdateNewChatIcon();
	}
	
	public void Hide()
	{
		this.transform.Find("RUnsafe/H/Chat").gameObject.SetActive(false);
	}
	
	public Transform GetChattingTarget()
	{
		return transform.Find("RUnsafe/H/Chat");
	}
    
    public void UpdateNewChatIcon()
    {
        Transform target = GetChattingTarget();
        
        // Town chat takes priority, so at most one of NewT and NewG animates. NewF is switched off
        // in every branch.
        if (this.lastChatAt < ManagerBase<DataManager>.Instance.GetTownChat().lastUpdatedAt)
        {
            target.Find("NewT").gameObject.SetActive(true);
	        target.Find("NewT").GetComponent<Animation>().Play("UILevelUp");
            target.Find("NewG").gameObject.SetActive(false);
	        target.Find("NewG").GetComponent<Animation>().Stop();
            target.Find("NewF").gameObject.SetActive(false);
	        target.Find("NewF").GetComponent<Animation>().Stop();
        }
        else if (this.lastChatAt < ManagerBase<DataManager>.Instance.GetGlobalChat().lastUpdatedAt)
        {
            target.Find("NewG").gameObject.SetActive(true);
	        target.Find("NewG").GetComponent<Animation>().Play("UILevelUp");
            target.Find("NewT").gameObject.SetActive(false);
	        target.Find("NewT").GetComponent<Animation>().Stop();
            target.Find("NewF").gameObject.SetActive(false);
	        target.Find("NewF").GetComponent<Animation>().Stop();
        }
        else
        {
            target.Find("NewT").gameObject.SetActive(false);
	        target.Find("NewT").GetComponent<Animation>().Stop();
            target.Find("NewG").gameObject.SetActive(false);
	        target.Find("NewG").GetComponent<Animation>().Stop();
            target.Find("NewF").gameObject.SetActive(false);
	        target.Find("NewF").GetComponent<Animation>().Stop();
        }
    }
    
    public void UpdateLastChatTime()
    {
        var current = ManagerBase<DataManager>.Instance.GetTownChat().lastUpdatedAt;
        var global = ManagerBase<DataManager>.Instance.GetGlobalChat().lastUpdatedAt;
        // Keeps the later of the two chat timestamps.
        this.lastChatAt = (current > global) ? current : global;
    }
}
