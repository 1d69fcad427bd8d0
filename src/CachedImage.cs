using System.IO;

/// <summary>
/// One image kept in the local image cache: its key and ETag, the image file and the timestamp
/// file whose write time records the image's last use. refCount counts the users that keep it
/// from being trashed.
/// </summary>
public class CachedImage
{
    public string key;
    public string etag;
    public FileInfo fi;
    public FileInfo tsFi;
    public int refCount;

    /// <summary>
    /// The time of last use in ticks, so the most recently used sort first; without a timestamp
    /// file, the image file's own write time.
    /// </summary>
    public long GetSortKey()
    {
        FileInfo info = tsFi ?? fi;
        return info != null && info.Exists ? info.LastWriteTimeUtc.Ticks : 0;
    }
}
