/*
 * Serializable holder of service domain, hub, entry and asset URL strings.
 */
using UnityEngine;

[System.Serializable]
public class EntryMeta
{
    public string CylarixHubApiDomain;
    public string CylarixHubUrl;
    public string CylarixHubStatUrl;

    public string EntryUrl;
    public string AssetUrl;
}
