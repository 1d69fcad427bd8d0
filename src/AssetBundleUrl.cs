/*
 * Holds an ordered list of base URLs with a current index. GetUrl joins the current base with a
 * platform folder. SelectAlternativeUrl steps to the next base in a ring and counts how many times
 * it has switched.
 */
using System.Collections.Generic;

public class AssetBundleUrl
{
    private int urlIndex;
    /// <summary>
    /// Only grows; it counts every switch and is never reset here.
    /// </summary>
    private int urlAlterCount;
    private List<string> assetUrlList = new List<string>();

    public AssetBundleUrl()
    {
        this.urlIndex = 0;
        this.urlAlterCount = 0;
    }

    public void AddAssetBundleUrl(string url)
    {
        this.assetUrlList.Add(url);
    }

    public void SetAssetBundleUrls(List<string> assetUrls)
    {
        this.assetUrlList.Clear();
        // The caller's list is copied, and the old list is cleared first. The
        // index is not reset.
        this.assetUrlList = new List<string>(assetUrls);
    }

    public void SelectAlternativeUrl()
    {
        // Wraps round: with three URLs, index 2 becomes (2+1)%3 = 0. An empty list makes the
        // modulo divide by zero and throw.
        this.urlIndex = (this.urlIndex + 1) % this.assetUrlList.Count;
        this.urlAlterCount++;
    }

    public int GetUrlAlterCount()
    {
        return this.urlAlterCount;
    }

    public string GetUrl()
    {
        string platformPath = string.Empty;

        // Each known platform adds "/", its name, "_", the compression name and "/"; any other
        // platform adds nothing, leaving the bare base URL.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            platformPath = "/iOS_" + GameConfig.Build.TextureAssetCompression.ETC1.ToString() + "/";
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            platformPath = "/Android_" + GameConfig.Build.TextureAssetCompression.ETC1.ToString() + "/";
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsPlayer)
        {
            platformPath = "/Windows_" + GameConfig.Build.TextureAssetCompression.ETC1.ToString() + "/";
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)
        {
            platformPath = "/OSX_" + GameConfig.Build.TextureAssetCompression.ETC1.ToString() + "/";
        }
        // Throws if the list is empty.
        return this.assetUrlList[this.urlIndex] + platformPath;
    }
}
