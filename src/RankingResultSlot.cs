/*
 * Shows one past ranking result as a row (category icon and label, rank text, a crown for ranks 1
 * to 3, and a collect button enabled only while the reward is Pending) and handles collecting that
 * reward. UpdateView stores the record and clears the request lock. OnClickCollect reads that
 * stored record, so UpdateView must run first. On collect, each reward kind present gets a fly-out
 * widget spawned near the slot, started 0.7 seconds after the previous one. The FX ids they return
 * go into a single collect request, after which the lock blocks further sends until UpdateView
 * runs again.
 */
using UnityEngine;
using QuavaRix;
using QuavaRix.Blueprint;
using Vector3 = UnityEngine.Vector3;

public class RankingResultSlot : MonoBehaviour
{
    /// <summary>
    /// Base sprite name for the category icon; UpdateView appends the suffix for the record's
    /// category.
    /// </summary>
    private const string Prefix = "Ranking_TapIc";

    private const string Visitor = "01Favor";
    private const string Raft = "02Raft";
    private const string Exp = "03Grown";
    private const string Follower = "04Favorp";
    private const string TownPoint = "05Happy";
    private const string Interior = "06Beauty";
    private const string Supply = "07Money";
    private const string PondFish = "08Fish";

    /// <summary>
    /// Record from the last UpdateView call; OnClickCollect and the storage effect helpers read its
    /// reward lists through this field.
    /// </summary>
    private RankingResultRecord record;

    /// <summary>
    /// Set once a collect request has been sent so further taps send nothing; only UpdateView
    /// clears it, so the button stays inert until the slot is redrawn.
    /// </summary>
    private bool isRequestLock = false;

    /// <summary>
    /// UpdateView 각 항목 Slot UI를 갱신한다.
    /// </summary>
    public void UpdateView(RankingResultRecord record, UIScrollView scrollView)
    {
        this.record = record;
        isRequestLock = false;
        // Lets a drag that starts on this row scroll the parent list.
        transform.FindChild("Child").GetComponent<UIDragScrollView>().scrollView = scrollView;

        var left = transform.Find("Child/LView");
        var sprite = Prefix;
        var text = string.Empty;
        // Categories other than the three handled cases leave the sprite as the bare prefix and
        // the label empty.
        switch (record.Category)
        {
            case RankingCategory.TownVisitor:
                sprite += Visitor;
                text = StringUtil.GetUIString("Ranking_CategoryVisitor");
                break;
            case RankingCategory.RaftPoint:
                sprite += RankingResultSlot.Raft;
                text = StringUtil.GetUIString("Ranking_CategoryRaft");
                break;
            case RankingCategory.PondFishing:
                sprite += PondFish;
                text = StringUtil.GetUIString("Ranking_CategoryPondFish");
                break;
            default:
                break;
        }
        left.FindChild("Icon").GetComponent<UISprite>().spriteName = sprite;
        left.FindChild("Label").GetComponent<UILabel>().text = text;

        var right = transform.Find("Child/RView");
        right.Find("LabelRank").GetComponent<UILabel>().text = StringUtil.GetUIString("Ranking_Rank", record.Rank.ToString());
        // At most one crown is active, and ranks above 3 show none.
        right.Find("Crown/1").gameObject.SetActive(record.Rank == 1);
        right.Find("Crown/2").gameObject.SetActive(record.Rank == 2);
        right.Find("Crown/3").gameObject.SetActive(record.Rank == 3);
        // The button is usable only for Pending; the label below switches between the collect and
        // complete strings on the same condition.
        right.FindChild("Button").GetComponent<TButtonEnabler>().enableButton = (record.RewardCollectState == RankingRewardCollectState.Pending);
        if (record.RewardCollectState == RankingRewardCollectState.Pending) // 보상 받기 가능.
        {
            right.Find("Button/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Ranking_Result_Collect");
        }
        else // 보상 받기 불가능
        {
            right.Find("Button/Label").GetComponent<UILabel>().text = StringUtil.GetUIString("Ranking_Result_Complete");
        }
    }

    /// <summary>
    /// OnClickCollect 보상받기 버튼을 클릭했을 때 처리.
    /// </summary>
    public void OnClickCollect()
    {
        // Nothing is sent without a stored record or reward data.
        if (record == null || record.RankingReward == null)
        {
            return;
        }
        if (isRequestLock)
        {
            return;
        }

        // Each reward kind present adds 0.7 seconds for the next one. For example, coin, heart and
        // stuff rewards with no crystal start at 0, 0.7 and 1.4 seconds.
        float delayInSec = 0.0f;
        // Ids stay 0 for reward kinds that are absent. Equipment, furniture and stuff all assign
        // cashFxId, so when several are present the last one assigned (stuff, then furniture, then
        // equipment) is the id sent.
        long cashFxId = 0L;
        long coinFxId = 0L;
        long crystalFxId = 0L;
        long heartFxId = 0L;

        if (record.RankingReward.Coin != 0)
        {
            coinFxId = PlayCoinRewardEffect(transform, record.RankingReward.Coin, delayInSec);
            delayInSec += 0.7f;
        }
        if (record.RankingReward.Crystal != 0)
        {
            crystalFxId = PlayCrystalRewardEffect(transform, record.RankingReward.Crystal, delayInSec);
            delayInSec += 0.7f;
        }
        if (record.RankingReward.Heart != 0)
        {
            heartFxId = PlayHeartRewardEffect(transform, record.RankingReward.Heart, delayInSec);
            delayInSec += 0.7f;
        }
        // A null list and an empty list are both skipped.
        if (record.RankingReward.Equipment != null)
        {
            if (record.RankingReward.Equipment.Count != 0)
            {
                cashFxId = PlayStorageRewardEquipmentEffect(transform, delayInSec);
                delayInSec += 0.7f;
            }
        }
        if (record.RankingReward.Furniture != null)
        {
            if (record.RankingReward.Furniture.Count != 0)
            {
                cashFxId = PlayStorageRewardFurnitureEffect(transform, delayInSec);
                delayInSec += 0.7f;
            }
        }
        if (record.RankingReward.Stuff != null)
        {
            if (record.RankingReward.Stuff.Count != 0)
            {
                cashFxId = PlayStorageRewardEffect(transform, delayInSec);
                delayInSec += 0.7f;
            }
        }

        // 보상 받겠다는 요청을 서버에 보낸다. 서버는 받을 수 없으면 에러메세지를 던진다.
        NetworkHelper.SendRankingRewardCollect(record.Category, record.TurnId, cashFxId, coinFxId, crystalFxId, heartFxId);

        // Set after the send, so a second tap before the slot is redrawn returns at the check
        // above.
        isRequestLock = true;
    }

    /// <summary>
    /// Takes an FX id, spawns the coin widget at the slot's world position, then nudges it by a
    /// random integer in -30 to 29 on x and y. It shows "+" and the formatted amount and waits
    /// delayInSec before starting. The returned id is passed to the collect request.
    /// </summary>
    private long PlayCoinRewardEffect(Transform view, int coin, float delayInSec)
    {
        long fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject coinWidget = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Coin");
        coinWidget.transform.position = view.position;
        coinWidget.transform.localPosition += new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), 0);
        MagnetCoin magnetCoin = coinWidget.GetComponent<MagnetCoin>();
        magnetCoin.value = "+" + coin.ToNumberString();
        magnetCoin.fxID = fxID;
        magnetCoin.startDelayInSec = delayInSec;
        return fxID;
    }

    /// <summary>
    /// Same steps as the coin effect, using the crystal widget and amount.
    /// </summary>
    private long PlayCrystalRewardEffect(Transform view, int crystal, float delayInSec)
    {
        long fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject crystalWidget = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Crystal");
        crystalWidget.transform.position = view.position;
        crystalWidget.transform.localPosition += new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), 0);
        MagnetCrystal magnetCrystal = crystalWidget.GetComponent<MagnetCrystal>();
        magnetCrystal.value = "+" + crystal.ToNumberString();
        magnetCrystal.fxID = fxID;
        magnetCrystal.startDelayInSec = delayInSec;
        return fxID;
    }

    /// <summary>
    /// Same steps as the coin effect, using the heart widget and amount.
    /// </summary>
    private long PlayHeartRewardEffect(Transform view, int heart, float delayInSec)
    {
        long fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject heartWidget = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Heart");
        heartWidget.transform.position = view.position;
        heartWidget.transform.localPosition += new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), 0);
        MagnetHeart magnetHeart = heartWidget.GetComponent<MagnetHeart>();
        magnetHeart.value = "+" + heart.ToNumberString();
        magnetHeart.fxID = fxID;
        magnetHeart.startDelayInSec = delayInSec;
        return fxID;
    }

    /// <summary>
    /// Shows only the first Stuff entry. Its blueprint row supplies the icon name and the type
    /// passed to the item widget. OnClickCollect calls this only after checking the list is
    /// non-empty, so index 0 exists.
    /// </summary>
    private long PlayStorageRewardEffect(Transform view, float delayInSec)
    {
        // Stuff 아이템 획득.
        long fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject storageWidget = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Item");
        storageWidget.transform.position = view.position;
        storageWidget.transform.localPosition += new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), 0);
        // Indexes the Stuff table by the entry's ItemRef.
        QuavaRix.Blueprint.Stuff stuffData = BlueprintStorage.Instance.Tables.Stuff[this.record.RankingReward.Stuff[0].ItemRef];
        Texture texture = ResourceHelper.GetItemIconTextureByName(stuffData.Name);
        MagnetItem magnetItem = storageWidget.GetComponent<MagnetItem>();
        magnetItem.SetItemTexture(texture, stuffData.Type, StuffRare.Undefined);
        magnetItem.startDelayInSec = delayInSec;
        return fxID;
    }

    /// <summary>
    /// Shows only the first Equipment entry, using its icon and the Grade from the Equipment
    /// blueprint table for the same ItemRef.
    /// </summary>
    private long PlayStorageRewardEquipmentEffect(Transform view, float delayInSec)
    {
        // Equipment 아이템 획득.
        long fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject storageWidget = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Equipment");
        storageWidget.transform.position = view.position;
        storageWidget.transform.localPosition += new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), 0);
        Texture texture = ResourceHelper.GetEquipmentIconTextureById(this.record.RankingReward.Equipment[0].ItemRef);
        MagnetEquipment magnetEquipment = storageWidget.GetComponent<MagnetEquipment>();
        magnetEquipment.SetEquipmentTexture(texture, BlueprintStorage.Instance.Tables.Equipment[this.record.RankingReward.Equipment[0].ItemRef].Grade);
        magnetEquipment.startDelayInSec = delayInSec;
        return fxID;
    }

    /// <summary>
    /// Shows only the first Furniture entry's icon; no grade is passed for furniture.
    /// </summary>
    private long PlayStorageRewardFurnitureEffect(Transform view, float delayInSec)
    {
        // Furniture 아이템 획득.
        long fxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject storageWidget = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Furniture");
        storageWidget.transform.position = view.position;
        storageWidget.transform.localPosition += new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), 0);
        Texture texture = ResourceHelper.GetFurnitureIconTextureById(this.record.RankingReward.Furniture[0].ItemRef);
        MagnetFurniture magnetFurniture = storageWidget.GetComponent<MagnetFurniture>();
        magnetFurniture.SetFurnitureTexture(texture);
        magnetFurniture.startDelayInSec = delayInSec;
        return fxID;
    }
}
