/*
 * Downloads one asset bundle through Unity's cache, retrying on failure and reporting progress to
 * a caller-supplied handler. Load is a coroutine. Each pass builds the URL from the shared
 * AssetBundleUrl, waits for the cache, then sends and polls the request. On success it records the
 * hash locally. On an error other than 404 it switches the AssetBundleUrl to another host and
 * tries again. When the loop ends, the loaded bundle is exposed through AssetBundle and IsDone,
 * and Result holds the outcome of the last attempt.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Networking;

internal class AssetBundleRef : IAssetBundleRef
{
    private AssetBundleUrl url;
    private string bundleVersionPath;
    private string bundleName;
    private Hash128 hash;
    private uint crc;
    private long size;

    private AssetBundle assetBundle;

    /// <summary>
    /// Set once in the constructor, so it tells whether this hash was already cached before Load
    /// ran; it only chooses the log message.
    /// </summary>
    private bool isCaching;
    private bool isDone;

    private SystemResult result = SystemResult.Success;

    public AssetBundleRef(AssetBundleUrl url, string bundleVersionPath, string bundleName, Hash128 hash, uint crc, long size)
    {
        this.url = url;
        this.bundleVersionPath = bundleVersionPath;
        this.bundleName = bundleName;
        this.hash = hash;
        this.crc = crc;
        this.size = size;

        this.isDone = false;
        this.isCaching = Caching.IsVersionCached(GetAssetBundleUrl(), hash);
    }

    public AssetBundle AssetBundle
    {
        get { return this.assetBundle; }
    }

    public long Size
    {
        get { return this.size; }
    }

    public bool IsCaching
    {
        get { return this.isCaching; }
    }

    public bool IsDone
    {
        get { return this.isDone; }
    }

    public SystemResult Result
    {
        get { return this.result; }
    }

    private string GetAssetBundleUrl()
    {
        return this.url.GetUrl() + this.bundleVersionPath + "/" + this.bundleName + ".ttrs";
    }

    public IEnumerator Load(Core.Action<string, float> progressHandler)
    {
        this.assetBundle = null;
        UnityWebRequest www = null;
        DownloadHandlerAssetBundle downloadHandler = null;

        // Allows three attempts in all: each failure lowers the count (3→2→1→0), and success sets
        // it to 0 to leave the loop.
        int retryCount = 3;
        string reqUrl = string.Empty;

        do
        {
            this.result = SystemResult.Success;
            // Rebuilt on every pass because a failed attempt may have moved the AssetBundleUrl to
            // another host.
            reqUrl = GetAssetBundleUrl();
            while (!Caching.ready)
            {
                yield return null;
            }
            
            string hashString = ManagerBase<DataManager>.Instance.GetLocal().GetAssetBundleHash(this.bundleName);
            // When the locally stored hash matches, the CRC is set to 0, which makes
            // DownloadHandlerAssetBundle skip its CRC check; the field keeps 0 for any later
            // retries.
            if (this.hash.ToString() == hashString)
            {
                this.crc = 0;
            }

            www = new UnityWebRequest(reqUrl);
            downloadHandler = new DownloadHandlerAssetBundle(www.url, this.hash, this.crc);
            www.downloadHandler = downloadHandler;
            www.Send();

            progressHandler(bundleName, 0.0f);
            while (String.IsNullOrEmpty(www.error) && !www.isDone)
            {
                progressHandler(bundleName, www.downloadProgress);
                yield return null;
            }

            if (String.IsNullOrEmpty(www.error) && www.responseCode < 400)
            {
                progressHandler(bundleName, 1.0f);
                yield return null;
                Caching.MarkAsUsed(reqUrl, this.hash);
                // Stores the hash so that a later Load of the same version passes the check above.
                ManagerBase<DataManager>.Instance.GetLocal().SetAssetBundleHash(this.bundleName, this.hash.ToString());
                ManagerBase<DataManager>.Instance.GetLocal().Save();

                if (isCaching)
                {
                    LCon.Log("Cached {0} {1} {2}", reqUrl, this.hash.ToString(), this.crc);
                }
                else
                {
                    LCon.Log("Get {0} {1} {2}", reqUrl, this.hash.ToString(), this.crc);
                }
                retryCount = 0;
            }
            else
            {
                // A missing file is not retried and no other host is chosen; the loop ends with
                // FileNotFound.
                if (www.responseCode == 404)
                {
                    LCon.LogWarning("Fail to get {0} HttpError=[{1}]", reqUrl, www.responseCode);
                    this.result = new SystemResultWithMessage(SystemResultCode.AssetBundle_FileNotFound, www.responseCode.ToString());
                    break;
                }

                LCon.LogWarning("Fail to get {0} [{1}]", reqUrl, www.error);
                this.result = new SystemResultWithMessage(SystemResultCode.AssetBundle_Exception, www.error);
                this.url.SelectAlternativeUrl();
                --retryCount;
                if (retryCount > 0)
                {
                    www.Dispose();
                    www = null;
                }
                // The one-second pause also follows the final failed attempt.
                yield return new WaitForSeconds(1.0f);
            }
        }
        while (retryCount > 0);

        // Reads the handler of the last request; AssetBundle and IsDone are set only if it
        // produced a bundle, otherwise AssetBundle stays null as set at the start.
        if (downloadHandler.assetBundle != null)
        {
            this.assetBundle = downloadHandler.assetBundle;
            this.isDone = true;
        }

        if (www != null)
        {
            www.Dispose();
            www = null;
        }
    }

    /// <summary>
    /// Unloads through Unity and drops the reference, so a second call does nothing;
    /// includeLoadedObjects is passed straight to AssetBundle.Unload.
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
