/*
 * Builds an AvatarPreview for a visited resident from the resident data and the current town. It
 * stamps a cache expiry a configured number of minutes after server time. Relations can then be
 * set outright or have the Friend flag cleared.
 */
using System;
using QuavaRix;
using QuavaRix.Blueprint;

// 소셜 동네에서 다른 거주자의 동네로 방문했을 때 세팅되는 데이터
public class SocialData
{
    public SocialData()
    {
        
    }

    public long AvatarId { get; set; }
    public AvatarPreview AvatarInfo { get; set; }

    public DateTime CacheExpireAt { get; set; }

    /// <summary>
    /// houseData, favorRef and favorPoint are accepted but not read.
    /// </summary>
    public void SetAvatarPreview(ResidentData residentData, HouseData houseData, int favorRef = 0, int favorPoint = 0)
    {
        AvatarInfo = new AvatarPreview();

        // When residentData is null, the preview keeps its defaults and AvatarId is left
        // unchanged, but the relation and cache expiry are still set.
        if (residentData != null)
        {
            AvatarId = residentData.ID;
            AvatarInfo.Gender = residentData.Appearence.Gender;
            // The cast to short drops high bits for levels above Int16.MaxValue.
            AvatarInfo.LevelPoint = (short)residentData.Level;
            AvatarInfo.Outfit = residentData.Appearence.GetAvatarOutfit();
            AvatarInfo.GameFriendCount = residentData.GameFriendCount;
            AvatarInfo.FollowerCount = residentData.FollowerCount;
            AvatarInfo.Greeting = residentData.Greeting; // 소셜 등에서 사용하는 거주자의 대표문구. 
            AvatarInfo.Nickname = residentData.Nickname;
            AvatarInfo.TownId = DataManager.Instance.GetTown().ID;
        }

        AvatarInfo.Relation = DataManager.Instance.GetTown().AvatarRelation;

        // For example, with the constant at 10 and Now at 12:00, the cache expires at 12:10.
        CacheExpireAt = NetworkManager.Instance.Now
            + TimeSpan.FromMinutes(BlueprintStorage.Instance.GetConstantInt(ConstantType.SocialInfoCacheMinute));
    }


    public void ChangeSocialRelation(bool addAction, int favorRef, int favorPoint, AvatarRelation relation)
    {
        if (addAction == true)
        {
            AvatarInfo.Relation = relation;
        }
        else
        {
            // Subtracting the masked Friend bit clears only that flag and keeps all other bits.
            // When Friend is not set, the mask is zero and nothing changes.
            AvatarInfo.Relation = (AvatarRelation)(AvatarInfo.Relation - (AvatarInfo.Relation & AvatarRelation.Friend));
        }

    }
}
