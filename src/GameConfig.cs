using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The game's configuration: the build's settings, read from the distribution settings that ship
/// with the game (Resources "DistributionConfiguration", one entry per release target, the first
/// being this build's), the player's settings, versions, logging switches and tuning values.
/// </summary>
public static partial class GameConfig
{
    /// <summary>
    /// Resources path of the distribution settings.
    /// </summary>
    public const string DistributionConfigurationPath = "DistributionConfiguration";

    private static DistributionConfig distribution;

    /// <summary>
    /// The settings of this build's release target, loaded on first use.
    /// </summary>
    public static DistributionConfig Distribution
    {
        get
        {
            if (distribution == null)
            {
                distribution = LoadDistribution();
            }
            return distribution;
        }
    }

    /// <summary>
    /// The settings text fills a DistributionConfiguration, as the inspector does in a player;
    /// without the settings file the build runs on empty settings.
    /// </summary>
    private static DistributionConfig LoadDistribution()
    {
        TextAsset settings = Resources.Load<TextAsset>(DistributionConfigurationPath);
        if (settings == null)
        {
            Debug.LogError("Missing distribution settings: " + DistributionConfigurationPath);
            return new DistributionConfig();
        }

        var options = new JsonSerializerOptions { IncludeFields = true };
        options.Converters.Add(new JsonStringEnumConverter());

        DistributionConfiguration configuration = new GameObject("DistributionConfiguration").AddComponent<DistributionConfiguration>();
        Object.DontDestroyOnLoad(configuration.gameObject);
        configuration.targets = JsonSerializer.Deserialize<List<DistributionConfig>>(settings.text, options);
        return configuration.targets[0];
    }

    /// <summary>
    /// What the build was made with.
    /// </summary>
    public static class Build
    {
        public enum AssetBundleSource
        {
            StreamingAssets_For_BuiltInAssets,
            WWW_For_BuiltInAssets,
            Mixed,
        }

        public enum TextureAssetCompression
        {
            ETC1,
        }

        private static Language? locale;

        public static bool UseAssetBundle = true;
        public static bool UseCylarixHub = true;
        public static bool UseTutorial = true;

        public static AssetBundleSource AssetBundleSrc
        {
            get { return Distribution.assetBundleSource; }
        }

        public static bool UseAssetBundleFromStreamingAssets
        {
            get { return AssetBundleSrc == AssetBundleSource.StreamingAssets_For_BuiltInAssets; }
        }

        public static bool UseAssetBundleFromWWW
        {
            get { return AssetBundleSrc == AssetBundleSource.WWW_For_BuiltInAssets; }
        }

        public static bool IgaworksEnabled
        {
            get { return Distribution.igaworksEnabled; }
        }

        /// <summary>
        /// Development builds are those of the developers' target.
        /// </summary>
        public static DistroTargetType DistroTarget
        {
            get { return Distribution.target == DistributionTarget.TK_Dev ? DistroTargetType.LocalDevelopment : DistroTargetType.Distribution; }
        }

        /// <summary>
        /// The language of the settings, until the player's choice replaces it.
        /// </summary>
        public static Language Locale
        {
            get { return locale ?? Distribution.locale; }
            set { locale = value; }
        }

        /// <summary>
        /// Purchases go through the store of the platform.
        /// </summary>
        public static QuavaRix.MarketType MarketType
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer ? QuavaRix.MarketType.AppleAppStore : QuavaRix.MarketType.GooglePlayStore; }
        }
    }

    public static class AssetBundle
    {
        public static bool BuiltInAssetCompressedAsLZ4 = false;
    }

    /// <summary>
    /// The player's settings; the start scene fills them from the saved local data.
    /// </summary>
    public class Setting
    {
        public bool BackgroundMusic = true;
        public bool FXSound = true;
        public bool DiaDoubleTouch = true;
        public bool ShowPosyRain = true;
        public bool KeepAlive = false;

        /// <summary>
        /// Models load in the frame they are asked for unless this is turned on.
        /// </summary>
        public bool AsyncLoading = false;

        /// <summary>
        /// A DataStorage.ScreenResolutionMode value, with the width of the custom mode.
        /// </summary>
        public int ScreenResMode = (int)DataStorage.ScreenResolutionMode.Native;
        public int ScreenWidth = 0;

        /// <summary>
        /// Push group of the hub for system notices, and the slot numbers of the notification list:
        /// server pushes from StartServerPush on, the system notice at SystemNoti.
        /// </summary>
        public int HubPushGroupId = 1;
        public int StartServerPush = 50;
        public int SystemNoti = 99;
    }

    public static Setting CurrentSetting = new Setting();

    public static bool IsSupportedAsyncLoading()
    {
        return CurrentSetting.AsyncLoading;
    }

    public static string GetEntryMetaUrl()
    {
        return Distribution.entryMetaUrl;
    }

    public static string GetAppStoreVersionString()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? Distribution.appleAppStore : Distribution.googlePlayStore;
    }

    /// <summary>
    /// The store version with the protocol, asset bundle and revision numbers, e.g. "1.2 (3.4.567)".
    /// </summary>
    public static string GetVersionString()
    {
        return string.Format("{0} ({1}.{2}.{3})", GetAppStoreVersionString(), Distribution.protocol, Distribution.assetBundle, Distribution.revision);
    }

    public static string GetVersionForBugly()
    {
        return Distribution.GetVersionForBugly();
    }

    /// <summary>
    /// The versions the servers check: a number that does not parse counts as 0.
    /// </summary>
    public static QuavaRix.ClientVersion GetApplicationVersion()
    {
        int protocol, assetBundle, revision;
        int.TryParse(Distribution.protocol, out protocol);
        int.TryParse(Distribution.assetBundle, out assetBundle);
        int.TryParse(Distribution.revision, out revision);
        return new QuavaRix.ClientVersion { Protocol = protocol, AssetBundle = assetBundle, Revision = revision };
    }

    public static QuavaRix.ClientInfo GetClientInfo()
    {
        return new QuavaRix.ClientInfo { InternetReachability = (QuavaRix.NetworkReachability)(int)Application.internetReachability };
    }

    /// <summary>
    /// The asset bundle meta file of this build's asset bundle version.
    /// </summary>
    public static string GetAssetBundleMetaFilename()
    {
        return string.Format("AssetBundleMeta.{0}.json", Distribution.assetBundle);
    }

    // Logging switches, read by ProtocolLogger per console.
    public static bool LoggingDebug = true;
    public static bool LoggingDev = false;
    public static bool LoggingNetwork = false;
    public static bool LoggingQuest = false;
    public static bool LoggingAgent = false;
    public static bool RedirectNetToDebug = false;
    public static bool RedirectQuestToDebug = false;
    public static bool RedirectAgentToDebug = false;
    public static bool EnableNetStats = false;
    public static bool EnableAgentLog = false;
    public static bool EnableAgentOptInLog = false;
    public static bool DebugEventLog = false;

    // NGUI colour codes of console errors and warnings.
    public static string ColorError = "FF4040";
    public static string ColorWarning = "FFC040";

    public static Color FishColorInWater = new Color(0.2f, 0.2f, 0.3f, 0.6f);
    public static Color FishColorInAir = Color.white;
    public static Color FishColorInAquarium = Color.white;

    // Talk: how long bubbles stay up (seconds), their tint, the gap between talks, and how far
    // from the player a dialog may start.
    public static float BubbleTalkTime = 4f;
    public static Color BubbleTalkTintColor = Color.white;
    public static float ChatTalkTime = 5f;
    public static Color ChatTalkTintColor = new Color(0.9f, 0.95f, 1f, 1f);
    public static float TalkInterval = 1f;
    // A talk near the player checks every TalkTrackingInterval seconds whether the player went
    // farther than TalkOutOfRangeDistance cells.
    public static float TalkTrackingInterval = 1f;
    public static float TalkOutOfRangeDistance = 5f;
    public static float DialogMaxDistance = 10f;
    public static bool PreloadTalkativeResource = false;

    // Seconds between gatherings of the events around the player, moving and standing still.
    public static float PeriEventGatheringInterval = 0.5f;
    public static float PeriEventGatheringIntervalOnIdle = 2f;

    public static int TownChatMaxCount = 50;
    public static int GlobalChatMaxCount = 50;
}
