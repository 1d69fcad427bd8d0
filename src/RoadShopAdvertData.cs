/*
 * Caches a single road-shop advert paper and treats it as stale when it is missing or its ExpireAt
 * is at or before NetworkManager.Instance.Now.
 */
using QuavaRix;

public class RoadShopAdvertData
{
    public QuavaRix.RoadShopAdvertPaper adRoadShopitemsData { get; set; }

    public bool isFirstRoadShopAdvertPaperReq { get; set; } //서버의 userinfoCache 값으로 확인공중이면 중복요청 막기

    public bool IsCacheExpired()
    {
        if (adRoadShopitemsData == null)
            return true;
        if (adRoadShopitemsData.ExpireAt <= NetworkManager.Instance.Now)
            return true;

        return false;
    }
}
