/*
 * Keeps the on-screen asset counters (coin, crystal, heart, experience, level, silo and barn
 * totals) in step with reward and consume animations, and writes server-sent asset changes into
 * the player's avatar data. Each animation gets an FX ID from AssignFX, and that ID stays in
 * fxInProgress until UnassignFX is called. Display changes are queued by Enqueue with that ID, and
 * Update applies them to the avatar's Fx fields only once the ID is no longer in progress, or at
 * once when the ID is 0. The PlayRewardEffect and EnqueueReward/Consume methods spawn magnet or
 * sink widgets and pair them with such queued changes, while the Apply methods set the real stored
 * values directly with no queueing. Flush applies everything still pending and resets the avatar's
 * FX state.
 */
using UnityEngine;
using Core;
using QuavaRix;
using System.Collections.Generic;
using QuavaRix.Blueprint;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

// UI change in sequence
public class AssetChangesetManager : ManagerBase<AssetChangesetManager>, IUpdatable
{
    /// <summary>
    /// Kinds of queued display change; ApplyFX switches on this value to decide which avatar Fx
    /// field a change touches and which subclass to cast it to.
    /// </summary>
    public enum AssetChangeTypes
    {
        // level
        Exp,
        Level,
        LevelAction,
        // money
        Coin,
        Crystal,
        Heart,
        // storage
        StorageSiloCount,
        StorageBarnCount,
    };
    #region AssetChange
    /// <summary>
    /// Shared part of every queued change. The protected constructor means only the nested
    /// subclasses create one, and each subclass fixes its own changeType so ApplyFX can cast back
    /// to the right subclass.
    /// </summary>
    public class AssetChangeBase
    {
        protected AssetChangeBase(long fxID, AssetChangeTypes changeType)
        {
            this.fxID = fxID;
            this.changeType = changeType;
        }
        /// <summary>
        /// Effect this change waits for. A value of 0 means no effect, so Update applies the change
        /// on its first pass, since AssignFX never hands out 0.
        /// </summary>
        public long fxID;
        public AssetChangeTypes changeType;
    }
    public class AssetChangeCoin : AssetChangeBase
    {
        public AssetChangeCoin(long fxID) : base(fxID, AssetChangeTypes.Coin)
        {
        }
        /// <summary>
        /// Only DeltaCoin is read when this change is applied; the consume paths build it without a
        /// NewCoin value.
        /// </summary>
        public AvatarMoneyChangeCoin changeSrc;
    }
    public class AssetChangeHeart : AssetChangeBase
    {
        public AssetChangeHeart(long fxID) : base(fxID, AssetChangeTypes.Heart)
        {
        }
        public AvatarMoneyChangeHeart changeSrc;
    }
    public class AssetChangeCrystal : AssetChangeBase
    {
        public AssetChangeCrystal(long fxID) : base(fxID, AssetChangeTypes.Crystal)
        {
        }
        public AvatarMoneyChangeCrystal changeSrc;
    }
    public class AssetChangeLevel : AssetChangeBase
    {
        public AssetChangeLevel(long fxID) : base(fxID, AssetChangeTypes.Level)
        {
        }
        public AvatarLevelChangeLevel changeSrc;
    }
    public class AssetChangeExp : AssetChangeBase
    {
        /// <summary>
        /// level records the avatar level the experience was earned at; ApplyFX drops the delta if
        /// the avatar's Level differs when the change is applied.
        /// </summary>
        public AssetChangeExp(long fxID, int level) : base(fxID, AssetChangeTypes.Exp)
        {
            this.level = level;
        }
        public int level;
        public AvatarLevelChangeExp changeSrc;
    }
    public class AssetChangeLevelAction : AssetChangeBase
    {
        public AssetChangeLevelAction(long fxID) : base(fxID, AssetChangeTypes.LevelAction)
        {
        }
        /// <summary>
        /// Callback run by ApplyFX when this change is reached; its bool result is discarded.
        /// </summary>
        public Func<bool> action;
    }
    public class AssetChangeSiloCount : AssetChangeBase
    {
        public AssetChangeSiloCount(long fxID) : base(fxID, AssetChangeTypes.StorageSiloCount)
        {
        }
        public SiloItemChangeCount changeSrc;
    }
    public class AssetChangeBarnCount : AssetChangeBase
    {
        public AssetChangeBarnCount(long fxID) : base(fxID, AssetChangeTypes.StorageBarnCount)
        {
        }
        public BarnItemChangeCount changeSrc;
    }
    #endregion
    #region Fields
    /// <summary>
    /// Last queue ID issued by Enqueue; Clear resets it to 0, so the first ID after a reset is 1.
    /// </summary>
    long lastID = 0;
    /// <summary>
    /// Queue IDs taken out of waitingQ while their FX was still playing; UpdateDeltaInProgress
    /// applies them once their FX ends, keeping their relative order.
    /// </summary>
    List<long> deltasInProgress = new List<long>();
    /// <summary>
    /// IDs in enqueue order that Update has not looked at yet.
    /// </summary>
    Queue<long> waitingQ = new Queue<long>();
    /// <summary>
    /// Owns every pending change by queue ID. An entry is removed when its change is applied, or
    /// when Flush or Clear empties the whole set.
    /// </summary>
    Dictionary<long, AssetChangeBase> changes = new Dictionary<long, AssetChangeBase>();
    /// <summary>
    /// Counter for FX IDs. Clear does not reset it, so IDs keep growing across Awake and UnloadGame
    /// and an ID is not handed out twice.
    /// </summary>
    long lastFxID = 0;
    /// <summary>
    /// FX IDs whose animation is still running; a queued change carrying one of these IDs is held
    /// back.
    /// </summary>
    HashSet<long> fxInProgress = new HashSet<long>();
    #endregion
    #region Method
    public override void Awake()
    {
        Clear();
    }
    public override void UnloadGame()
    {
        Clear();
    }
    /// <summary>
    /// Empties the queues and the pending set, dropping queued changes without applying them,
    /// unlike Flush; in-progress FX IDs are forgotten too.
    /// </summary>
    void Clear()
    {
        lastID = 0;
        deltasInProgress.Clear();
        waitingQ.Clear();
        changes.Clear();
        fxInProgress.Clear();
    }
    /// <summary>
    /// Issues a new FX ID, starting at 1, and marks it in progress; any change queued with it is
    /// held until UnassignFX removes it.
    /// </summary>
    public long AssignFX()
    {
        ++lastFxID;
        fxInProgress.Add(lastFxID);
        return lastFxID;
    }
    /// <summary>
    /// Ends an FX, so the next Update applies the held changes that carry this ID. Removing an ID
    /// that is not in the set does nothing.
    /// </summary>
    public void UnassignFX(long fxID)
    {
        fxInProgress.Remove(fxID);
    }
    #region PlayRewardFX
    /// <summary>
    /// Spawns a coin magnet at the view's position, labelled with the amount, and tags it with a
    /// fresh FX ID. The ID is returned so a matching coin change can be queued against it.
    /// </summary>
    public long PlayRewardEffectCoin(UnityEngine.Transform view, int coin)
    {
        long ret = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Coin");
        fx.transform.position = view.position;
        MagnetCoin magnetCoin = fx.GetComponent<MagnetCoin>();
        magnetCoin.value = "+" + coin.ToNumberString();
        magnetCoin.fxID = ret;
        return ret;
    }
    /// <summary>
    /// Crystal version of PlayRewardEffectCoin; the returned ID is the one a crystal change should
    /// carry.
    /// </summary>
    public long PlayRewardEffectCrystal(UnityEngine.Transform view, int crystal)
    {
        long ret = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Crystal");
        fx.transform.position = view.position;
        MagnetCrystal magnetCom = fx.GetComponent<MagnetCrystal>();
        magnetCom.value = "+" + crystal.ToNumberString();
        magnetCom.fxID = ret;
        return ret;
    }
    /// <summary>
    /// Heart version of PlayRewardEffectCoin, with the same FX ID handling.
    /// </summary>
    public long PlayRewardEffectHeart(UnityEngine.Transform view, int heart)
    {
        long ret = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Heart");
        fx.transform.position = view.position;
        MagnetHeart magnetCom = fx.GetComponent<MagnetHeart>();
        magnetCom.value = "+" + heart.ToNumberString();
        magnetCom.fxID = ret;
        return ret;
    }
    /// <summary>
    /// stroageFxID lets several magnets share one FX ID; when it is 0, a new ID is assigned. The
    /// icon is looked up only for a non-null reward with a nonzero Count; otherwise the texture is
    /// set to null.
    /// </summary>
    public long PlayRewardEffectArtifact(UnityEngine.Transform view, RewardItem reward, long stroageFxID = 0)
    {
        if (stroageFxID == 0)
        {
            stroageFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        }
       
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet FieldDeco");
        fx.transform.position = view.position;
        Texture tex = null;
        if (reward != null &&
            reward.Count != 0)
        {
            tex = ResourceHelper.GetFieldDecoIconTextureById(reward.ItemRef);
        }

        MagnetFieldDeco magnetFieldDeco = fx.GetComponent<MagnetFieldDeco>();
        magnetFieldDeco.value = reward.Count;
        magnetFieldDeco.SetFieldDecoTexture(tex);
        magnetFieldDeco.fxID = stroageFxID;
        return stroageFxID;
    }

    /// <summary>
    /// Uses the same field-deco magnet as artifacts but fills it with the specialty texture; FX ID
    /// handling matches PlayRewardEffectArtifact.
    /// </summary>
    public long PlayRewardEffectSpecialty(UnityEngine.Transform view,RewardItem reward, long stroageFxID = 0)
    {
        if (stroageFxID == 0)
        {
            stroageFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        }

        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet FieldDeco");
        fx.transform.position = view.position;
        Texture tex = null;
        if (reward != null &&
            reward.Count != 0)
        {
            tex = ResourceHelper.GetSpecialtyTextureById(reward.ItemRef);
        }

        MagnetFieldDeco magnetFieldDeco = fx.GetComponent<MagnetFieldDeco>();
        magnetFieldDeco.value = reward.Count;
        magnetFieldDeco.SetFieldDecoTexture(tex);
        magnetFieldDeco.fxID = stroageFxID;
        return stroageFxID;
    }

    /// <summary>
    /// Equipment magnet. Besides the icon, it passes the item's grade, read from the Equipment
    /// table by reward.ItemRef.
    /// </summary>
    public long PlayRewardEffectEquip(UnityEngine.Transform view, RewardItem reward, long stroageFxID = 0)
    {
        if (stroageFxID == 0)
        {
            stroageFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        }

        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Equipment");
        fx.transform.position = view.position;
        Texture tex = null;
        if (reward != null &&
            reward.Count != 0)
        {
            tex = ResourceHelper.GetEquipmentIconTextureById(reward.ItemRef);
        }

        MagnetEquipment magnetEquip = fx.GetComponent<MagnetEquipment>();
        magnetEquip.value = reward.Count;
        magnetEquip.SetEquipmentTexture(tex, BlueprintStorage.Instance.Tables.Equipment[reward.ItemRef].Grade);
        magnetEquip.fxID = stroageFxID;
        return stroageFxID;
    }

    /// <summary>
    /// Furniture magnet, with the same FX ID and texture rules as PlayRewardEffectArtifact.
    /// </summary>
    public long PlayRewardEffectFurniture(UnityEngine.Transform view, RewardItem reward, long stroageFxID = 0)
    {
        if (stroageFxID == 0)
        {
            stroageFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        }

        
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Furniture");
        fx.transform.position = view.position;
        Texture tex = null;
        if (reward != null &&
            reward.Count != 0)
        {
            tex = ResourceHelper.GetFurnitureIconTextureById(reward.ItemRef);
        }

        MagnetFurniture magnetFurniture = fx.GetComponent<MagnetFurniture>();
        magnetFurniture.value = reward.Count;
        magnetFurniture.SetFurnitureTexture(tex);
        magnetFurniture.fxID = stroageFxID;
        return stroageFxID;
    }

    /// <summary>
    /// Unlike the other item versions, this returns 0 and spawns nothing for a null reward or a
    /// Count of 0. It assigns an FX ID only after the widget is spawned.
    /// </summary>
    public long PlayRewardEffectStuff(UnityEngine.Transform view, RewardItem reward, long stroageFxID = 0)
    {
        if (reward == null ||
            reward.Count == 0)
        {
            return 0;
        }
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Item");
        fx.transform.position = view.position;
        if (stroageFxID == 0)
        {
            stroageFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        }
        // The Stuff table entry supplies the type and rarity passed to the magnet along with the
        // icon.
        Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[reward.ItemRef];

        MagnetItem magnetItem = fx.GetComponent<MagnetItem>();
        magnetItem.value = reward.Count;
        magnetItem.SetItemTexture(ResourceHelper.GetStuffIconTextureById(reward.ItemRef), stuff.Type, stuff.Rare);
        magnetItem.fxID = stroageFxID;
        return stroageFxID;
    }

    /// <summary>
    /// Looks the ticket up in the Ticket table for both its icon and its type; ticketFxID follows
    /// the same rule that 0 means a new ID is assigned.
    /// </summary>
    public long PlayRewardEffectTicket(UnityEngine.Transform view, RewardItem reward, long ticketFxID = 0)
    {
        if(ticketFxID == 0)
        {
            ticketFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        }
        Ticket ticket = BlueprintStorage.Instance.Tables.Ticket[reward.ItemRef];
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Ticket");
        fx.transform.position = view.position;
        MagnetTicket magnetEquip = fx.GetComponent<MagnetTicket>();
        magnetEquip.value = reward.Count;
        magnetEquip.SetItemTexture(ResourceHelper.GetTicketIconTextureByTicketRef(ticket), ticket.Type);
        magnetEquip.fxID = ticketFxID;
        return ticketFxID;
    }

    /// <summary>
    /// Experience version of PlayRewardEffectCoin; the returned ID is the one experience or level
    /// changes should carry.
    /// </summary>
    public long PlayRewardEffectExp(UnityEngine.Transform view, int exp)
    {
        long ret = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
        GameObject fx = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Exp");
        fx.transform.position = view.position;
        MagnetExp magnetExp = fx.GetComponent<MagnetExp>();
        magnetExp.value = "+" + exp.ToNumberString();
        magnetExp.fxID = ret;
        return ret;
    }
    #endregion
    #region Enqueue
    /// <summary>
    /// Adds the crystal delta to the basket and queues a matching crystal display change with FX ID
    /// 0, so the counter updates on the next Update without waiting for an animation. A delta of 0
    /// does nothing.
    /// </summary>
    public void EnqueueConsumeCrystal(AssetBasketData assetBasket, int crystalDelta)
    {
        if (crystalDelta == 0)
        {
            return;
        }
        assetBasket.AddCrystal(crystalDelta);
        // Only DeltaCrystal is filled in, because ApplyFX reads just the delta.
        AvatarMoneyChangeBase mChange = new AvatarMoneyChangeBase()
        {
            AvatarMoneyChangeCrystal = new AvatarMoneyChangeCrystal()
            {
                DeltaCrystal = crystalDelta,
            },
        };
        var changes = new List<AvatarMoneyChangeBase>();
        changes.Add(mChange);
        ManagerBase<AssetChangesetManager>.Instance.EnqueueMoneyFX(changes, 0, 0, 0);
    }
    /// <summary>
    /// Heart counterpart of EnqueueConsumeCrystal: it updates the basket and queues a heart change
    /// with FX ID 0. A delta of 0 does nothing.
    /// </summary>
    public void EnqueueConsumeHeart(AssetBasketData assetBasket, int heartDelta)
    {
        if (heartDelta == 0)
        {
            return;
        }
        assetBasket.AddHeart(heartDelta);
        AvatarMoneyChangeBase mChange = new AvatarMoneyChangeBase()
        {
            AvatarMoneyChangeHeart = new AvatarMoneyChangeHeart()
            {
                DeltaHeart = heartDelta,
            },
        };
        var changes = new List<AvatarMoneyChangeBase>();
        changes.Add(mChange);
        ManagerBase<AssetChangesetManager>.Instance.EnqueueMoneyFX(changes, 0, 0, 0);
    }
    /// <summary>
    /// Spawns the item magnet 33 units right of screenPos and, for a positive expMultiplier, an
    /// experience magnet 33 units left of it. It then records the gains in the basket and queues
    /// display changes tied to each magnet's own FX ID.
    /// </summary>
    public void EnqueueRewardEffectStuff(AssetBasketData assetBasket, Vector2 screenPos, Stuff stuffRef, int stuffQtyDelta, int expMultiplier, int boostRatio)
    {
        GameObject fxStuffMagnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Item");
        // localPosition is set from a 2D point, so its z becomes 0.
        fxStuffMagnet.transform.localPosition = screenPos + new Vector2(33f, 0f);
        if (expMultiplier > 0)
        {
            // AddExp computes the gained amount from the item ID, multiplier and boost; that
            // result is both the label text and the delta of the queued change.
            int expDelta = assetBasket.AddExp(stuffRef.ID, expMultiplier, boostRatio);
            GameObject fxExpMagnet = ManagerBase<WidgetManager>.Instance.SpawnWidget("Magnet Exp");
            fxExpMagnet.transform.localPosition = screenPos + new Vector2(-33f, 0f);
            MagnetExp magnetExp = fxExpMagnet.GetComponent<MagnetExp>();
            magnetExp.value = "+" + expDelta.ToNumberString();
            // The experience magnet starts 0.6 s after the item magnet.
            magnetExp.startDelayInSec = 0.6f;
            var expFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
            magnetExp.fxID = expFxID;
            // NewExp is left at 0 because ApplyFX only adds DeltaExp for experience changes.
            AvatarLevelChangeExp expChange = new AvatarLevelChangeExp()
            {
                DeltaExp = expDelta,
                NewExp = 0,
            };
            // Tagged with the avatar's current Level, so if Level has changed by the time the
            // change is applied, the delta is not added to FxExp.
            ManagerBase<AssetChangesetManager>.Instance.EnqueueExpFX(expChange, ManagerBase<DataManager>.Instance.GetMyAvatar().Level, expFxID);
        }
        // For a zero or negative quantity, the item magnet is left without an icon, value or FX
        // ID.
        if (stuffQtyDelta > 0)
        {
            MagnetItem magnetComponent = fxStuffMagnet.GetComponent<MagnetItem>();
            magnetComponent.SetItemTexture(ResourceHelper.GetItemIconTextureByName(stuffRef.Name), stuffRef.Type, stuffRef.Rare);
            magnetComponent.value = stuffQtyDelta;
            // Undefined items get an icon and a count but no FX ID and no basket or storage
            // change; only Barn and Silo items update storage.
            if (stuffRef.Type != StuffType.Undefined)
            {
                var stuffFxID = ManagerBase<AssetChangesetManager>.Instance.AssignFX();
                magnetComponent.fxID = stuffFxID;
                if (stuffRef.Type == StuffType.Barn)
                {
                    assetBasket.AddBarnItem(stuffRef.ID, stuffQtyDelta);
                    // The quantity is cast to short for DeltaItemCount, so a value above 32767
                    // would wrap to a negative count.
                    BarnChangeBase barnChange = new BarnChangeBase()
                    {
                        BarnItemChangeCount = new BarnItemChangeCount()
                        {
                            BarnItemRef = stuffRef.ID,
                            DeltaItemCount = (short)stuffQtyDelta,
                        },
                    };
                    ManagerBase<AssetChangesetManager>.Instance.EnqueueBarnFX(barnChange, stuffFxID);
                }
                else if (stuffRef.Type == StuffType.Silo)
                {
                    assetBasket.AddSiloItem(stuffRef.ID, stuffQtyDelta);
                    SiloChangeBase siloChange = new SiloChangeBase()
                    {
                        SiloItemChangeCount = new SiloItemChangeCount()
                        {
                            SiloItemRef = stuffRef.ID,
                            DeltaItemCount = (short)stuffQtyDelta,
                        }
                    };
                    ManagerBase<AssetChangesetManager>.Instance.EnqueueSiloFX(siloChange, stuffFxID);
                }
            }
        }
    }
    /// <summary>
    /// Converts the target's world position, raised by 1 unit, to a UI point and delegates to
    /// EnqueueRewardEffectStuff.
    /// </summary>
    public void EnqueueRewardEffectStuffInField(AssetBasketData assetBasket, GameObject target, Stuff stuffRef, int stuffQtyDelta, int expMultiplier, int boostRatio)
    {
        Vector3 worldPos = target.transform.position + new Vector3(0, 1.0f, 0);
        Vector2 uiPos = GUIUtil.TownWorldToUIScreenPoint(worldPos);
        EnqueueRewardEffectStuff(assetBasket, uiPos, stuffRef, stuffQtyDelta, expMultiplier, boostRatio);
    }
    /// <summary>
    /// Shows a sink widget 2 units above the target and queues the matching coin and storage
    /// changes under one FX ID, so both counters wait for the same sink animation. When coinDelta
    /// is nonzero, the widget shows coins instead of the item count.
    /// </summary>
    public void EnqueueConsumeEffectStuffInField(AssetBasketData assetBasket, GameObject target, Stuff stuffRef, int stuffQtyDelta, int coinDelta)
    {
        GameObject fxStuffSink = ManagerBase<WidgetManager>.Instance.SpawnWidget("Sink Item");
        var pos = target.transform.position + new Vector3(0, 2f, 0);
        var screenPos = GUIUtil.TownWorldToUIScreenPoint(pos);
        fxStuffSink.transform.localPosition = screenPos;
        var stuffFxID = AssignFX();
        SinkItem sinkComponent = fxStuffSink.GetComponent<SinkItem>();
        sinkComponent.startDelayInSec = 0.0f;
        if (coinDelta != 0)
        {
            sinkComponent.value = coinDelta.ToNumberString();
        }
        else
        {
            sinkComponent.value = stuffQtyDelta.ToNumberString();
        }
        sinkComponent.SetItemTexture(ResourceHelper.GetItemIconTextureByName(stuffRef.Name), stuffRef.Type);
        // useCoin follows the same choice as the label above.
        sinkComponent.useCoin = coinDelta != 0;
        sinkComponent.fxID = stuffFxID;

        if (coinDelta != 0)
        {
            assetBasket.AddCoin(coinDelta);
            AvatarMoneyChangeBase mChange = new AvatarMoneyChangeBase()
            {
                AvatarMoneyChangeCoin = new AvatarMoneyChangeCoin()
                {
                    DeltaCoin = coinDelta,
                },
            };
            var changes = new List<AvatarMoneyChangeBase>();
            changes.Add(mChange);
            // The coin change waits on stuffFxID, the sink's ID, rather than using FX ID 0 as the
            // other consume paths do.
            ManagerBase<AssetChangesetManager>.Instance.EnqueueMoneyFX(changes, stuffFxID, 0, 0);
        }
        // Any nonzero quantity is recorded, negative ones included, whereas the reward path only
        // accepts positive quantities.
        if (stuffQtyDelta != 0 && stuffRef.Type != StuffType.Undefined)
        {
            if (stuffRef.Type == StuffType.Barn)
            {
                assetBasket.AddBarnItem(stuffRef.ID, stuffQtyDelta);
                BarnChangeBase barnChange = new BarnChangeBase()
                {
                    BarnItemChangeCount = new BarnItemChangeCount()
                    {
                        BarnItemRef = stuffRef.ID,
                        DeltaItemCount = (short)stuffQtyDelta,
                    },
                };
                ManagerBase<AssetChangesetManager>.Instance.EnqueueBarnFX(barnChange, stuffFxID);
            }
            else if (stuffRef.Type == StuffType.Silo)
            {
                assetBasket.AddSiloItem(stuffRef.ID, stuffQtyDelta);
                SiloChangeBase siloChange = new SiloChangeBase()
                {
                    SiloItemChangeCount = new SiloItemChangeCount()
                    {
                        SiloItemRef = stuffRef.ID,
                        DeltaItemCount = (short)stuffQtyDelta,
                    }
                };
                ManagerBase<AssetChangesetManager>.Instance.EnqueueSiloFX(siloChange, stuffFxID);
            }
        }
    }
    /// <summary>
    /// Gives the change the next sequential ID, stores it in changes and queues the ID. IDs stay
    /// unique until Clear resets lastID, and Update consumes them in this order.
    /// </summary>
    private long Enqueue(AssetChangeBase change)
    {
        lastID++;
        changes.Add(lastID, change);
        waitingQ.Enqueue(lastID);
        return lastID;
    }
    #endregion
    #region Update
    /// <summary>
    /// True while fxID sits between AssignFX and UnassignFX; 0 is never in the set.
    /// </summary>
    public bool IsInProgress(long fxID)
    {
        return fxInProgress.Contains(fxID);
    }
    /// <summary>
    /// Writes the real coin, crystal and heart totals from each change's New values. Each entry is
    /// read for only its first non-null kind, checked in the order coin, crystal, heart. Later
    /// entries of the same kind overwrite earlier ones, so the last one wins.
    /// </summary>
    public void ApplyMoney(List<AvatarMoneyChangeBase> changes)
    {
        AvatarMoneyData moneyData = ManagerBase<DataManager>.Instance.GetMyAvatar().Money;

        for (int i = 0; i < changes.Count; ++i)
        {
            AvatarMoneyChangeBase change = changes[i];
            if (change.AvatarMoneyChangeCoin != null)
            {
                moneyData.Coin = change.AvatarMoneyChangeCoin.NewCoin;
            }
            else if (change.AvatarMoneyChangeCrystal != null)
            {
                moneyData.Crystal = change.AvatarMoneyChangeCrystal.NewCrystal;
            }
            else if (change.AvatarMoneyChangeHeart != null)
            {
                moneyData.Heart = change.AvatarMoneyChangeHeart.NewHeart;
            }
        }
    }
    /// <summary>
    /// Turns each money change into a queued display change carrying the FX ID for its kind, in
    /// list order. A null list does nothing, and an entry with no coin, crystal or heart part is
    /// skipped.
    /// </summary>
    public void EnqueueMoneyFX(List<AvatarMoneyChangeBase> changes, long coinFxID, long crystalFxID, long heartFxID)
    {
        if (changes == null)
        {
            return;
        }
        for (int i = 0; i < changes.Count; ++i)
        {
            AvatarMoneyChangeBase change = changes[i];
            if (change.AvatarMoneyChangeCoin != null)
            {
                AvatarMoneyChangeCoin mChange = change.AvatarMoneyChangeCoin;
                AssetChangeCoin coinChange = new AssetChangeCoin(coinFxID)
                {
                    changeSrc = mChange,
                };
                this.Enqueue(coinChange);
            }
            else if (change.AvatarMoneyChangeCrystal != null)
            {
                AvatarMoneyChangeCrystal mChange = change.AvatarMoneyChangeCrystal;
                AssetChangeCrystal crystalChange = new AssetChangeCrystal(crystalFxID)
                {
                    changeSrc = mChange,
                };
                this.Enqueue(crystalChange);
            }
            else if (change.AvatarMoneyChangeHeart != null)
            {
                AvatarMoneyChangeHeart mChange = change.AvatarMoneyChangeHeart;
                AssetChangeHeart heartChange = new AssetChangeHeart(heartFxID)
                {
                    changeSrc = mChange,
                };
                this.Enqueue(heartChange);
            }
        }
    }
    
    /// <summary>
    /// Writes silo item counts through DataHelper and capacity upgrades into SeedStorage,
    /// refreshing the storage widget after a capacity change. A null list does nothing.
    /// </summary>
    public void ApplySilo(List<SiloChangeBase> silos)
    {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        if (silos != null)
        {
            for (int i = 0; i < silos.Count; ++i)
            {
                SiloChangeBase change = silos[i];
                if (change.SiloItemChangeCount != null)
                {
                    DataHelper.ChangeSiloCount(myAvatar, change.SiloItemChangeCount);
                }
                else if (change.SiloChangeCapacity != null)
                {
                    SiloChangeCapacity changeSrc = change.SiloChangeCapacity;
                    myAvatar.SeedStorage.WareHouseRef = changeSrc.SiloWareHouseRef;
                    myAvatar.SeedStorage.Capacity = changeSrc.SiloCapacity;
                    // The refresh is skipped when no storage widget is returned.
                    StorageWidget storageUI = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");
                    if (storageUI != null)
                    {
                        storageUI.UpdateStorageUpgrade();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Barn counterpart of ApplySilo, writing counts through DataHelper and capacity upgrades into
    /// StuffStorage.
    /// </summary>
    public void ApplyBarn(List<BarnChangeBase> barns)
    {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        if (barns != null)
        {
            for (int i = 0; i < barns.Count; ++i)
            {
                BarnChangeBase change = barns[i];
                if (change.BarnItemChangeCount != null)
                {
                    DataHelper.ChangeBarnCount(myAvatar, change.BarnItemChangeCount);
                }
                else if (change.BarnChangeCapacity != null)
                {
                    BarnChangeCapacity changeSrc = change.BarnChangeCapacity;
                    myAvatar.StuffStorage.WareHouseRef = changeSrc.BarnWareHouseRef;
                    myAvatar.StuffStorage.Capacity = changeSrc.BarnCapacity;
                    StorageWidget storageUI = ManagerBase<WidgetManager>.Instance.GetWidget<StorageWidget>("Storage Widget");
                    if (storageUI != null)
                    {
                        storageUI.UpdateStorageUpgrade();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies cloth bag changes. Capacity changes swap the matching bag's ClothBagRef, item count
    /// changes update the counts and the locally stored new-item lists, and record additions extend
    /// ClothRecord.
    /// </summary>
    public void ApplyClothBag(List<ClothBagChangeBase> clothBags)
    {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        if (clothBags != null)
        {
            for (int i = 0; i < clothBags.Count; ++i)
            {
                ClothBagChangeBase change = clothBags[i];
                if (change.ClothBagChangeCapacity != null)
                {
                    // With a null ClothBagList, or no bag of that type, the capacity change is
                    // ignored.
                    var myClothBagData = myAvatar.ClothBagList?.Find((QuavaRix.ClothBag bag) => { return bag.ClothBagType == change.ClothBagChangeCapacity.ClothBagType; });
                    if (myClothBagData != null)
                    {
                        myClothBagData.ClothBagRef = change.ClothBagChangeCapacity.NewClothBagRef;
                    }
                }
                else if (change.ClothBagChangeItemCount != null)
                {
                    // Picks the locally stored list of equipment refs flagged as new for the
                    // item's socket. Body and HeadAcc each have their own key, and every other
                    // socket reads the BodyAcc key.
                    List<int> sensorData;
                    Equipment equip = BlueprintStorage.Instance.Tables.Equipment[change.ClothBagChangeItemCount.EquipmentRef];
                    if (equip.Socket == Socket.Body)
                    {
                        sensorData = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyCloth);
                    }
                    else if (equip.Socket == Socket.HeadAcc)
                    {
                        sensorData = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewHeadAcc);
                    }
                    else
                    {
                        sensorData = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyAcc);
                    }
                    
                    // A missing list is treated as empty.
                    if (sensorData == null)
                    {
                        sensorData = new List<int>();
                    }

                    // An item is flagged only once and only when its new count is above zero; a
                    // drop to zero does not unflag it.
                    if (!sensorData.Contains(change.ClothBagChangeItemCount.EquipmentRef)
                        && change.ClothBagChangeItemCount.NewItemCount > 0)
                    {
                        sensorData.Add(change.ClothBagChangeItemCount.EquipmentRef);
                    }

                    // The list is written back under the key that matches its socket.
                    if (equip.Socket == Socket.Body)
                    {
                        ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyCloth, sensorData);
                    }
                    else if (equip.Socket == Socket.HeadAcc)
                    {
                        ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewHeadAcc, sensorData);
                    }
                    else if (equip.Socket == Socket.BodyAcc)
                    {
                        ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyAcc, sensorData);
                    }

                    // The stored bag count is changed after the new-item list has been saved.
                    DataHelper.ChangeClothBagItemCount(myAvatar, change.ClothBagChangeItemCount);
                }
                else if (change.ClothBagChangeRecordAdd != null)
                {
                    // The record structures are created on first use; AddRange does not skip IDs
                    // that are already present.
                    if (myAvatar.ClothRecord == null)
                    {
                        myAvatar.ClothRecord = new ClothRecord();
                    }
                    if (myAvatar.ClothRecord.ClothList == null)
                    {
                        myAvatar.ClothRecord.ClothList = new List<int>();
                    }
                    myAvatar.ClothRecord.ClothList.AddRange(change.ClothBagChangeRecordAdd.AddClothList);
                }
            }
        }
    }

    /// <summary>
    /// Cabinet version of the item-count handling in ApplyClothBag, but the count is kept directly
    /// in ClothCabinetItemList. A new count of 0 removes the entry, any other count replaces it,
    /// and a missing entry is added only for a nonzero count.
    /// </summary>
    public void ApplyClosetCabinet(List<ClothCabinetChangeBase> cabinets)
    {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        if (cabinets != null)
        {
            for (int i = 0; i < cabinets.Count; ++i)
            {
                ClothCabinetChangeBase change = cabinets[i];
                if (change.ClothCabinetChangeItemCount != null)
                {
                    List<int> sensorData;
                    Equipment equip = BlueprintStorage.Instance.Tables.Equipment[change.ClothCabinetChangeItemCount.EquipmentRef];
                    if (equip.Socket == Socket.Body)
                    {
                        sensorData = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyCloth);
                    }
                    else if (equip.Socket == Socket.HeadAcc)
                    {
                        sensorData = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewHeadAcc);
                    }
                    else
                    {
                        sensorData = ManagerBase<DataManager>.Instance.GetLocal().GetListData<int>(PlayerLocalData.Key.List_NewBodyAcc);
                    }

                    if (sensorData == null)
                    {
                        sensorData = new List<int>();
                    }
                    
                    if (!sensorData.Contains(change.ClothCabinetChangeItemCount.EquipmentRef)
                        && change.ClothCabinetChangeItemCount.NewItemCount > 0)
                    {
                        sensorData.Add(change.ClothCabinetChangeItemCount.EquipmentRef);
                    }

                    if (equip.Socket == Socket.Body)
                    {
                        ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyCloth, sensorData);
                    }
                    else if (equip.Socket == Socket.HeadAcc)
                    {
                        ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewHeadAcc, sensorData);
                    }
                    else if (equip.Socket == Socket.BodyAcc)
                    {
                        ManagerBase<DataManager>.Instance.GetLocal().SetListData<int>(PlayerLocalData.Key.List_NewBodyAcc, sensorData);
                    }

                    // Matches by EquipmentRef and uses the first match.
                    ClothCabinetItem item = myAvatar.ClothCabinetItemList?.Find((ClothCabinetItem cabinetItem) => { return cabinetItem.EquipmentRef == change.ClothCabinetChangeItemCount.EquipmentRef;});
                    if (item != null)
                    {
                        if (change.ClothCabinetChangeItemCount.NewItemCount == 0)
                        {
                            myAvatar.ClothCabinetItemList.Remove(item);
                        }
                        else
                        {
                            item.ItemCount = change.ClothCabinetChangeItemCount.NewItemCount;
                        }
                    }
                    else
                    {
                        if (change.ClothCabinetChangeItemCount.NewItemCount != 0)
                        {
                            item = new ClothCabinetItem();
                            item.EquipmentRef = change.ClothCabinetChangeItemCount.EquipmentRef;
                            item.ItemCount = change.ClothCabinetChangeItemCount.NewItemCount;
                            myAvatar.ClothCabinetItemList.Add(item);
                        }
                    }
                }
                else if (change.ClothCabinetChangeRecordAdd != null)
                {
                    if (myAvatar.ClothRecord == null)
                    {
                        myAvatar.ClothRecord = new ClothRecord();
                    }
                    if (myAvatar.ClothRecord.ClothList == null)
                    {
                        myAvatar.ClothRecord.ClothList = new List<int>();
                    }
                    myAvatar.ClothRecord.ClothList.AddRange(change.ClothCabinetChangeRecordAdd.AddClothList);
                }
            }
        }
    }

    /// <summary>
    /// Furniture counts go through DataHelper. Record additions create FurnitureRecord and its list
    /// when needed, then append.
    /// </summary>
    public void ApplyFurniture(List<FurnitureChangeBase> furnitures)
    {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        if (furnitures != null)
        {
            for (int i = 0; i < furnitures.Count; ++i)
            {
                FurnitureChangeBase change = furnitures[i];
                if (change.FurnitureItemChangeCount != null)
                {
                    DataHelper.ChangeFurnitureCount(myAvatar, change.FurnitureItemChangeCount);
                }
                else if (change.FurnitureChangeRecordAdd != null)
                {
                    if (myAvatar.FurnitureRecord == null)
                    {
                        myAvatar.FurnitureRecord = new FurnitureRecord();
                        myAvatar.FurnitureRecord.FurnitureList = new List<int>();
                    }
                    if (myAvatar.FurnitureRecord.FurnitureList == null)
                    {
                        myAvatar.FurnitureRecord.FurnitureList = new List<int>();
                    }
                    myAvatar.FurnitureRecord.FurnitureList.AddRange(change.FurnitureChangeRecordAdd.AddFurnitureList);
                }
            }
        }
    }
    /// <summary>
    /// Queues a single experience display change tagged with the given level; a null change does
    /// nothing.
    /// </summary>
    public void EnqueueExpFX(AvatarLevelChangeExp exp, int level, long expFxID)
    {
        if (exp == null)
        {
            return;
        }
        var expChange = new AssetChangeExp(expFxID, level)
        {
            changeSrc = exp,
        };
        this.Enqueue(expChange);
    }
    /// <summary>
    /// Queues only the item-count part of a silo change; a capacity-only change queues nothing.
    /// </summary>
    public void EnqueueSiloFX(SiloChangeBase silo, long siloFxID)
    {
        if (silo.SiloItemChangeCount != null)
        {
            SiloItemChangeCount changeSrc = silo.SiloItemChangeCount;
            AssetChangeSiloCount countChange = new AssetChangeSiloCount(siloFxID)
            {
                changeSrc = changeSrc
            };
            this.Enqueue(countChange);
        }
    }
    /// <summary>
    /// List form of the overload above; every count change in the list shares siloFxID, so all of
    /// them wait for the same effect. A null list does nothing.
    /// </summary>
    public void EnqueueSiloFX(List<SiloChangeBase> silos, long siloFxID)
    {
        if (silos == null)
        {
            return;
        }
        for (int i = 0; i < silos.Count; ++i)
        {
            SiloChangeBase change = silos[i];
            if (change.SiloItemChangeCount != null)
            {
                SiloItemChangeCount changeSrc = change.SiloItemChangeCount;
                AssetChangeSiloCount countChange = new AssetChangeSiloCount(siloFxID)
                {
                    changeSrc = changeSrc
                };
                this.Enqueue(countChange);
            }
        }
    }
    /// <summary>
    /// Barn counterpart of the single EnqueueSiloFX; a capacity-only change queues nothing.
    /// </summary>
    public void EnqueueBarnFX(BarnChangeBase barn, long barnFxID)
    {
        if (barn.BarnItemChangeCount != null)
        {
            BarnItemChangeCount changeSrc = barn.BarnItemChangeCount;
            AssetChangeBarnCount countChange = new AssetChangeBarnCount(barnFxID)
            {
                changeSrc = changeSrc
            };
            this.Enqueue(countChange);
        }
    }
    /// <summary>
    /// List form for barns; all count changes share barnFxID, and a null list does nothing.
    /// </summary>
    public void EnqueueBarnFX(List<BarnChangeBase> barns, long barnFxID)
    {
        if (barns == null)
        {
            return;
        }
        for (int i = 0; i < barns.Count; ++i)
        {
            BarnChangeBase change = barns[i];
            if (change.BarnItemChangeCount != null)
            {
                BarnItemChangeCount changeSrc = change.BarnItemChangeCount;
                AssetChangeBarnCount countChange = new AssetChangeBarnCount(barnFxID)
                {
                    changeSrc = changeSrc
                };
                this.Enqueue(countChange);
            }
        }
    }

    /// <summary>
    /// Artifact counts go through DataHelper. Record additions append AddArtifactList when it is
    /// non-null, creating the record and its list first if needed. A null list does nothing.
    /// </summary>
    public void ApplyArtifact(List<ArtifactChangeBase> changes)
    {
        if (changes==null)
        {
            return;
        }
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        for (int i = 0; i < changes.Count; ++i)
        {
            ArtifactChangeBase change = changes[i];
            if (change.ArtifactItemChangeCount != null)
            {
                DataHelper.ChangeArtifactCount(myAvatar, change.ArtifactItemChangeCount);
            }
            else if (change.ArtifactChangeRecordAdd != null)
            {
                if (myAvatar.ArtifactRecord == null)
                {
                    myAvatar.ArtifactRecord = new ArtifactRecord();
                    myAvatar.ArtifactRecord.ArtifactList = new List<int>();
                }
                if (myAvatar.ArtifactRecord.ArtifactList == null)
                {
                    myAvatar.ArtifactRecord.ArtifactList = new List<int>();
                }
                if (change.ArtifactChangeRecordAdd.AddArtifactList!=null)
                {
                    myAvatar.ArtifactRecord.ArtifactList.AddRange(change.ArtifactChangeRecordAdd.AddArtifactList);
                }
            }
        }
    }

    /// <summary>
    /// Only ticket count changes are handled; other kinds in the list are skipped, and a null list
    /// does nothing.
    /// </summary>
    public void ApplyTicket(List<TicketChangeBase> changes)
    {
        if (changes == null)
        {
            return;
        }
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        for (int i = 0; i < changes.Count; ++i)
        {
            var change = changes[i];
            if (change.TicketItemChangeCount != null)
            {
                DataHelper.ChangeTicketCount(myAvatar, change.TicketItemChangeCount);
            }
        }
    }

    /// <summary>
    /// Each specialty count change is written through DataHelper; entries without one are skipped.
    /// </summary>
    public void ApplySpecialty(List<SpecialtyChangeBase> changes)
    {
        foreach(var change in changes)
        {
            if (change.SpecialtyItemChangeCount != null)
            {
                DataHelper.ChangeSpecialtyCount(ManagerBase<DataManager>.Instance.GetMyAvatar(), change.SpecialtyItemChangeCount);
            }
        }
    }

    /// <summary>
    /// Writes the real level and experience. A level change also reloads MaxExp from the UserLevel
    /// table for the new level and, when the player is in their own town, copies the level to the
    /// resident data. An experience-only change sets Exp to NewExp. A null list does nothing.
    /// </summary>
    public void ApplyLevel(List<AvatarLevelChangeBase> levelChanges)
    {
        if(levelChanges == null)
        {
            return;
        }
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        for (int i = 0; i < levelChanges.Count; ++i)
        {
            AvatarLevelChangeBase change = levelChanges[i];
            if (change.AvatarLevelChangeLevel != null)
            {
                AvatarLevelChangeLevel levelChange = change.AvatarLevelChangeLevel;
                myAvatar.Level = levelChange.NewLevel;
                myAvatar.Stat.Exp = levelChange.NewExp;
                myAvatar.Stat.MaxExp = BlueprintStorage.Instance.Tables.UserLevel[myAvatar.Level].Exp;

                if (ManagerBase<DataManager>.Instance.IsInMyTown())
                {
                    ResidentData resData = ManagerBase<DataManager>.Instance.GetResident();
                    resData.Level = myAvatar.Level;
                }
            }
            else if (change.AvatarLevelChangeExp != null)
            {
                myAvatar.Stat.Exp = change.AvatarLevelChangeExp.NewExp;
            }
        }
    }
    /// <summary>
    /// Queues level and experience display changes in list order, all under expFxID. currentLevel
    /// advances at each level change, so later experience changes are tagged with the level they
    /// were earned at. Example: starting at 5 with [Exp +30, Level 6, Exp +5], the first change is
    /// tagged 5 and the last 6. If the avatar's Level is 6 when they are applied, the +30 is
    /// skipped, FxExp is set to the level change's NewExp, and then +5 is added.
    /// </summary>
    public void EnqueueLevelFX(int currentLevel, List<AvatarLevelChangeBase> levelChanges, long expFxID)
    {
        if (levelChanges == null)
        {
            return;
        }
        for (int i = 0; i < levelChanges.Count; ++i)
        {
            AvatarLevelChangeBase change = levelChanges[i];
            if (change.AvatarLevelChangeLevel != null)
            {
                AvatarLevelChangeLevel levelChange = change.AvatarLevelChangeLevel;
                currentLevel = levelChange.NewLevel;
                AssetChangeLevel assetChange = new AssetChangeLevel(expFxID)
                {
                    changeSrc = levelChange,
                };
                this.Enqueue(assetChange);
            }
            else if (change.AvatarLevelChangeExp != null)
            {
                AssetChangeExp expChange = new AssetChangeExp(expFxID, currentLevel)
                {
                    changeSrc = change.AvatarLevelChangeExp,
                };
                this.Enqueue(expChange);
            }
        }
    }
    /// <summary>
    /// Moves the display state by one change. Experience, money and storage changes add their
    /// deltas to the Fx fields. A level change sets FXLevel, reloads FxMaxExp for that level and
    /// sets FxExp outright. Each cast matches the subclass that the constructor ties to changeType.
    /// </summary>
    private void ApplyFX(AssetChangeBase change)
    {
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        switch (change.changeType)
        {
            case AssetChangeTypes.Exp:
                if (myAvatar.Level == (change as AssetChangeExp).level)
                {
                    myAvatar.Stat.FxExp += (change as AssetChangeExp).changeSrc.DeltaExp;
                }
                break;
            case AssetChangeTypes.Level:
                // FxExp is replaced here, not added to, so experience applied before this level
                // change no longer counts toward the bar.
                myAvatar.FXLevel = (change as AssetChangeLevel).changeSrc.NewLevel;
                myAvatar.Stat.FxMaxExp = BlueprintStorage.Instance.Tables.UserLevel[myAvatar.FXLevel].Exp;
                myAvatar.Stat.FxExp = (change as AssetChangeLevel).changeSrc.NewExp;
                break;
            case AssetChangeTypes.LevelAction:
                (change as AssetChangeLevelAction).action();
                break;
            case AssetChangeTypes.Coin:
                myAvatar.Money.FxCoin += (change as AssetChangeCoin).changeSrc.DeltaCoin;
                break;
            case AssetChangeTypes.Heart:
                myAvatar.Money.FxHeart += (change as AssetChangeHeart).changeSrc.DeltaHeart;
                break;
            case AssetChangeTypes.Crystal:
                myAvatar.Money.FxCrystal += (change as AssetChangeCrystal).changeSrc.DeltaCrystal;
                break;
            case AssetChangeTypes.StorageSiloCount:
                myAvatar.SeedStorage.FxTotalCount += (change as AssetChangeSiloCount).changeSrc.DeltaItemCount;
                break;
            case AssetChangeTypes.StorageBarnCount:
                myAvatar.StuffStorage.FxTotalCount += (change as AssetChangeBarnCount).changeSrc.DeltaItemCount;
                break;
            default:
                DCon.LogWarning("No support change type");
                break;
        }
    }
    /// <summary>
    /// Applies every pending change at once, whether held or not, in the dictionary's enumeration
    /// order rather than queue order. It then empties the queues and calls ResetFX on the avatar if
    /// one exists. fxInProgress is left unchanged, so FX IDs that are still running stay marked.
    /// </summary>
    public void Flush()
    {
        foreach (KeyValuePair<long, AssetChangeBase> pair in changes)
        {
            ApplyFX(pair.Value);
        }
        changes.Clear();
        waitingQ.Clear();
        deltasInProgress.Clear();
        MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
        if (myAvatar != null)
        {
            myAvatar.ResetFX();
        }
    }
    /// <summary>
    /// Handles held changes first, then drains waitingQ completely each frame. A change whose FX is
    /// done, or that has FX ID 0, is applied at once; a change whose FX is still running moves to
    /// deltasInProgress, so later changes can be applied before it. Example: a coin change with FX
    /// 5 still playing, then a crystal change with FX 0: the crystal applies now and the coin waits
    /// until UnassignFX(5).
    /// </summary>
    public void Update()
    {
        if (deltasInProgress.Count > 0)
        {
            UpdateDeltaInProgress(deltasInProgress);
        }
        while (waitingQ.Count > 0)
        {
            // Every branch below dequeues this ID, so the loop always ends.
            long id = waitingQ.Peek();
            AssetChangeBase change = changes[id];
            if (change.fxID == 0 || !fxInProgress.Contains(change.fxID))
            {
                waitingQ.Dequeue();
                ApplyFX(change);
                changes.Remove(id);
                continue;
            }
            //add in progress
            waitingQ.Dequeue();
            // A change moved here is rechecked no earlier than the next Update, because the held
            // list was processed before this loop.
            deltasInProgress.Add(id);
        }
    }
    /// <summary>
    /// Applies and removes every held change whose FX is no longer in progress, keeps the others in
    /// their order, and returns how many are still held.
    /// </summary>
    private int UpdateDeltaInProgress(List<long> deltas)
    {
        // Finished IDs are collected and removed after the loop, because removing them inside the
        // index loop would shift the list and skip the next entry.
        Queue<long> inDone = new Queue<long>();
        for (int i = 0; i < deltas.Count; ++i)
        {
            long id = deltas[i];
            AssetChangeBase change = changes[id];
            if (fxInProgress.Contains(change.fxID))
            {
                continue;
            }
            changes.Remove(id);
            inDone.Enqueue(id);
            ApplyFX(change);
        }
        while (inDone.Count > 0)
        {
            deltas.Remove(inDone.Dequeue());
        }
        return deltas.Count;
    }
    #endregion
    #endregion
}
