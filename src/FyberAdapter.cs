using FyberPlugin;
using QuavaRix.Blueprint;
using UnityEngine;

/// <summary>
/// Asks the rewarded-video network for an ad and plays it for one of the advert places; the
/// advert records give the reward of each place. A finished ad collects the reward, a broken one
/// the fail reward.
/// </summary>
public class FyberAdapter : MonoBehaviour
{
    public enum FyberAdResult
    {
        Ready,
        NoAd,
    }

    public Advert boardOrderAdvertRef;
    public Advert roadShopAdvertRef;
    public Advert letterAdvertRef;

    // The network is asked each time: an ad it offered may be gone by the time it is to be shown.
    private bool adAvailable { get { return RewardedVideo.IsAvailable(); } }

    public void CacheBlueprint()
    {
        foreach (Advert advert in BlueprintStorage.Instance.Tables.Advert.Records.Values)
        {
            switch (advert.Type)
            {
                case AdvertType.BoardOrder:
                    boardOrderAdvertRef = advert;
                    break;
                case AdvertType.RoadShop:
                    roadShopAdvertRef = advert;
                    break;
                case AdvertType.Letter:
                    letterAdvertRef = advert;
                    break;
            }
        }
    }

    public void Request(Core.Action<FyberAdResult> handler)
    {
        RewardedVideo.Request(available =>
        {
            handler(available ? FyberAdResult.Ready : FyberAdResult.NoAd);
        });
    }

    public bool IsReadyBoardOrderAd()
    {
        return adAvailable && boardOrderAdvertRef != null;
    }

    public bool IsReadyRoadShopAd()
    {
        return adAvailable && roadShopAdvertRef != null;
    }

    public bool IsReadyLetterAd()
    {
        return adAvailable && letterAdvertRef != null;
    }

    public void PlayBoardOrderAd()
    {
        Play(boardOrderAdvertRef);
    }

    public void PlayRoadShopAd()
    {
        Play(roadShopAdvertRef);
    }

    public void PlayLetterAd()
    {
        Play(letterAdvertRef);
    }

    private void Play(Advert advert)
    {
        if (!adAvailable || advert == null)
        {
            return;
        }
        RewardedVideo.Show(finished =>
        {
            if (finished)
            {
                NetworkHelper.SendAdvertRewardCollect(advert.ID);
            }
            else
            {
                NetworkHelper.SendAvdvertFailRewardCollect(advert.ID);
            }
        });
    }
}
