/*
 * Holds three page-keyed caches of FriendPaper lists for helpers, supply needers and hand needers.
 * Each checks staleness the same way: a page is expired when it is absent or its ExpireAt is not
 * later than NetworkManager.Instance.Now. The sync and first-request flags are plain stored state
 * that this code does not read.
 */
using System;
using System.Collections.Generic;
using QuavaRix;

public class HelperListData
{
    public Dictionary<Int16, QuavaRix.FriendPaper> HelperList = new Dictionary<short/*pageNo*/, FriendPaper>();

    public bool IsServerSyncing { get; set; }
    public bool isFirstHelperReq { get; set; } //서버의 userinfoCache 값으로 확인공중이면 중복요청 막기

    /// <summary>
    /// For example, a page with ExpireAt equal to Now is already expired, because the comparison is
    /// less-or-equal.
    /// </summary>
    public bool IsCacheExpired(Int16 pageNo)
    {
        if (HelperList.ContainsKey(pageNo) == false)
            return true;
        if (HelperList[pageNo].ExpireAt <= NetworkManager.Instance.Now)
            return true;

        return false;
    }
}


public class HelpSupplyNeederListData
{
    public Dictionary<Int16, QuavaRix.FriendPaper> HelpSupplyNeederList = new Dictionary<short/*pageNo*/, FriendPaper>();

    public bool IsServerSyncing { get; set; }
    public bool isFirstSupplyNeederReq { get; set; } //서버의 userinfoCache 값으로 확인공중이면 중복요청 막기

    /// <summary>
    /// Same rule as the helper cache: an absent page or one whose ExpireAt is at or before Now is
    /// stale.
    /// </summary>
    public bool IsCacheExpired(Int16 pageNo)
    {
        if (HelpSupplyNeederList.ContainsKey(pageNo) == false)
            return true;
        if (HelpSupplyNeederList[pageNo].ExpireAt <= NetworkManager.Instance.Now)
            return true;

        return false;
    }
}



public class HelpHandNeederListData
{
    public Dictionary<Int16, QuavaRix.FriendPaper> HelpHandNeederList = new Dictionary<short/*pageNo*/, FriendPaper>();

    public bool IsServerSyncing { get; set; }
    public bool isFirstHandNeederReq { get; set; } //서버의 userinfoCache 값으로 확인공중이면 중복요청 막기

    /// <summary>
    /// Same rule again, applied to the hand-needer pages.
    /// </summary>
    public bool IsCacheExpired(Int16 pageNo)
    {
        if (HelpHandNeederList.ContainsKey(pageNo) == false)
            return true;
        if (HelpHandNeederList[pageNo].ExpireAt <= NetworkManager.Instance.Now)
            return true;

        return false;
    }
}
