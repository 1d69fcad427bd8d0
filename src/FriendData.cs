/*
 * Caches friend and follower lists by page number, each page a FriendPaper with its own ExpireAt.
 * A page counts as stale when it is missing or when its ExpireAt is at or before
 * NetworkManager.Instance.Now, which tells callers to fetch it again. The IsServerSyncing and
 * LastPageNo properties are only stored here. The friend cache can also be edited locally: an add
 * goes to one page, while removal and lookup scan the pages and match on AvatarId.
 */
using System;
using System.Collections.Generic;
using QuavaRix;

public class FriendListData
{
    public Dictionary<Int16, QuavaRix.FriendPaper> FriendList = new Dictionary<short/*pageNo*/, FriendPaper>();

    public bool IsServerSyncing { get; set; }
    public int LastPageNo { get; set; }

    public bool IsCacheExpired(Int16 pageNo)
    {
        if (FriendList.ContainsKey(pageNo) == false)
            return true;
        if (FriendList[pageNo].ExpireAt <= NetworkManager.Instance.Now)
            return true;

        return false;
    }

    /// <summary>
    /// Only the first page the dictionary enumerates gets the new friend, and its ItemList is
    /// created if null. If that page already contains the friend, nothing is added and no other
    /// page is checked. With no pages cached, nothing happens.
    /// </summary>
    public void AddFriend(QuavaRix.FriendPaperItem newFriend)
    {
        foreach (KeyValuePair<Int16, FriendPaper> pair in FriendList)
        {
            if (pair.Value.ItemList == null)
                pair.Value.ItemList = new List<FriendPaperItem>();
            if (pair.Value.ItemList.Contains(newFriend) == true)
                return;
            pair.Value.ItemList.Add(newFriend);
            break;
        }
    }

    public void RemoveFriend(long friendId)
    {
        // Zero is the not-found marker. The inner break only leaves the item loop, so the last
        // scanned page holding the id is the one chosen.
        Int16 pageNo = 0;
        foreach (KeyValuePair<Int16, FriendPaper> pair in FriendList)
        {
            if (pair.Value.ItemList == null)
                continue;

            foreach (FriendPaperItem item in pair.Value.ItemList)
            {
                if (item.AvatarId == friendId)
                {
                    pageNo = pair.Key;
                    break;
                }
            }
        }

        // Only that single page is pruned, and RemoveAll drops every entry on it that has the id.
        if (pageNo != 0)
            FriendList[pageNo].ItemList.RemoveAll(obj => obj.AvatarId == friendId);
    }

    /// <summary>
    /// Returns the first match across pages in enumeration order and skips pages whose ItemList is
    /// null. Returns null when no page holds the id.
    /// </summary>
    public FriendPaperItem FindFriend(long friendId)
    {
        foreach (KeyValuePair<Int16, FriendPaper> pair in FriendList)
        {
            if (pair.Value.ItemList == null)
                continue;

            foreach (FriendPaperItem item in pair.Value.ItemList)
            {
                if (item.AvatarId == friendId)
                    return item;
            }

        }
        
        return null;
    }
}


public class FollowerListData
{
    public Dictionary<Int16, QuavaRix.FriendPaper> FollowerList = new Dictionary<short/*pageNo*/, FriendPaper>();

    public bool IsServerSyncing { get; set; }
    public int LastPageNo { get; set; }

    public bool IsCacheExpired(Int16 pageNo)
    {
        if (FollowerList.ContainsKey(pageNo) == false)
            return true;
        if (FollowerList[pageNo].ExpireAt <= NetworkManager.Instance.Now)
            return true;

        return false;
    }

}
