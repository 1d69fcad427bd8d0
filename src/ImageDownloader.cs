using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads images and hands them over as textures, keeping them in its image storage. A stored
/// image is revalidated with its ETag, so an unchanged one is read back from the storage. The
/// callback always runs, with null when there is no image, unless the download was cancelled.
/// </summary>
public class ImageDownloader : MonoBehaviour
{
    private const string Extension = ".jpg";

    public ImageStorage storage;

    private readonly List<GOAction<Texture2D>> pending = new List<GOAction<Texture2D>>();

    /// <summary>
    /// An image stored under a key, such as a profile picture stored under its avatar id.
    /// </summary>
    public void Download(long key, string url, GOAction<Texture2D> action)
    {
        pending.Add(action);
        StartCoroutine(DownloadImage(key.ToString() + Extension, url, action, true));
    }

    /// <summary>
    /// An image stored under the file name of its url when useStorage is set.
    /// </summary>
    public void Download(string url, GOAction<Texture2D> action, bool useStorage)
    {
        pending.Add(action);
        StartCoroutine(DownloadImage(Path.GetFileName(new System.Uri(url).AbsolutePath), url, action, useStorage));
    }

    /// <summary>
    /// Drops the pending downloads whose callback belongs to the object, as a reused cell does.
    /// </summary>
    public void Cancel(GameObject target)
    {
        pending.RemoveAll(a => a.target == target);
    }

    public void UpdateCache(long key, Texture2D texture)
    {
        if (storage != null)
        {
            storage.WriteImage(key.ToString() + Extension, texture.EncodeToJPG(75), string.Empty);
        }
    }

    public void DeleteCache(long key)
    {
        if (storage != null)
        {
            storage.RemoveImage(key.ToString());
        }
    }

    IEnumerator DownloadImage(string filename, string url, GOAction<Texture2D> action, bool useStorage)
    {
        CachedImage cached = useStorage && storage != null ? storage.GetCachedImage(filename) : null;
        UnityWebRequest www = UnityWebRequest.Get(url);
        if (cached != null && !string.IsNullOrEmpty(cached.etag))
        {
            www.SetRequestHeader("If-None-Match", cached.etag);
        }
        yield return www.Send();

        byte[] data = null;
        if (!www.isError && www.responseCode == 304 && cached != null && cached.fi.Exists)
        {
            data = File.ReadAllBytes(cached.fi.FullName);
            storage.RenewCache(cached);
        }
        else if (!www.isError && www.responseCode == 200)
        {
            data = www.downloadHandler.data;
            if (useStorage && storage != null)
            {
                storage.WriteImage(filename, data, www.GetResponseHeader("ETag") ?? string.Empty);
            }
        }

        if (!pending.Remove(action))
        {
            yield break;
        }
        Texture2D texture = null;
        if (data != null && data.Length > 0)
        {
            texture = new Texture2D(2, 2);
            if (!texture.LoadImage(data))
            {
                texture = null;
            }
        }
        action.Do(texture);
    }
}
