/*
 * Holds the client's in-memory game state in one manager instance: avatars, towns, the current
 * scene location, social lists, chat buffers, store prices and the objects of the current town
 * such as buildings, farms, ranches, factories, trees and decorations. Most groups follow the same
 * shape: a private keyed collection with Get, Add, Del and Clear methods, plus count or
 * latest-timestamp queries over it. State is wiped at two levels. UnloadTown clears the per-town
 * collections, and UnloadGame resets session, avatar, town and social data. A behavior-tree
 * Blackboard gets its static variables in Awake and its scene variables from
 * SetSceneDataToBlackboard. Several getters hand out the live collections, so callers see later
 * changes and should not keep references across a clear that replaces an object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuavaRix;

using Nettention.Proud;
using BehaviorTree;

using Talkative;
using Blueprint = QuavaRix.Blueprint;

public class DataManager : ManagerBase<DataManager>
{
    /// <summary>
    /// Last maintenance record passed to SetMaintenance; it stays until replaced, and none of the
    /// Unload methods clear it.
    /// </summary>
    QuavaRix.Maintenance maintenance;

    /// <summary>
    /// Current real-time notice; it is null after DeleteRealtimeNotice and, like maintenance,
    /// untouched by the clears.
    /// </summary>
    QuavaRix.RealTimeNotice realTimeNotice;

	/// <summary>
	/// Reset to false by OnBeforeTownLoad; nothing in this class sets it to true.
	/// </summary>
	public bool townLoadFinished;

	public int regionRefID;
	public int chatChannel;
	
	/// <summary>
	/// Persisted player settings, one instance for the manager's lifetime; SaveAvatarLocation
	/// writes to it and DeleteSavedUserData wipes it, while the Unload clears leave it alone.
	/// </summary>
	private PlayerLocalData localData = new PlayerLocalData();
	/// <summary>
	/// Replaced with a fresh object in ClearGameData, so callers should fetch it again through
	/// GetGameSession after a game unload.
	/// </summary>
	private GameSessionData gameSessionData = new GameSessionData();

    /// <summary>
    /// Every known avatar keyed by ID, including the local player's MyAvatarData; ReleaseTown trims
    /// it to the local avatar and ClearGameData empties it.
    /// </summary>
    Dictionary<long, AvatarData> avatars         = new Dictionary<long, AvatarData>();
    /// <summary>
    /// ID of the local player's avatar; 0 means none, and GetMyAvatar then returns null. Only
    /// GetNewMyAvatar sets it to a real ID.
    /// </summary>
    long                         myAvatarID;

    /// <summary>
    /// Towns keyed by town ID and added through AddTown; GetTown and GetMyTown treat an ID of 0 as
    /// no town.
    /// </summary>
    Dictionary<long, TownData>   towns           = new Dictionary<long, TownData>();
    
    /// <summary>
    /// Created from server data by SetResident and set back to null by ClearTownData.
    /// </summary>
    ResidentData                 residentData;
    RaftData                     raftData;
    /// <summary>
    /// The four property-backed dictionaries are created once in the constructor and afterwards
    /// only cleared, so a reference taken from a property stays the live collection across town
    /// unloads.
    /// </summary>
    public Dictionary<int, FieldSlot> FieldSlots
    {
        get;
        private set;
    }
    public Dictionary<int, SiteData> Sites
    {
        get;
        private set;
    }
    public Dictionary<long, ShellfishData> Shellfishes
    {
        get;
        private set;
    }
    public Dictionary<long, AnimalData> Animals
    {
        get;
        private set;
    }

    /// <summary>
    /// The chat objects live as long as the manager; their Clear methods empty the buffer and reset
    /// lastUpdatedAt instead of replacing the object.
    /// </summary>
    TownChatData townChatData = new TownChatData();
    GlobalChatData globalChatData = new GlobalChatData();
    /// <summary>
    /// ClearTownData and ClearGameData leave it alone; only ClearTempChat empties it.
    /// </summary>
    TempChatData tempChatData = new TempChatData();
    
    /// <summary>
    /// Null until Awake runs InitializeBlackboard, and set back to null by ClearGameData.
    /// </summary>
    public BehaviorTree.Blackboard Blackboard
    {
        get;
        set;
    }
    
    /// <summary>
    /// Filled lazily by GetChatFilter and kept from then on; no clear resets it.
    /// </summary>
    private List<string> chatFilter;

    /// <summary>
    /// Creates the blackboard only when it is missing, then re-registers the five static helper
    /// variables every time, so calling it on an existing blackboard overwrites those entries under
    /// the same keys.
    /// </summary>
    void InitializeBlackboard()
    {
        if (Blackboard == null)
        {
            Blackboard = new BehaviorTree.Blackboard();
        }
        Blackboard.SetStaticVar("GameConfig" ,new GameConfigVariable());
        Blackboard.SetStaticVar("String"     ,new StringDictionaryVariable());
        Blackboard.SetStaticVar("Logic"      ,new LogicVariable());
        Blackboard.SetStaticVar("DateTime"   ,new DateTimeVariable());
        Blackboard.SetStaticVar("Math"       ,new MathVariable());
    }
    
    /// <summary>
    /// Registers the per-scene variables and needs Blackboard to be non-null, which holds after
    /// Awake but not after ClearGameData until InitializeBlackboard runs again. The avatar variable
    /// wraps whatever GetMyAvatar returns at this moment, which is null when no local avatar
    /// exists.
    /// </summary>
    public void SetSceneDataToBlackboard()
    {
        Blackboard.SetStaticVar("World", new WorldSceneVariable());
        Blackboard.SetStaticVar("NpcMgr", new NpcManagerVariable());
		Blackboard.SetStaticVar("MyAvatar", new AvatarDataVariable(GetMyAvatar()));
    }

    /// <summary>
    /// Registers a protocol logger with the debug core and creates the four property-backed
    /// dictionaries; every other collection is created by its field initializer.
    /// </summary>
    public DataManager()
    {
        Core.Debug.AddLogger (new ProtocolLogger ());

        FieldSlots   = new Dictionary<int, FieldSlot>();
        Sites        = new Dictionary<int, SiteData>();
        Shellfishes  = new Dictionary<long, ShellfishData>();
        Animals      = new Dictionary<long, AnimalData>();
    }


	public override void Awake()
	{
        InitializeBlackboard();
	}

    /// <summary>
    /// The asset flush runs only when a town is loaded, and the local push is set only when that
    /// town is the player's home town. Both checks must come before ClearTownData, because it
    /// replaces worldSceneData, which holds the current TownID that GetTown and IsInMyTown read.
    /// </summary>
    public override void UnloadTown() 
    {
        if (GetTown () != null)
        {
            AssetChangesetManager.Instance.Flush();

            if (IsInMyTown()) CylarixHubMain.Instance.SetLocalPush();
        }

        ClearTownData();
    }
    
    public override void UnloadIndoor()
    {
        ClearIndoorData();
    }

    public override void UnloadGame()
    {
        ClearGameData();
    }

	/// <summary>
	/// Marks loading as unfinished and empties the peer map, so AddPeerLocation for the new town's
	/// hosts does not hit a key that already exists.
	/// </summary>
	public void OnBeforeTownLoad()
	{
		townLoadFinished = false;
        peerLocations.Clear();
	}

    /// <summary>
    /// Returns the Resources folder under the data path on iPhone, Android and the two editors;
    /// every other platform gets an empty string, so callers must handle "".
    /// </summary>
    public static string GetResourcesPath()
    {
        string path = string.Empty;
        if (Application.platform == RuntimePlatform.IPhonePlayer
         || Application.platform == RuntimePlatform.Android
         || Application.platform == RuntimePlatform.WindowsEditor
         || Application.platform == RuntimePlatform.OSXEditor
         )
        {
            path = Application.dataPath + "/Resources";
        }
        return path;
    }

    /// <summary>
    /// Picks dataPath on mobile and in the editors, and persistentDataPath on standalone Windows
    /// and macOS players; any other platform yields an empty string.
    /// </summary>
    public static string GetDocumentPath()
    {
        string path = string.Empty;
        if (Application.platform == RuntimePlatform.IPhonePlayer
         || Application.platform == RuntimePlatform.Android
         || Application.platform == RuntimePlatform.WindowsEditor
         || Application.platform == RuntimePlatform.OSXEditor
         )
        {
            path = Application.dataPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            path = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            path = Application.persistentDataPath;
        }

        return path;
    }

    /// <summary>
    /// The result always ends with a slash, so callers can append a file name directly.
    /// </summary>
    public static string GetStreamingAssetPath()
    {
        return Application.streamingAssetsPath + "/";
    }

    #region PlayerLocalData Store
    public PlayerLocalData GetLocal()
    {
        return localData;
    }

	/// <summary>
	/// Besides wiping the saved user data, logs out through the helper's FBLogout in the same call.
	/// </summary>
	public void DeleteSavedUserData()
	{
		localData.DeleteUserData();
        FacebookHelper.FBLogout();
	}

    #endregion

	/// <summary>
	/// Blueprints load only once: the timing log and DeviceCapOptOut.Initialize run only on that
	/// first load, right after it. Dialog data loads only when the config asks for preloading and
	/// it is not loaded yet. The ads blueprint cache is refreshed on every call.
	/// </summary>
	public void PreloadData()
	{
		if (false == BlueprintStorage.Instance.IsLoaded())
		{
			// Wall-clock start time, used for the duration in the log line below.
			DateTime started = DateTime.Now;

			BlueprintStorage.Instance.Load();

			LCon.Log("Loading blueprints ({0}ms)", (DateTime.Now - started).TotalMilliseconds);

            DeviceCapOptOut.Initialize();
		}

        if (GameConfig.PreloadTalkativeResource
            && !DialogStorage.Instance.IsLoaded())
            DialogStorage.Instance.LoadAll();

        GameManager.Tools.ads.CacheBlueprint();
	}

    /// <summary>
    /// Drops everything tied to the current town. Resident, raft and house references become null,
    /// each town collection is emptied, town chat is reset and worldSceneData becomes a new object.
    /// Avatars, towns, social lists and peer locations survive here; ClearGameData and
    /// OnBeforeTownLoad handle those.
    /// </summary>
    private void ClearTownData()
    {
        residentData = null;
        raftData = null;

        myHouseData = null;

		ClearLetters ();

        ClearPackages();
		 
        ClearPosies();

        ClearTrees();

        // These are cleared in place rather than reassigned, so property references held elsewhere
        // stay valid.
        this.FieldSlots.Clear();
        this.Sites.Clear();
        this.Shellfishes.Clear();
        this.Animals.Clear();

        ClearBuildings ();
        
        ClearFarms();
        ClearRanches ();
        ClearLivestocks ();
        ClearFieldDecoList ();
        ClearFactories ();
        ClearFacilities ();
        ClearFactoryProducts();
        ClearSpecialtyMakers();
        ClearNamePlateList ();
		ClearTownChat();
        ClearBoatList();

        // Any WorldSceneData reference taken earlier through GetWorldScene now points at the old
        // object.
        worldSceneData = new WorldSceneData();
    }

    private void ClearIndoorData()
    {

    }

    /// <summary>
    /// Resets the whole session. The avatar ID goes back to 0; avatars, towns, peers and social
    /// infos are emptied; every social list and the session object are replaced; dialogs are reset
    /// and the blackboard is discarded. Town collections are not touched here, so UnloadTown is
    /// still needed for those.
    /// </summary>
    private void ClearGameData()
    {
        myAvatarID = 0;
        gameSessionData = new GameSessionData();
        avatars.Clear();
        towns.Clear();
        peerLocations.Clear();
        socialInfos.Clear();
        friendData = new FriendListData();
        followerData = new FollowerListData();
        helperData = new HelperListData();
        helpSupplyNeederData = new HelpSupplyNeederListData();
        helpHandNeederData = new HelpHandNeederListData();
        fbFriendData = new FriendListData();
        DialogStorage.Instance.Reset();
        // Anything that reads Blackboard, such as SetSceneDataToBlackboard, needs
        // InitializeBlackboard to run again first.
        Blackboard = null;
    }

    public void SetMaintenance(QuavaRix.Maintenance maintenance)
    {
        this.maintenance = maintenance;
    }

    public QuavaRix.Maintenance GetMaintenance()
    {
        return maintenance;
    }

    public void SetRealtimeNotice(QuavaRix.RealTimeNotice realTimeNotice)
    {
        this.realTimeNotice = realTimeNotice;
    }

    public QuavaRix.RealTimeNotice GetRealtimeNotice()
    {
        return realTimeNotice;
    }

    /// <summary>
    /// Only clears the reference; GetRealtimeNotice returns null afterwards.
    /// </summary>
    public void DeleteRealtimeNotice()
    {
        this.realTimeNotice = null;
    }

    #region GameSessionData

    public GameSessionData GetGameSession()
    {
        return gameSessionData;
    }

    /// <summary>
    /// Reads from the current session object, which ClearGameData replaces with a fresh one.
    /// </summary>
    public int GetP2PGroupID()
    {
        return gameSessionData.P2pGroupID;
    }

    #endregion

    #region World Scene

    /// <summary>
    /// Where the player is now: town, building and interior IDs written by SetCurrentScene.
    /// ClearTownData replaces this object rather than resetting its fields.
    /// </summary>
    WorldSceneData worldSceneData = new WorldSceneData();

    public WorldSceneData GetWorldScene()
    {
        return worldSceneData;
    }

    /// <summary>
    /// Overwrites all six location fields at once, so callers pass the current values for any parts
    /// that do not change. Passing townID 0 makes GetTown return null.
    /// </summary>
    public void SetCurrentScene(long townID, InstanceID buildingID, int buildingRefID, InstanceID interiorID, int interiorRefID, long interiorOwnerID)
    {
        worldSceneData.TownID = townID;
        worldSceneData.BuildingID = buildingID;
        worldSceneData.BuildingRefID = buildingRefID;
        worldSceneData.InteriorID = interiorID;
        worldSceneData.InteriorRefID = interiorRefID;
        worldSceneData.InteriorOwnerID = interiorOwnerID;
    }
    
    #endregion



    public bool IsOutdoor()
    {
        return worldSceneData.IsOutdoor();
    }

    /// <summary>
    /// True only when a local avatar exists and its HomeTownID equals the ID of the town that
    /// GetTown finds through worldSceneData.TownID.
    /// </summary>
    public bool IsInMyTown()
    {
        return ( null != GetMyAvatar()
              && (GetMyAvatar().HomeTownID == GetTown().ID));
    }

    #region Avatar

    public long GetMyAvatarID()
    {
        return myAvatarID;
    }

    /// <summary>
    /// Returns null when no local avatar was created. Otherwise it looks the avatar up and casts
    /// with as, so an entry stored as a plain AvatarData also yields null.
    /// </summary>
    public MyAvatarData GetMyAvatar()
    {
        if (myAvatarID == 0) return null;
        return GetAvatar(myAvatarID) as MyAvatarData;
    }

    /// <summary>
    /// Looks up any avatar by the given ID; a miss logs an error and returns null, whereas
    /// TryGetAvatar misses silently.
    /// </summary>
    public AvatarData GetAvatar(long myAvatarID)
    {
        AvatarData avatarData;
        if (avatars.TryGetValue(myAvatarID, out avatarData))
        {
            return avatarData;
        }

        DCon.LogError("Cannot find avatar: ID=" + myAvatarID);
        return null;
    }

    public bool TryGetAvatar(long myAvatarID, out AvatarData avatarData)
    {
        return avatars.TryGetValue(myAvatarID, out avatarData);
    }

    /// <summary>
    /// Creates and registers a plain AvatarData only if the ID is unused. For an existing ID, the
    /// stored avatar is left untouched, an error is logged and null is returned, so this never
    /// hands back an existing avatar.
    /// </summary>
    public AvatarData GetNewAvatar(long avatarID)
    {
        AvatarData avatarData;
        if (!avatars.TryGetValue(avatarID, out avatarData))
        {
            avatarData = new AvatarData();
            avatarData.ID = avatarID;
            avatars.Add(avatarID, avatarData);

            return avatarData;
        }

        DCon.LogError("Cannot make new avatar. avatarID exists (@GetNewAvatar): AvatarID=" + avatarID);

        return null;
    }

    /// <summary>
    /// Works like GetNewAvatar but creates MyAvatarData and records its ID as myAvatarID. On a
    /// duplicate ID nothing changes, including myAvatarID, and null is returned.
    /// </summary>
    public MyAvatarData GetNewMyAvatar(long avatarID)
    {
        AvatarData avatarData;
        if (!avatars.TryGetValue(avatarID, out avatarData))
        {
            avatarData = new MyAvatarData();
            avatarData.ID = avatarID;
            avatars.Add(avatarID, avatarData);

            myAvatarID = avatarID;

            return avatarData as MyAvatarData;
        }

        DCon.LogError("Cannot make new avatar. avatarID exists (@GetNewAvatar): AvatarID=" + avatarID);

        return null;
    }

    #endregion

    #region RankingList
    /// <summary>
    /// Lives as long as the manager; ClearGameData does not reset it.
    /// </summary>
    private RankingListData rankingListData = new RankingListData();

    public RankingListData GetRankingListData()
    {
        return rankingListData;
    }
    #endregion

    #region FriendList
    /// <summary>
    /// Friend pages keyed by page number; ClearGameData replaces this with a new object.
    /// </summary>
    FriendListData friendData = new FriendListData();

    /// <summary>
    /// Stores or overwrites the page at friendPaper.PageNo and clears IsServerSyncing. The
    /// follower, helper, needer and second friend-list setters below follow the same pattern on
    /// their own lists.
    /// </summary>
    public void SetFriendList(QuavaRix.FriendPaper friendPaper)
    {
        friendData.FriendList[friendPaper.PageNo] = friendPaper;
        friendData.IsServerSyncing = false;
    }

    public FriendListData GetFriend()
    {
        return friendData;
    }
    #endregion

    #region Follower
    FollowerListData followerData = new FollowerListData();

    public void SetFollowerList(QuavaRix.FriendPaper followerPaper)
    {
        followerData.FollowerList[followerPaper.PageNo] = followerPaper;
        followerData.IsServerSyncing = false;
    }

    public FollowerListData GetFollower()
    {
        return followerData;
    }
    #endregion

    #region HelperList
    HelperListData helperData = new HelperListData();

    public void SetHelperList(QuavaRix.FriendPaper helperPaper)
    {
        helperData.HelperList[helperPaper.PageNo] = helperPaper;
        helperData.IsServerSyncing = false;
    }

    public HelperListData GetHelper()
    {
        return helperData;
    }

    #endregion

    #region SupplyHelpNeede
    HelpSupplyNeederListData helpSupplyNeederData = new HelpSupplyNeederListData();

    public void SetSupplyHelpNeederList(QuavaRix.FriendPaper helpSupplyNeederPaper)
    {
        helpSupplyNeederData.HelpSupplyNeederList[helpSupplyNeederPaper.PageNo] = helpSupplyNeederPaper;
        helpSupplyNeederData.IsServerSyncing = false;
    }
    public HelpSupplyNeederListData GetSupplyHelpNeeder()
    {
        return helpSupplyNeederData;
    }

    #endregion

    #region HandHelpNeeder
    HelpHandNeederListData helpHandNeederData = new HelpHandNeederListData();

    public void SetHandHelpNeederList(QuavaRix.FriendPaper helpHandNeederPaper)
    {
        helpHandNeederData.HelpHandNeederList[helpHandNeederPaper.PageNo] = helpHandNeederPaper;
        helpHandNeederData.IsServerSyncing = false;
    }
    public HelpHandNeederListData GetHandHelpNeeder()
    {
        return helpHandNeederData;
    }
    #endregion

    #region FBFriendList
    /// <summary>
    /// Same type as friendData but a separate object, so the two lists are filled and reset
    /// independently.
    /// </summary>
    FriendListData fbFriendData = new FriendListData();

    public void SetFBFriendList(QuavaRix.FriendPaper friendPaper)
    {
        fbFriendData.FriendList[friendPaper.PageNo] = friendPaper;
        fbFriendData.IsServerSyncing = false;
    }

    public FriendListData GetFBFriend()
    {
        return fbFriendData;
    }

    #endregion

    #region AdRoadShop
    /// <summary>
    /// Holds only the last road-shop ad page; each SetAdRoadShopList replaces it, and no clear
    /// resets it.
    /// </summary>
    RoadShopAdvertData adRoadShopData = new RoadShopAdvertData();

    public void SetAdRoadShopList(QuavaRix.RoadShopAdvertPaper adRoadShopitemsData)
    {
        adRoadShopData.adRoadShopitemsData = adRoadShopitemsData;
    }

    public RoadShopAdvertData GetAdRoadShop()
    {
        return adRoadShopData;
    }

    #endregion
    
    #region PeerLocation
    /// <summary>
    /// Remote peers keyed by network host ID; their avatar ID and position arrive through the spawn
    /// and move updates below.
    /// </summary>
    Dictionary<Nettention.Proud.HostID, PeerLocation> peerLocations = new Dictionary<HostID, PeerLocation>();

    public Dictionary<Nettention.Proud.HostID, PeerLocation> GetPeerLocations()
    {
        return peerLocations;
    }

    /// <summary>
    /// Adds an empty entry for a new host. Dictionary.Add throws if the host is already present, so
    /// the map must not hold it yet; OnBeforeTownLoad and ClearGameData empty the map.
    /// </summary>
    public PeerLocation AddPeerLocation(Nettention.Proud.HostID hostID)
    {
        PeerLocation peerLocation = new PeerLocation();
        peerLocations.Add(hostID, peerLocation);

        return peerLocation;
    }

    /// <summary>
    /// Removes and returns the entry, or returns null when the host is unknown.
    /// </summary>
    public PeerLocation RemovePeerLoation(Nettention.Proud.HostID hostID)
    {
        if (peerLocations.ContainsKey(hostID))
        {
            PeerLocation peerLocation = peerLocations[hostID];
            peerLocations.Remove(hostID);
            return peerLocation;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Linear search by avatar ID. Removing inside the foreach does not break enumeration, because
    /// the method returns before the enumerator advances again; only the first matching entry is
    /// removed.
    /// </summary>
    public PeerLocation RemovePeerLoationByAvatarID(long avatarID)
    {
        foreach (KeyValuePair<HostID, PeerLocation> kvp in peerLocations)
        {
            if (kvp.Value.avatarID == avatarID)
            {
                peerLocations.Remove(kvp.Key);
                return kvp.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for an unknown host. Otherwise it sets the avatar ID and builds a whole new
    /// position, including an interior ID made from the route's interior type cast to
    /// IdentifierType and its house ID.
    /// </summary>
    public PeerLocation UpdatePeerLocationSpawn(Nettention.Proud.HostID hostID, QuavaRix.PositionSpawnRoute po)
    {
        PeerLocation peerLocation;
        if (!peerLocations.TryGetValue(hostID, out peerLocation))
        {
            return null;
        }

        peerLocation.avatarID = po.ActorId;
        peerLocation.pos = new LocalPosition()
        {
            interiorID = new InstanceID((IdentifierType)po.InteriorType, po.HouseId),
            x = po.CurPos.X,
            y = po.CurPos.Y,
            height = po.CurHeight,
            angle = po.CurAngle,
        };

        return peerLocation;
    }

    /// <summary>
    /// Moves a known peer to the route's target point. The interior ID from the last spawn is kept,
    /// while height and angle are forced to fixed values instead of coming from the route. The
    /// edited position is written back to peerLocation.pos.
    /// </summary>
    public PeerLocation UpdatePeerLocationMove(Nettention.Proud.HostID hostID, QuavaRix.PositionMoveRoute po)
    {
        PeerLocation peerLocation;
        if (!peerLocations.TryGetValue(hostID, out peerLocation))
        {
            return null;
        }

        LocalPosition pos = peerLocation.pos;
        pos.x = po.TarPos.X;
        pos.y = po.TarPos.Y;
        pos.height = -30f;
        pos.angle = 0;
        peerLocation.pos = pos;

        return peerLocation;
    }
    #endregion

	#region Town

    /// <summary>
    /// Uses the local avatar's home town ID; 0 yields null. It needs a local avatar, and the
    /// indexer throws KeyNotFoundException if the home town was never added through AddTown.
    /// </summary>
    public TownData GetMyTown()
    {
        var homeTownID = GetMyAvatar().HomeTownID;
        return homeTownID == 0 ? null : towns[homeTownID];
    }

    /// <summary>
    /// Returns the current town by worldSceneData.TownID, or null for 0; any other ID must already
    /// be in the map, or the indexer throws.
    /// </summary>
    public TownData GetTown()
    {
        return worldSceneData.TownID == 0 ? null : towns[worldSceneData.TownID];
    }



    /// <summary>
    /// Uses the indexer directly, so an unknown ID throws instead of returning null.
    /// </summary>
    public TownData GetTown(long townID)
    {
        return towns[townID];
    }

    /// <summary>
    /// Get-or-create: repeated calls with the same ID return the same TownData.
    /// </summary>
    public TownData AddTown(long townID)
    {
        TownData townData;
        if (!towns.TryGetValue(townID, out townData))
        {
            townData = new TownData() { ID = townID };

            towns.Add(townID, townData);
        }

        return townData;
    }

    /// <summary>
    /// Keeps only the local avatar by reading it first, emptying the map and then re-adding it
    /// under its ID. The read must come before Clear, because GetMyAvatar looks the avatar up in
    /// this map.
    /// </summary>
    public void ReleaseTown()
    {
        var avatarData = GetMyAvatar();

        avatars.Clear();
        avatars.Add(avatarData.ID, avatarData);
    }
    #endregion

	#region TownChat
	public TownChatData GetTownChat ()
	{
		return townChatData;
	}

	/// <summary>
	/// Empties the town chat, resets its timestamp to DateTime.MinValue, and sets clearDirty on the
	/// widget registered as "Chat Widget" when one exists.
	/// </summary>
	public void ClearTownChat()
	{
		townChatData.buffer.Clear();
		townChatData.lastUpdatedAt = DateTime.MinValue;

		var widget = WidgetManager.Instance.GetWidget<ChatWidget>("Chat Widget");
		if (widget != null) {
			widget.clearDirty = true;
		}
	}

	public void SetLockTownChat(bool setlock)
	{
		townChatData.SetLock (setlock);
	}
	#endregion

	#region GlobalChat
	public GlobalChatData GetGlobalChat ()
	{
		return globalChatData;
	}

	/// <summary>
	/// Same reset as for town chat, but no widget is touched.
	/// </summary>
	public void ClearGloablChat()
	{
		globalChatData.buffer.Clear();
		globalChatData.lastUpdatedAt = DateTime.MinValue;
	}

	public void SetLockGloablChat(bool setlock)
	{
		globalChatData.SetLock (setlock);
	}
	#endregion

	#region TempChat
	public TempChatData GetTempChat ()
    {
        return tempChatData;
	}

    public void ClearTempChat()
	{
        tempChatData.buffer.Clear();
        tempChatData.lastUpdatedAt = DateTime.MinValue;
    }
    #endregion

    #region Building
    /// <summary>
    /// Buildings of the current town keyed by InstanceID, which pairs an IdentifierType with a
    /// number, so shop 3 and warehouse 3 are separate keys.
    /// </summary>
    Dictionary<InstanceID, BuildingData> buildings = new Dictionary<InstanceID, BuildingData>();

    /// <summary>
    /// Returns null when no building has that ID.
    /// </summary>
    public BuildingData GetBuilding(InstanceID buildingID)
    {
        BuildingData buildingData;
        buildings.TryGetValue(buildingID, out buildingData);

        return buildingData;
    }

    public void ClearBuildings()
    {
        buildings.Clear();
    }

    /// <summary>
    /// Get-or-create under the Shop key for shopNo, so repeated calls return the same ShopData,
    /// cast with as. The warehouse, slot building, aquarium, laboratory and beauty shop methods
    /// below do the same with their own IdentifierType and class.
    /// </summary>
    public ShopData AddShop(int shopNo)
    {
        BuildingData buildingData;

        InstanceID instanceID = new InstanceID(IdentifierType.Shop, shopNo);

        if (!buildings.TryGetValue(instanceID, out buildingData))
        {
            buildingData = new ShopData();
            buildings.Add(instanceID, buildingData);
        }

        return buildingData as ShopData;
    }

    public WareHouseData AddWareHouse(int warehouseID)
    {
        BuildingData buildingData;

        InstanceID instanceID = new InstanceID(IdentifierType.WareHouse, warehouseID);

        if (!buildings.TryGetValue(instanceID, out buildingData))
        {
            buildingData = new WareHouseData();
            buildings.Add(instanceID, buildingData);
        }

        return buildingData as WareHouseData;
    }

    public SlotBuildingData AddSlotBuilding(int slotBuildingNo)
    {
        BuildingData buildingData;

        InstanceID instanceID = new InstanceID(IdentifierType.SlotBuilding, slotBuildingNo);

        if (!buildings.TryGetValue(instanceID, out buildingData))
        {
            buildingData = new SlotBuildingData();
            buildings.Add(instanceID, buildingData);
        }

        return buildingData as SlotBuildingData;
    }

    public AquariumData AddAquarium(int aquariumNo)
    {
        BuildingData buildingData;

        InstanceID instanceID = new InstanceID(IdentifierType.Aquarium, aquariumNo);

        if (!buildings.TryGetValue(instanceID, out buildingData))
        {
            buildingData = new AquariumData();
            buildings.Add(instanceID, buildingData);
        }

        return buildingData as AquariumData;
    }

    public LaboratoryData AddLaboratory(int laboratoryNo)
    {
        BuildingData buildingData;

        InstanceID instanceID = new InstanceID(IdentifierType.Laboratory, laboratoryNo);

        if (!buildings.TryGetValue(instanceID, out buildingData))
        {
            buildingData = new LaboratoryData();
            buildings.Add(instanceID, buildingData);
        }

        return buildingData as LaboratoryData;
    }

    public BeautyShopData AddBeautyShop(int beautyShopNo)
    {
        BuildingData buildingData;

        InstanceID instanceID = new InstanceID(IdentifierType.BeautyShop, beautyShopNo);

        if (!buildings.TryGetValue(instanceID, out buildingData))
        {
            buildingData = new BeautyShopData();
            buildings.Add(instanceID, buildingData);
        }

        return buildingData as BeautyShopData;
    }

	/// <summary>
	/// Set by AddHouse when a house is added while the player is in their own town; ClearTownData
	/// resets it to null.
	/// </summary>
	private HouseData myHouseData;
    /// <summary>
    /// Unlike the other Add methods, a duplicate key logs an error before the existing entry is
    /// returned. A new house is remembered as myHouseData only if IsInMyTown holds at that moment,
    /// so the current scene must already name the home town before houses are added.
    /// </summary>
    public HouseData AddHouse(long houseID)
    {
        InstanceID instanceID = new InstanceID(IdentifierType.House, houseID);

        if (buildings.ContainsKey(instanceID))
        {
            DCon.LogError("the same key alrady exists.");
            return buildings[instanceID] as HouseData;
        }

		var houseData = new HouseData();
        buildings.Add(instanceID, houseData);
		if(IsInMyTown())
		{
			myHouseData = houseData;
		}

        return houseData;
    }
	/// <summary>
	/// Returns null whenever the current town is not the player's home town, even if myHouseData is
	/// set.
	/// </summary>
	public HouseData GetMyHouse()
	{
		if (false == IsInMyTown ())
			return null;

		return myHouseData;
    }

    /// <summary>
    /// Returns the first building whose runtime type is T or derives from it, or null when none
    /// matches. Dictionary enumeration order decides which building comes back when several match.
    /// </summary>
    public T GetBuilding<T>() where T : BuildingData
    {
        foreach (var data in buildings)
        {
            if (data.Value is T)
            {
                return data.Value as T;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns any house in the current town through GetBuilding&lt;HouseData&gt;, which is not
    /// necessarily myHouseData.
    /// </summary>
    public HouseData GetHouse()
    {
        return GetBuilding<HouseData>();
    }

    /// <summary>
    /// Returns 1 when at least one shop of the given type exists, and 0 otherwise.
    /// </summary>
    public int ExistShop(QuavaRix.Blueprint.ShopType shopType)
    {
        foreach (var data in buildings)
        {
            ShopData shopData = data.Value as ShopData;
            if (shopData != null)
            {
                if (shopData.ShopRef.ShopType == shopType)
                {
                    return 1;
                }
            }
        }

        return 0;
    }
    
    /// <summary>
    /// Gives the same 1-or-0 answer for aquariums whose blueprint GroupID matches.
    /// </summary>
    public int ExistAquarium(int groupId)
    {
        foreach (var data in buildings)
        {
            AquariumData aquariumData = data.Value as AquariumData;
            if (aquariumData != null)
            {
                if (aquariumData.AquariumRef.GroupID == groupId)
                {
                    return 1;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Gives the same 1-or-0 answer for laboratories whose blueprint GroupID matches.
    /// </summary>
    public int ExistLaboratory(int groupId)
    {
        foreach (var data in buildings)
        {
            LaboratoryData laboratoryData = data.Value as LaboratoryData;
            if (laboratoryData != null)
            {
                if (laboratoryData.LaboratoryRef.GroupID == groupId)
                {
                    return 1;
                }
            }
        }

        return 0;
    }
    
    /// <summary>
    /// Returns DpExpireAt of the first equipment shop found, or DateTime.MinValue when there is
    /// none; other shop types are skipped.
    /// </summary>
    public System.DateTime GetClothShopItemsExpireAt()
    {
        System.DateTime result = System.DateTime.MinValue;

        //exist은 상점별로 구분하지만, ExpireAt은 그옖에 기능 빌딩을 합쳐서 보는 곳이 없으므로 타입만으로 가져오는 단순 처리입니다.
        foreach (var data in buildings)
        {
            ShopData shoptData = data.Value as ShopData;
            if (shoptData != null)
            {
                Blueprint.ShopType shopType = shoptData.ShopRef.ShopType;
                if (shopType == Blueprint.ShopType.EquipmentShop)
                {
                    return shoptData.DpExpireAt;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Same scan as above, but for the furniture shop type.
    /// </summary>
    public System.DateTime GetFurnitureShopItemsExpireAt()
    {
        System.DateTime result = System.DateTime.MinValue;

        //exist은 상점별로 구분하지만, ExpireAt은 그옖에 기능 빌딩을 합쳐서 보는 곳이 없으므로 타입만으로 가져오는 단순 처리입니다.
        foreach (var data in buildings)
        {
            ShopData shoptData = data.Value as ShopData;
            if (shoptData != null)
            {
                if (shoptData.ShopRef.ShopType == Blueprint.ShopType.FurnitureShop)
                {
                    return shoptData.DpExpireAt;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the live map, so changes a caller makes alter the manager's state directly.
    /// </summary>
    public Dictionary<InstanceID, BuildingData> GetBuildingList()
    {
        return buildings;
    }
    #endregion

	#region Prop Manage
	/// <summary>
	/// Created once; none of the Unload methods reset it.
	/// </summary>
	PropManageData propManageData = new PropManageData();

	public PropManageData GetPropManage()
	{
		return propManageData;
	}
	#endregion

    #region Interior
    /// <summary>
    /// Finds the first building whose InteriorId equals interiorID and returns its InteriorData as
    /// T. Houses, shops, beauty shops and aquariums are handled; for any other building type the
    /// loop stops at that building and returns null. A type mismatch in the as cast also gives
    /// null.
    /// </summary>
    public T GetInterior<T>(InstanceID interiorID) where T : InteriorData
    {
        foreach (var data in buildings)
        {
            if (data.Value.InteriorId == interiorID)
            {
                if (data.Value is HouseData)
                {
                    HouseData houseData = data.Value as HouseData;
                    if (houseData != null)
                    {
                        return houseData.InteriorData as T;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (data.Value is ShopData)
                {
                    ShopData shopData = data.Value as ShopData;
                    if (shopData != null)
                    {
                        return shopData.InteriorData as T;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (data.Value is BeautyShopData)
                {
                    BeautyShopData beautyShopData = data.Value as BeautyShopData;
                    if (beautyShopData != null)
                    {
                        return beautyShopData.InteriorData as T;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (data.Value is AquariumData)
                {
                    AquariumData aquariumData = data.Value as AquariumData;
                    if (aquariumData != null)
                    {
                        return aquariumData.InteriorData as T;
                    }
                    else
                    {
                        break;
                    }
                }
                break;
            }
        }
        return null;
    }
    #endregion

    #region Farm

    /// <summary>
    /// Farms keyed by farm number; the int numbers passed to these methods widen to long keys.
    /// </summary>
    Dictionary<long, FarmData> farms = new Dictionary<long, FarmData>();
    
    public Dictionary<long, FarmData> GetFarms()
    {
        return farms;
    }

	public FarmData GetFarm(int farmNo)
	{
		FarmData farmData;
		farms.TryGetValue(farmNo, out farmData);
		return farmData;
	}

    /// <summary>
    /// Dictionary.Add throws on an existing number, so each number must be added only once between
    /// clears. The Add methods for ranches, facilities, factories, decorations, name plates, trees,
    /// letters, packages, posies and specialty makers behave the same way.
    /// </summary>
    public FarmData AddFarm(int farmNo)
    {
        var farmData = new FarmData();

        farms.Add(farmNo, farmData);

        return farmData;
    }

    /// <summary>
    /// Remove on a missing key does nothing.
    /// </summary>
    public void DelFarm(int farmNo)
    {
        farms.Remove(farmNo);
    }

    public void ClearFarms()
    {
        farms.Clear();
    }

	public int GetFarmCount()
	{
		return farms.Count;
	}

	/// <summary>
	/// Counts farms built from the blueprint with ID refId; returns 0 when there are none.
	/// </summary>
	public int GetFarmCount(int refId)
	{
        int count = 0;
		foreach (var data in farms)
        {
            if (data.Value.FarmRef.ID == refId)
            {
                count++;
            }
        }

		return count;
	}

    /// <summary>
    /// Returns the latest GrowAt over all farms, or DateTime.MinValue when there are no farms. For
    /// example, GrowAt values of 10:00 and 12:30 return 12:30.
    /// </summary>
    public DateTime GetLastCropGrowAt()
    {
        var lastCrop = DateTime.MinValue;
        foreach (var data in farms)
        {
            if (lastCrop < data.Value.GrowAt)
            {
                lastCrop = data.Value.GrowAt;
            }
        }
        return lastCrop;
    }
    #endregion

    #region Ranch

    /// <summary>
    /// Ranches keyed by ranch number.
    /// </summary>
    Dictionary<long, RanchData> ranches = new Dictionary<long, RanchData>();
    public RanchData GetRanch(int ranchNo)
    {
        RanchData ranchData;
        ranches.TryGetValue(ranchNo, out ranchData);
        return ranchData;
    }

    public RanchData AddRanch(int ranchNo)
    {
        var ranchData = new RanchData();

        ranches.Add(ranchNo, ranchData);

        return ranchData;
    }

    public void DelRanch(int ranchNo)
    {
        ranches.Remove(ranchNo);
    }

    public void ClearRanches()
    {
        ranches.Clear();
    }
	
    public Dictionary<long, RanchData> GetRanches()
    {
        return ranches;
    }

    public int GetRanchCount(int refId)
	{
        int count = 0;
		foreach(var data in ranches)
        {
            if (data.Value.RanchRef.ID == refId)
            {
                count++;
            }
        }

		return count;
	}

    /// <summary>
    /// Counts ranches that match both the blueprint ID and the state. For example, three ranches
    /// with refId 5, two of them Normal, give 2 for (5, Normal).
    /// </summary>
    public int GetRanchCount(int refId, QuavaRix.RanchState state)
    {
        int count = 0;
        foreach (var data in ranches)
        {
            if (data.Value.RanchRef.ID == refId)
            {
                if (data.Value.RanchState == state)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Returns how many ranches have the given blueprint type and writes the last one enumerated
    /// into matched. With no match it returns 0 and leaves matched as the caller passed it, so
    /// callers should initialize it.
    /// </summary>
    public int GetRanchByType(QuavaRix.Blueprint.RanchType type, ref RanchData matched)
    {
        int count = 0;

        foreach (var data in ranches)
        {
            if (data.Value.RanchRef.Type == type)
            {
                count++;
                matched = data.Value;
            }
        }

        return count;
    }
    #endregion

    #region FieldDeco
    /// <summary>
    /// Field decorations keyed by artifact ID.
    /// </summary>
    Dictionary<long, ArtifactData> fieldDecoList = new Dictionary<long, ArtifactData>();
    /// <summary>
    /// Returns the first decoration whose blueprint ID matches, or null; enumeration order decides
    /// which one when several share that ID.
    /// </summary>
    public ArtifactData FindFieldDecoByRefID(int fieldDecoRefId)
    {
        foreach(var data in fieldDecoList.Values)
        {
            if(data.ArtifactRef.ID == fieldDecoRefId)
            {
                return data;
            }
        }
        return null;
    }
    public ArtifactData GetFieldDeco(long fieldDecoId)
    {
        ArtifactData fieldDecoData;
        fieldDecoList.TryGetValue(fieldDecoId, out fieldDecoData);
        return fieldDecoData;
    }

    public ArtifactData AddFieldDeco(long fieldDecoId)
    {
        var fieldDecoData = new ArtifactData();

        fieldDecoList.Add(fieldDecoId, fieldDecoData);

        return fieldDecoData;

    }

    public void DelFieldDeco(long fieldDecoId)
    {
        fieldDecoList.Remove(fieldDecoId);
    }

    /// <summary>
    /// Collects matches first and removes them afterwards, because a Dictionary cannot be changed
    /// while its Values are being enumerated. Removal uses each entry's ArtifactID, so it only
    /// finds entries stored under their own ArtifactID.
    /// </summary>
    public void ClearFieldDecoListByRefID(int fieldDecoRefId)
    {
        var ClearList = new List <ArtifactData>() ;
        foreach (var data in fieldDecoList.Values)
        {
            if( data.ArtifactRef.ID == fieldDecoRefId)
            {
                ClearList.Add(data);
            }
        }
        foreach (var data in ClearList)
        {
            fieldDecoList.Remove(data.ArtifactID);
        }
    }


    public void ClearFieldDecoList()
    {
        fieldDecoList.Clear();
    }

    public int GetFieldDecoCount()
    {
        return fieldDecoList.Count;
    }
    #endregion

    #region Factory


    /// <summary>
    /// Factories keyed by factory ID.
    /// </summary>
    Dictionary<long, FactoryData> factories = new Dictionary<long, FactoryData>();

    public FactoryData GetFactory(long factoryId)
    {
        FactoryData factoryData;
        factories.TryGetValue(factoryId, out factoryData);
        return factoryData;
    }

    public FactoryData AddFactory(long factoryId)
    {
        var factoryData = new FactoryData();

        factories.Add(factoryId, factoryData);

        return factoryData;
    }

    public void DelFactory(long factoryId)
    {
        factories.Remove(factoryId);
    }

    public void ClearFactories()
    {
        factories.Clear();
    }

    public int GetFactoryCount(int refId)
    {
        int count = 0;
        foreach (var data in factories)
        {
            if (data.Value.FactoryRef.ID == refId)
            {
                count++;
            }
        }

        return count;
    }

    public int GetFactoryCount(int refId, QuavaRix.FactoryState state)
    {
        int count = 0;
        foreach (var data in factories)
        {
            if (data.Value.FactoryRef.ID == refId)
            {
                if(data.Value.FactoryState == state)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Collects the FactoryID of every factory with the given blueprint type; returns an empty
    /// list, not null, when none match.
    /// </summary>
    public List<long> GetFactoryIDFromType(QuavaRix.Blueprint.FactoryType type)
    {
        List<long> factoryIDList = new List<long>();

        foreach(var data in factories)
        {
            if(data.Value.FactoryRef.Type == type)
            {
                factoryIDList.Add(data.Value.FactoryID);
            }
        }

        return factoryIDList;
    }

    public Dictionary<long, FactoryData> GetFactoryList()
    {
        return factories;
    }
    #endregion

    #region FactryProduct
    /// <summary>
    /// Production data per factory ID, held in a KVList and created on demand by
    /// TryAddFactoryProduct.
    /// </summary>
    KVList<long, FactoryProductData> factoryProducts = new KVList<long, FactoryProductData>();


    public FactoryProductData GetFactoryProduct(long factoryID)
    {
        FactoryProductData productData;
        factoryProducts.TryGetValue(factoryID, out productData);

        return productData;
    }

    /// <summary>
    /// Get-or-create, so unlike AddFactory it does not fail on an existing ID.
    /// </summary>
    public FactoryProductData TryAddFactoryProduct(long factoryID)
    {
        FactoryProductData productData;
        if (factoryProducts.TryGetValue(factoryID, out productData)) return productData;

        productData = new FactoryProductData();
        factoryProducts.Add(factoryID, productData);

         return productData;
    }

    public void DelFactoryProduct(long factoryID)
    {
        factoryProducts.Remove(factoryID);
    }

    /// <summary>
    /// Passes the new finish time and state of one product to that factory's data; an unknown
    /// factory is only logged.
    /// </summary>
    public void ChangeProduct(long factoryID, long factoryProductId, DateTime finishAt, QuavaRix.FactoryProductState state)
    {
        FactoryProductData productData;
        if (factoryProducts.TryGetValue(factoryID, out productData))
        {
            productData.ChangeProductState(factoryProductId, finishAt, state);
        }
        else
        {
            DCon.LogError("No FactroyProductData");
        }
    }

    public void ClearFactoryProducts()
    {
        factoryProducts.Clear();
    }

    /// <summary>
    /// Returns the latest FinishAt over every product of every factory, or MinValue when there are
    /// none.
    /// </summary>
    public DateTime GetLastFactoryProductAt()
    {
        DateTime result = DateTime.MinValue;
        foreach (var productData in factoryProducts)
        {
            foreach (var data in productData.Value.Products)
            {
                if (result < data.FinishAt)
                {
                    result = data.FinishAt;
                }
            }
        }
        return result;
    }
    #endregion


    #region Facility

    Dictionary<long, FacilityData> facilities = new Dictionary<long, FacilityData>();
    
    public FacilityData GetFacility(int facilityNo)
    {
        FacilityData facilityData;
        facilities.TryGetValue(facilityNo, out facilityData);
        return facilityData;
    }

    public FacilityData AddFacility(int facilityNo)
    {
        var facilityData = new FacilityData();

        facilities.Add(facilityNo, facilityData);

        return facilityData;
    }

    public void DelFacility(int facilityNo)
    {
        facilities.Remove(facilityNo);
    }

    public void ClearFacilities()
    {
        facilities.Clear();
    }

    public int GetFacilityCount(int refId)
    {
        int count = 0;
        foreach (var data in facilities)
        {
            if (data.Value.FacilityRef.ID == refId)
            {
                count++;
            }
        }

        return count;
    }

    public int GetFacilityCount(int refId, QuavaRix.FacilityState state)
    {
        int count = 0;
        foreach (var data in facilities)
        {
            if (data.Value.FacilityRef.ID == refId)
            {
                if (data.Value.FacilityState == state)
                {
                    count++;
                }
            }
        }

        return count;
    }

    public Dictionary<long, FacilityData> GetFacilityList()
    {
        return facilities;
    }
    #endregion

    #region NamePlate

    /// <summary>
    /// Name plates keyed by ID.
    /// </summary>
    Dictionary<long, NamePlateData> namePlateList = new Dictionary<long, NamePlateData>();
    
    public NamePlateData GetNamePlate(int namePlateId)
    {
        NamePlateData namePlateData;
        namePlateList.TryGetValue(namePlateId, out namePlateData);

        return namePlateData;
    }

    public NamePlateData AddNamePlate(int namePlateId)
    {
        var namePlateData = new NamePlateData();
        namePlateList.Add(namePlateId, namePlateData);

        return namePlateData;
    }

    public void DelNamePlate(int namePlateNo)
    {
        namePlateList.Remove(namePlateNo);
    }

    public void ClearNamePlateList()
    {
        namePlateList.Clear();
    }
    #endregion

    #region Livestock
    /// <summary>
    /// Livestock kept in a plain list and matched by the pair RanchNo and AnimalNo, so every lookup
    /// scans linearly.
    /// </summary>
    List<LivestockData> livestocks = new List<LivestockData>();

    /// <summary>
    /// Returns the first entry whose ranch number and animal number both match, or null.
    /// </summary>
    public LivestockData GetLivestock(int ranchNo, short animalNo)
    {
        for (int i = 0; i < livestocks.Count; ++i)
        {
            if (livestocks[i].RanchNo == ranchNo
                && livestocks[i].AnimalNo == animalNo)
            {
                return livestocks[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Appends a new LivestockData without searching the list and returns it for the caller to fill
    /// in.
    /// </summary>
    public LivestockData AddLivestock(int ranchNo, short animalNo)
    {
        var livestockData = new LivestockData();
        livestocks.Add(livestockData);

        return livestockData;
    }

    /// <summary>
    /// Scans the whole list without stopping, so if several entries share the pair, the last one is
    /// removed; nothing happens when none match.
    /// </summary>
    public void DelLivestock(int ranchNo, short animalNo)
    {
        LivestockData deleteLivestock = null;

        for (int i = 0; i < livestocks.Count; ++i)
        {
            if (livestocks[i].RanchNo == ranchNo
                && livestocks[i].AnimalNo == animalNo)
            {
                deleteLivestock = livestocks[i];
            }
        }

        if (deleteLivestock != null)
        {
            livestocks.Remove(deleteLivestock);
        }
    }

    public void ClearLivestocks()
    {
        livestocks.Clear();
    }

    /// <summary>
    /// Counts livestock by blueprint Type across all ranches.
    /// </summary>
    public int GetLiveStockCount(QuavaRix.Blueprint.RanchType type)
    {
        int count = 0;

        foreach (var data in livestocks)
        {
            if (data.LivestockRef.Type == type)
            {
                count++;
            }
        }

        return count;
    }

	public int GetLiveStockCount(int refID)
	{
		int count = 0;

		foreach (var data in livestocks)
		{
			if (data.LivestockRef.ID == refID)
			{
				count++;
			}
		}

		return count;
	}




    /// <summary>
    /// Capacity for a ranch type: sums MaxLivestockQty over ranches of that type in state Normal.
    /// For example, two Normal ranches with limits 4 and 6, plus one ranch in another state, give
    /// 10.
    /// </summary>
    public int GetLiveStockLimitCount(QuavaRix.Blueprint.RanchType type)
    {
        int count = 0;

        foreach (var data in ranches)
        {
            if (data.Value.RanchRef.Type == type)
            {
                if (data.Value.RanchState == QuavaRix.RanchState.Normal)
                {
                    count += data.Value.RanchRef.MaxLivestockQty;
                }
            }
        }

        return count;
    }

    public List<LivestockData> GetLivestockList()
    {
        return livestocks;
    }
    #endregion

    #region Tree

    Dictionary<long, TreeData> trees = new Dictionary<long, TreeData>();

    public Dictionary<long, TreeData> GetTrees()
    {
        return trees;
    }
    
    public TreeData GetTree(long treeNo)
    {
        TreeData treeData;
        trees.TryGetValue(treeNo, out treeData);

        return treeData;
    }

    public TreeData AddTree(long treeID)
    {
        var treeData = new TreeData();
        trees.Add(treeID, treeData);
        return treeData;
    }

    /// <summary>
    /// Returns false when the ID was not present.
    /// </summary>
    public bool DelTree(long treeID)
    {
        return trees.Remove(treeID);
    }

    public void ClearTrees()
    {
        trees.Clear();
    }

	/// <summary>
	/// Counts trees of the blueprint ID, leaving out any tree in state Dead.
	/// </summary>
	public int GetTreeCount(int refId)
	{
        int count = 0;
        foreach (var data in trees)
        {
            if (data.Value.TreeRef.ID == refId)
            {
                if (data.Value.State != TreeData.TreeState.Dead)
                {
                    count++;
                }
            }
        }

		return count;
	}

    /// <summary>
    /// Returns the latest FruitAt across all trees, dead ones included, or MinValue when there are
    /// none.
    /// </summary>
    public DateTime GetLastTreeFruitAt()
    {
        var lastFruitAt = DateTime.MinValue;
        foreach (var data in trees)
        {
            if (lastFruitAt < data.Value.FruitAt)
            {
                lastFruitAt = data.Value.FruitAt;
            }
        }

        return lastFruitAt;
    }

    #endregion

	#region Letter

	Dictionary<long, LetterData> letters = new Dictionary<long, LetterData>();

	public LetterData GetLetter(int letterNo)
	{
		LetterData letterData;
		letters.TryGetValue(letterNo, out letterData);
		return letterData;
		
	}

	public LetterData AddLetter(int letterNo)
	{
		var letterData = new LetterData();

		letters.Add(letterNo, letterData);

		return letterData;
	}

	public void DelLetter(int letterNo)
	{
		letters.Remove(letterNo);
	}

	public void ClearLetters()
	{
		letters.Clear();
	}

	public int GetLetterCount()
	{
		return letters.Count;
	}

	#endregion

    #region Package

    Dictionary<long, PackageData> packages = new Dictionary<long, PackageData>();

    public PackageData GetPackage(int packageNo)
    {
        PackageData packageData;
        packages.TryGetValue(packageNo, out packageData);
        return packageData;
    }

    public PackageData AddPackage(int packageNo)
    {
        var packageData = new PackageData();

        packages.Add(packageNo, packageData);

        return packageData;
    }

    public void DelPackage(int packageNo)
    {
        packages.Remove(packageNo);
    }

    public void ClearPackages()
    {
        packages.Clear();
    }

    public int GetPackageCount()
    {
        return packages.Count;
    }

    #endregion

    #region Posy

	Dictionary<long, PosyData> posies = new Dictionary<long, PosyData>();

	public PosyData GetPosy(int posyNo)
	{
		PosyData posyData;
		posies.TryGetValue(posyNo, out posyData);
		return posyData;
	}

	public PosyData AddPosy(int posyNo)
	{
		var posyData = new PosyData();

		posies.Add(posyNo, posyData);

		return posyData;
	}

	public void DelPosy(int posyID)
	{
		posies.Remove(posyID);
	}

	public void ClearPosies()
	{
		posies.Clear();
	}

	public int GetPosiesCount()
	{
		return posies.Count;
	}

    #endregion

    #region Social Info

    /// <summary>
    /// Social data per avatar ID; ClearGameData empties it.
    /// </summary>
    Dictionary<long, SocialData> socialInfos = new Dictionary<long, SocialData>();

    /// <summary>
    /// Inserts a new entry or replaces the existing one.
    /// </summary>
    public void SetAvatarSocialInfo(long avatarId, SocialData info)
    { 
        socialInfos[avatarId] = info; 
    }

    public SocialData GetAvatarSocialInfo(long avatrId)
    { 
        SocialData info;
        socialInfos.TryGetValue(avatrId, out info);
        return info; 
    }

    /// <summary>
    /// Copies relation, nickname and level from a friend paper item into an existing entry. A null
    /// item or an unknown avatar does nothing, so this never creates entries.
    /// </summary>
    public void UpdateAvatarSocialInfo(QuavaRix.FriendPaperItem friend)
    {
        if (friend == null)
        {
            return;
        }

        var socialData = GetAvatarSocialInfo(friend.AvatarId);
        if (socialData != null)
        {
            socialData.AvatarInfo.Relation = friend.Relation;
            socialData.AvatarInfo.Nickname = friend.Nickname;
            socialData.AvatarInfo.LevelPoint = friend.LevelPoint;
        }
    }

    /// <summary>
    /// Works in the other direction: copies relation, level and nickname from an avatar preview
    /// into the friend entry that GetFriend().FindFriend returns. Nothing happens if either one is
    /// missing.
    /// </summary>
    public void UpdateFriendInfo(long avatarID, QuavaRix.AvatarPreview avatarInfo)
    {
        if (avatarInfo == null)
        {
            return;
        }
        var friend = GetFriend().FindFriend(avatarID);
        if (friend != null)
        {
            friend.Relation = avatarInfo.Relation;
            friend.LevelPoint = avatarInfo.LevelPoint;
            friend.Nickname = avatarInfo.Nickname;
        }
    }

    /// <summary>
    /// Applies the relation change to the avatar's social entry when one exists, and also to the
    /// current town when that avatar is the town's resident, so both can change in one call. It
    /// needs residentData to be set and, on a match, a current town.
    /// </summary>
    public void ChangeAvatarSocialRelation(long avatrId, bool addAction, int favorRef, int favorPoint, AvatarRelation relation = AvatarRelation.None)
    {
        if (socialInfos.ContainsKey(avatrId))
        { 
            socialInfos[avatrId].ChangeSocialRelation(addAction, favorRef, favorPoint, relation);
        }

        if (GetResident().ID == avatrId)
        {
            GetTown().ChangeSocialRelation(addAction, favorRef, favorPoint, relation);
        }
    }
    #endregion

	#region Specialty Maker
	
	Dictionary<long, SpecialtyMakerData> specialtyMakers = new Dictionary<long, SpecialtyMakerData>();

    public SpecialtyMakerData GetSpecialtyMaker(int specialtyMakerNo)
	{
        SpecialtyMakerData specialtyMakerData;
        specialtyMakers.TryGetValue(specialtyMakerNo, out specialtyMakerData);
        return specialtyMakerData;
	}

    public SpecialtyMakerData AddSpecialtyMaker(int specialtyMakerNo)
	{
        var specialtyMakerData = new SpecialtyMakerData();

        specialtyMakers.Add(specialtyMakerNo, specialtyMakerData);

        return specialtyMakerData;
	}

    public bool DelSpecialtyMaker(int specialtyMakerNo)
	{
        return specialtyMakers.Remove(specialtyMakerNo);
	}

    public void ClearSpecialtyMakers()
    {
        specialtyMakers.Clear();
    }

    public Dictionary<long, SpecialtyMakerData> GetSpecialtyMakerList()
    {
        return specialtyMakers;
    }

    #endregion

    #region Store Product
    /// <summary>
    /// Store prices keyed by store product ID.
    /// </summary>
    Dictionary<string, PaymentData> storeProductInfos = new Dictionary<string, PaymentData>();

    /// <summary>
    /// Ignores calls without a product ID or price text. The new entry is stored, replacing any
    /// earlier one for that ID, only when PaymentData.Set accepts both values; country, currency
    /// and amount are then applied to that same object.
    /// </summary>
    public void SetStoreProductInfo(string productId, string priceString, string countryCode = null, string currencyCode = null, string amount = null)
    {
        if (string.IsNullOrEmpty(productId) || string.IsNullOrEmpty(priceString))
        {
            return;
        }

        PaymentData paymentData = new PaymentData();
        if (true == paymentData.Set(productId, priceString))
        { 
            storeProductInfos[productId] = paymentData;
        }

        paymentData.SetProductInfo(countryCode, currencyCode, amount);
    }

    /// <summary>
    /// Returns null for a null or empty ID, or for a product with no stored price.
    /// </summary>
    public PaymentData GetStorePaymentInfo(string productId)
    {
        PaymentData paymentData = null;

        if (false == System.String.IsNullOrEmpty(productId))
        {
            storeProductInfos.TryGetValue(productId, out paymentData);
        }

        return paymentData;
    }

    /// <summary>
    /// Maps a payment blueprint ID to a store product ID: the two AppStore market types use
    /// AppleProductCode, and every other market uses GoogleProductCode. The Payment table is
    /// indexed directly with paymentId.
    /// </summary>
    public PaymentData GetStorePaymentInfo(int paymentId)
    {
        string productId = string.Empty;

        switch(GameConfig.Build.MarketType)
        {
            case MarketType.AppleAppStore:
            case MarketType.FakeAppleAppStore:
                productId = BlueprintStorage.Instance.Tables.Payment[paymentId].AppleProductCode;
                break;
            default:
                productId = BlueprintStorage.Instance.Tables.Payment[paymentId].GoogleProductCode;
               break;
        }

        return GetStorePaymentInfo(productId);
    }

    /// <summary>
    /// Returns the stored price text for the payment, or an empty string when no price was stored
    /// for its product.
    /// </summary>
    public string GetPriceString(int paymentId)
    {
		PaymentData data = GetStorePaymentInfo(paymentId);
		if (data != null) return data.Price;

		return string.Empty;
    }
    #endregion

    #region About Resident
    /// <summary>
    /// Wraps the server resident in a new ResidentData on each call, replacing the previous one.
    /// </summary>
    public void SetResident(QuavaRix.Resident resident)
    {
        this.residentData = new ResidentData(resident);
    }

    public ResidentData GetResident()
    {
        return residentData;
    }

    public RaftData SetRaft(QuavaRix.Raft raft)
    {
        this.raftData = new RaftData(raft);
        return this.raftData;
    }

    public RaftData GetRaft()
    {
        return raftData;
    }
    #endregion

    /// <summary>
    /// The building type, building ID, position and angle are written, with the InMyTown flag set
    /// to true, only when the player is in the home town, not riding and not in the TRAIN_DESTROYED
    /// state. In every other case only the flag is set to false, and earlier location values stay
    /// stored. Save runs in every case.
    /// </summary>
    public void SaveAvatarLocation(PlayerCharacter character)
    {
        if (IsInMyTown())
        {
            if (character.onRiding || character.GetCurrentCharacterState() == E_CHARACTER_STATE.TRAIN_DESTROYED)
            {
                localData.SetData(PlayerLocalData.Key.AvatarLoc_InMyTown, false);
            }
            else
            {
                localData.SetData(PlayerLocalData.Key.AvatarLoc_InMyTown, true);
                localData.SetData(PlayerLocalData.Key.AvatarLoc_BuildingType, GetWorldScene().BuildingID.idType.ToString());
                localData.SetData(PlayerLocalData.Key.AvatarLoc_BuildingID, GetWorldScene().BuildingID.id);
                localData.SetData(PlayerLocalData.Key.AvatarLoc_Position, character.currentPosition);
                localData.SetData(PlayerLocalData.Key.AvatarLoc_Angle, character.currentAngle);
            }
         
            
        }
        else
        {
            localData.SetData(PlayerLocalData.Key.AvatarLoc_InMyTown, false);
        }
        
        localData.Save();
    }

    

    /// <summary>
    /// Loads the filter word list through DataHelper on first use and returns the cached list
    /// afterwards.
    /// </summary>
    public List<string> GetChatFilter()
    {
        if (this.chatFilter == null)
            this.chatFilter = DataHelper.LoadChatFilter();
        return this.chatFilter;
    }

    #region BoatList

    /// <summary>
    /// Boats keyed by BoatRef.
    /// </summary>
    Dictionary<int, BoatData> boatList = new Dictionary<int, BoatData>();

    void ClearBoatList()
    {
        boatList.Clear();
    }

    /// <summary>
    /// Upsert: a boat whose BoatRef is already known replaces the stored BoatData.
    /// </summary>
    public void AddBoatList(QuavaRix.Boat boat)
    {
        var boatData = new BoatData(boat);
        if (boatList.ContainsKey(boat.BoatRef))
        {
            boatList[boat.BoatRef] = boatData;
        }
        else
        {
            boatList.Add(boat.BoatRef, boatData);
        }        
    }

    public BoatData GetBoatData(int boatRef)
    {
        if (boatList.ContainsKey(boatRef)) return boatList[boatRef];
        return null;
    }

    public Dictionary<int, BoatData> GetBoatList()
    {
        return boatList;
    }

    /// <summary>
    /// Adopts the given dictionary itself rather than copying it, so later changes by the caller
    /// show up here; null is ignored and the current list is kept.
    /// </summary>
    public void SetBoatList(Dictionary<int, BoatData> boats)
    {
        if (boats != null)
        {
            boatList = boats;
        }
    }
    #endregion

    /// <summary>
    /// Returns the latest CreatedAt over Shellfishes, or MinValue when it is empty.
    /// </summary>
    public DateTime GetLastShellfishCreateAt()
    {
        DateTime lastCreateAt = DateTime.MinValue;
        foreach (var shellfish in Shellfishes)
        {
            if (lastCreateAt < shellfish.Value.CreatedAt)
            {
                lastCreateAt = shellfish.Value.CreatedAt;
            }
        }

        return lastCreateAt;
    }

}
