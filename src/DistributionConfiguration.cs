/*
 * Holds per-target build and distribution settings that are edited in the Unity inspector. There
 * is one DistributionConfig per target, and they are collected in the list on the
 * DistributionConfiguration component. The Header and Multiline attributes only group and size the
 * fields in the inspector. GetVersionForBugly builds a version string from three of the version
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DistributionConfig
{
    public DistributionTarget target;

    [Header("[--Build Settings--]")]
    public string bundleIDForIOS;
    public string bundleIDForAndroid;
    public Language locale;
    public GameConfig.Build.AssetBundleSource assetBundleSource;
    public string entryMetaUrl;

    [Header("[--Build Tool--]")]
    public string assetBundleServerDir;

    [Header("[--Version--]")]
    public string protocol;
    public string assetBundle;
    public string revision;
    public string tag;
    public string androidBundleVersionCode;
    public string googlePlayStore;
    public string appleAppStore;

    [Header("[--CylarixHub--]")]
    public string cylarixHubClientID;
    public string cylarixHubSecretKey;

    [Header("[--Funplus--]")]
    public string funplusEnvironment;

    [Header("[--Apple AppStore--]")]
    public string appleAppStoreUrl;
    public string iOSProvisioningProfileIDForDevelopment;
    public string iOSProvisioningProfileIDForDistribution;
    public string iOSDeveloperTeamID;

    [Header("[--GooglePlay--]")]
    public string googlePlayUrl;
    [Multiline]
    public string googlePlayRsaPublicKey;
    
    [Header("[--Igaworks--]")]
    public bool igaworksEnabled;
    public string igaworksAppKeyForIOS;
    public string igaworksHashKeyForIOS;
    
    [Header("[--Bugly--]")]
    public string buglyAppIDForIOS;
    public string buglyAppIDForAndroid;

    [Header("[--Support--]")]
    public string customerServiceUrl;

    /// <summary>
    /// Joins googlePlayStore and revision with a dot and appends "-tag" only when tag is non-empty.
    /// For example, "X", "R" and "T" give "X.R-T", and an empty or null tag gives "X.R". A null
    /// store or revision becomes empty text in the concatenation.
    /// </summary>
    public string GetVersionForBugly()
    {
        var version = this.googlePlayStore + "." + this.revision;
        if(!string.IsNullOrEmpty(this.tag))
        {
            version = version + "-" + this.tag;
        }

        return version;
    }
}

public class DistributionConfiguration : MonoBehaviour
{
    public List<DistributionConfig> targets;
}
