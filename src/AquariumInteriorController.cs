/*
 * Drives an aquarium building interior: on construction it spawns the interior, a controller per
 * stored fish, paid visitor NPCs and a helper profile widget for each of the river and sea tanks.
 * Fish go through AquaFishManager and are confined to the IndoorAquarium collider of their
 * habitat. Visitors are NPC agents switched between the AquariumVisitor_Default and
 * AquariumVisitor_Inactive states, and helpers are 3D profile icons anchored to each tank's
 * animation transform. Each tank's feed ball is shown or hidden by UpdateFeed, which SpawnHelper
 * calls once the tank animation has stopped. Freeing the interior deactivates visitors and
 * destroys both helper widgets before the base release runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;

public class AquariumInteriorController : InteriorController
{
    /// <summary>
    /// Interior state read by every method; SpawnVisitors also writes the chosen visitors and their
    /// coin back into its VisitorList.
    /// </summary>
    protected AquariumInteriorData lData;
    /// <summary>
    /// Profile widget for the river tank helper, null while no helper is shown; it is reused across
    /// SpawnHelper calls rather than respawned.
    /// </summary>
    private GameObject riverHelperWidget;
    private GameObject seaHelperWidget;

    public AquariumInteriorController(AquariumInteriorData lData)
        : base(lData.InteriorId)
    {
        this.lData = lData;

        // Spawn comes first because the fish, visitor and helper steps all look up IndoorAquarium
        // under interiorObject.
        Spawn();
        SpawnFishes();
        SpawnVisitors();
        SpawnHelper(FishHabitat.River);
        SpawnHelper(FishHabitat.Sea);
    }

    protected override int RefId
    {
        get
        {
            return lData.BuildingInteriorRef.ID;
        }
    }

    protected override string ResName
    {
        get
        {
            return lData.BuildingInteriorRef.Interior;
        }
    }

    protected override int BundleNumber
    {
        get
        {
            return lData.BuildingInteriorRef.BundleNumber;
        }
    }

    public AquariumInteriorData GetInteriorData()
    {
        return this.lData;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // Only an IndoorAquarium on the root object receives the building grade; when none is
        // found this step is skipped without error.
        var aquarium = interiorObject.GetComponent<IndoorAquarium>();
        if (aquarium != null)
        {
            aquarium.SetCurrentGrade(this.lData.BuildingInteriorRef.Grade);
        }

        // The Guidebook child is tagged with an AquariumTool identity of id 0 so it can be
        // recognised through its Identity component; the child must exist, since guideTran is used
        // without a check.
        Transform guideTran = interiorObject.transform.Find("Guidebook");
        Identity id = GOHelper.GetComponent<Identity>(guideTran.gameObject);
        id.instanceID = new InstanceID(IdentifierType.AquariumTool, 0L);
    }

    protected override void OnFree()
    {
        // Visitors are only switched to their inactive state and both helper widgets destroyed
        // here; base.OnFree runs last.
        DespawnVisitors();
        DespawnHelper(FishHabitat.River);
        DespawnHelper(FishHabitat.Sea);

        base.OnFree();
    }

    private void SpawnFishes()
    {
        // A null fish list means there are no fish to spawn.
        if (this.lData.FishList == null)
        {
            return;
        }

        var aquarium = interiorObject.GetComponentInChildren<IndoorAquarium>();
        // River fish are bound to the current river collider, and any other habitat falls through
        // to the sea collider.
        for (int i = 0; i < this.lData.FishList.Count; ++i)
        {
            QuavaRix.Fish fish = lData.FishList[i];
            if (fish.Habitat == FishHabitat.River)
            {
                ManagerBase<AquaFishManager>.Instance.CreateAquaFishController(fish, aquarium.GetCurrentRiverCollider());
            }
            else
            {
                ManagerBase<AquaFishManager>.Instance.CreateAquaFishController(fish, aquarium.GetCurrentSeaCollider());
            }
        }
    }

    /// <summary>
    /// Spawns one fish with the same habitat rule as SpawnFishes; it does not add the fish to
    /// lData.FishList.
    /// </summary>
    public void SpawnFish(QuavaRix.Fish fish)
    {
        var aquarium = interiorObject.GetComponentInChildren<IndoorAquarium>();
        if (fish.Habitat == FishHabitat.River)
        {
            ManagerBase<AquaFishManager>.Instance.CreateAquaFishController(fish, aquarium.GetCurrentRiverCollider());
        }
        else
        {
            ManagerBase<AquaFishManager>.Instance.CreateAquaFishController(fish, aquarium.GetCurrentSeaCollider());
        }
    }

    public void DespawnFish(long fishID)
    {
        // Fish controllers are keyed by an AquaFish InstanceID built from the fish id.
        ManagerBase<AquaFishManager>.Instance.DestroyController(new InstanceID(IdentifierType.AquaFish, fishID));
    }

    /// <summary>
    /// Any habitat other than River is handled as Sea. A widget is destroyed only if one exists,
    /// and the field is nulled so a later SpawnHelper creates a fresh one.
    /// </summary>
    public void DespawnHelper(FishHabitat habitat)
    {
        if (habitat == FishHabitat.River)
        {
            if (this.riverHelperWidget != null)
            {
                GameObject.Destroy(this.riverHelperWidget);
                this.riverHelperWidget = null;
            }
        }
        else
        {
            if (this.seaHelperWidget != null)
            {
                GameObject.Destroy(this.seaHelperWidget);
                this.seaHelperWidget = null;
            }
        }
    }

    public void SpawnHelper(FishHabitat habitat)
    {
        var aquarium = interiorObject.GetComponentInChildren<IndoorAquarium>();
        // anim stays null for a habitat that is neither River nor Sea, so the feed is then updated
        // at once.
        Animation anim = null;
        if (habitat == FishHabitat.River)
        {
            anim = aquarium.GetCurrentRiverAnim();
            // A helper is shown only when the tank data exists and its HelperId is positive;
            // otherwise any existing widget is removed.
            if (lData.RiverFishTank != null && lData.RiverFishTank.HelperId > 0L)
            {
                if (this.riverHelperWidget == null)
                {
                    // Created once and kept; later calls only refresh its data.
                    this.riverHelperWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
                }
                // The profile for this helper id is anchored to the tank's animation transform.
                this.riverHelperWidget.GetComponent<UIPropProfile>().SetData(lData.RiverFishTank.HelperId, anim.transform, 0f, false);
            }
            else
            {
                this.DespawnHelper(habitat);
            }
        }
        else if (habitat == FishHabitat.Sea)
        {
            anim = aquarium.GetCurrentSeaAnim();
            if (lData.SeaFishTank != null && lData.SeaFishTank.HelperId > 0L)
            {
                if (this.seaHelperWidget == null)
                {
                    this.seaHelperWidget = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "ICON_3D_Profile", GameManager.Scene.FXGroup.transform);
                }
                this.seaHelperWidget.GetComponent<UIPropProfile>().SetData(lData.SeaFishTank.HelperId, anim.transform, 0f, false);
            }
            else
            {
                this.DespawnHelper(habitat);
            }
        }

        // While the tank animation is playing, the feed update is deferred to a coroutine run on
        // the aquarium component, so it ends with that component; otherwise the feed ball is set
        // straight away.
        if (anim != null && anim.isPlaying)
        {
            aquarium.StartCoroutine(WaitFeedAnim(anim, habitat));
        }
        else
        {
            this.UpdateFeed(habitat);
        }
    }

    /// <summary>
    /// Polls once per frame until the animation stops, then sets the feed ball for the habitat.
    /// </summary>
    private IEnumerator WaitFeedAnim(Animation anim, FishHabitat habitat)
    {
        while (anim.isPlaying)
        {
            yield return null;
        }

        this.UpdateFeed(habitat);
    }

    private void DespawnVisitors()
    {
        // Each visitor's NPC agent is found by its NPC reference id and switched back to the
        // inactive state.
        if (lData.VisitorList != null)
        {
            foreach (VisitorData visitor in lData.VisitorList)
            {
                var agent = ManagerBase<AgentManager>.Instance.GetAgent(new InstanceID(IdentifierType.Npc, visitor.NpcRef.ID));
                NTAgentHelper.ChangeState(agent, "AquariumVisitor_Inactive");
            }
        }
    }

    private void SpawnVisitors()
    {
        // Visitors appear only in the player's own town.
        if (!ManagerBase<DataManager>.Instance.IsInMyTown())
        {
            return;
        }

        // The pending fish reward is computed from the remaining reward, start time, rate and the
        // building's coin cap; under 10 coins no visitors spawn, since a paid visitor takes at
        // least 10.
        int baseReward = DataHelper.CalcAquariumReward(this.lData.RemainFishReward, this.lData.FishRewardStartAt,
            this.lData.FishRewardPerTime, this.lData.BuildingInteriorRef.CoinLimit);
        if (baseReward < 10)
        {
            return;
        }

        List<int> npcList = new List<int>();
        // Candidates are all NPC blueprints whose default agent state is AquariumVisitor_Inactive.
        foreach (var pair in BlueprintStorage.Instance.Tables.Npc.Records)
        {
            if (("AquariumVisitor_Inactive").Equals(pair.Value.DefaultAgentState))
            {
                npcList.Add(pair.Value.ID);
            }
        }

        // Integer Random.Range excludes its maximum, so the count runs from VisitorMin to one less
        // than the smaller of VisitorMax and the candidate count; for example, VisitorMin 1,
        // VisitorMax 4 and 6 candidates give 1 to 3 visitors.
        int visitorCount = Random.Range(this.lData.BuildingInteriorRef.VisitorMin,
            Mathf.Min(this.lData.BuildingInteriorRef.VisitorMax, npcList.Count));
        if (visitorCount <= 0)
        {
            return;
        }

        for (int i = 0; i < visitorCount; ++i)
        {
            // Picks without replacement: the chosen NPC is removed from the candidates, so no NPC
            // is added twice in one pass.
            int rand = Random.Range(0, npcList.Count);
            int npcRefID = npcList[rand];

            this.lData.VisitorList.Add(new VisitorData(npcRefID));
            npcList.RemoveAt(rand);
        }

        // Coins are split greedily: while at least 10 remain, each visitor takes a random 10 to
        // baseReward-1, and the remainder goes to the first visitor. With baseReward 50 and three
        // visitors, draws of 30 and 15 leave 5, the third gets nothing and the first ends with 35.
        // Every visitor is set to the default state, paid or not.
        foreach (var visitor in this.lData.VisitorList)
        {
            if (baseReward >= 10)
            {
                int reward = Random.Range(10, baseReward);
                visitor.Coin = reward;
                baseReward -= reward;
            }

            var agent = ManagerBase<AgentManager>.Instance.GetAgent(new InstanceID(IdentifierType.Npc, visitor.NpcRef.ID));
            NTAgentHelper.ChangeState(agent, "AquariumVisitor_Default");
        }

        this.lData.VisitorList[0].Coin += baseReward;
    }

    /// <summary>
    /// The feed ball is shown only when visiting another player's town, the tank holds at least one
    /// fish of this habitat, and that tank has no helper. In another town with two sea fish and
    /// SeaFishTank.HelperId 0 the sea ball is shown; with HelperId 5 it is hidden, and in the own
    /// town it is always hidden.
    /// </summary>
    public void UpdateFeed(FishHabitat habitat)
    {
        var aquarium = interiorObject.GetComponentInChildren<IndoorAquarium>();

        bool isFeedShared = ManagerBase<DataManager>.Instance.IsInMyTown() == false;

        GameObject feedBall = null;
        if (habitat == FishHabitat.River)
        {
            feedBall = aquarium.GetCurrentRiverFeed().gameObject;
            if (lData.FishList == null || !lData.FishList.Exists((obj) => obj.Habitat == habitat))
            {
                isFeedShared = false;
            }
            else if(isFeedShared && lData.RiverFishTank != null && lData.RiverFishTank.HelperId > 0L)
            {
                isFeedShared = false;
            }
        }
        else if (habitat == FishHabitat.Sea)
        {
            feedBall = aquarium.GetCurrentSeaFeed().gameObject;
            if (lData.FishList == null || !lData.FishList.Exists((obj) => obj.Habitat == habitat))
            {
                isFeedShared = false;
            }
            else if(isFeedShared && lData.SeaFishTank != null && lData.SeaFishTank.HelperId > 0L)
            {
                isFeedShared = false;
            }
        }

        // Other habitats leave feedBall null, so nothing changes.
        if (feedBall != null)
        {
            feedBall.SetActive(isFeedShared);
        }
    }

    public void ActiveCamera(FishHabitat habitat)
    {
        // Camera calls reach only an IndoorAquarium on the root object and do nothing when none is
        // there; activation also passes the building grade.
        var aquarium = interiorObject.GetComponent<IndoorAquarium>();
        if (aquarium != null)
        {
            aquarium.ActiveCamera(habitat, this.lData.BuildingInteriorRef.Grade);
        }
    }

    public void DeactiveCamera()
    {
        var aquarium = interiorObject.GetComponent<IndoorAquarium>();
        if (aquarium != null)
        {
            aquarium.DeactiveCamera();
        }
    }
}
