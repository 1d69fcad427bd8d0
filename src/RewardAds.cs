/*
 * Forwards every readiness check, play call and advert reference to the FyberAdapter found on this
 * object or a child during Awake.
 */
using UnityEngine;
using QuavaRix.Blueprint;

public class RewardAds : MonoBehaviour
{
    public Advert boardOrderAdvertRef { get { return fyberAds.boardOrderAdvertRef; } }
    public Advert roadShopAdvertRef { get { return fyberAds.roadShopAdvertRef; } }
    public Advert letterAdvertRef { get { return fyberAds.letterAdvertRef; } }

    FyberAdapter fyberAds;

    void Awake()
    {
        // GetComponentInChildren also searches this GameObject itself. Calls made before Awake, or
        // with no adapter present, have no adapter to forward to.
        fyberAds = GetComponentInChildren<FyberAdapter>();
    }

    public void CacheBlueprint()
    {
        fyberAds.CacheBlueprint();
    }

    public bool IsReadyBoardOrderAd()
    {
        return fyberAds.IsReadyBoardOrderAd();
    }

    public bool IsReadyRoadShopAd()
    {
        return fyberAds.IsReadyRoadShopAd();
    }

    public bool IsReadyLetterAd()
    {
        return fyberAds.IsReadyLetterAd();
    }

    public void PlayBoardOrderAd()
    {
        fyberAds.PlayBoardOrderAd();
    }

    public void PlayRoadShopAd()
    {
        fyberAds.PlayRoadShopAd();
    }

    public void PlayLetterAd()
    {
        fyberAds.PlayLetterAd();
    }
}
