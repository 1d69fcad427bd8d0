/*
 * Loads one bundle synchronously from a path built like AssetBundleRef's URL, with no download,
 * cache, retry or host switching. Load reports progress 0, waits one frame, loads, then reports 1
 * whether or not the load worked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Standalone 빌드에서 AssetBundleRef 의 대체. 메모리에 공간을 할당하여 빌드하지 않고 파일로 바로 플레이.
/// </summary>
internal class AssetBundleRefSA : IAssetBundleRef
{
    private string bundleVersionPath;
    private string bundleName;
    private Hash128 hash;
    private uint crc;
    private long size;

    private AssetBundle assetBundle;

    private bool isDone;

    private AssetBundleUrl url;
    private SystemResult result = SystemResult.Success;

    /// <summary>
    /// The hash and crc arguments are not stored; only the path parts and the size are kept.
    /// </summary>
    public AssetBundleRefSA(AssetBundleUrl url, string bundleVersionPath, string bundleName, Hash128 hash, uint crc, long size)
    {
        this.url = url;
        this.bundleVersionPath = bundleVersionPath;
        this.bundleName = bundleName;
        this.size = size;
        this.isDone = false;
    }

    public AssetBundle AssetBundle
    {
        get { return this.assetBundle; }
    }

    public long Size
    {
        get { return this.size; }
    }

    public bool IsDone
    {
        get { return this.isDone; }
    }

    public SystemResult Result
    {
        get { return this.result; }
    }

    /// <summary>
    /// Always true, since nothing is fetched over the network.
    /// </summary>
    public bool IsCaching
    {
        get { return true; }
    }

    public IEnumerator Load(Core.Action<string, float> progressHandler)
    {
        // Same path as AssetBundleRef.GetAssetBundleUrl: the base URL with its platform folder,
        // then the version path, the bundle name and ".ttrs".
        string reqUrl = this.url.GetUrl() + this.bundleVersionPath + "/" + this.bundleName + ".ttrs";
        progressHandler(bundleName, 0.0f);
        yield return null;
        // LoadFromFile returns null for a missing or unreadable file; that fails the load and
        // leaves IsDone false, as AssetBundleRef does.
        this.assetBundle = AssetBundle.LoadFromFile(reqUrl);
        this.result = this.assetBundle != null ? SystemResult.Success : new SystemResultWithMessage(SystemResultCode.AssetBundle_FileNotFound, reqUrl);
        progressHandler(bundleName, 1.0f);
        this.isDone = this.assetBundle != null;
    }

    /// <summary>
    /// Clears the reference after unloading, so repeated calls do nothing.
    /// </summary>
    public void Unload(bool includeLoadedObjects)
    {
        if (this.assetBundle != null)
        {
            this.assetBundle.Unload(includeLoadedObjects);
            this.assetBundle = null;
        }
    }
}
