using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class ImageStorage : MonoBehaviour {
	public string storageDir = "ProfileThumbnails";
	public long cacheSize = 1500000;    // bytes: 1500KB
    public float gcUntilCacheUsageRatio = 0.7f;
    public const string TimeStampExtension = ".ts";

	private List<CachedImage> cachedImages = new List<CachedImage>();
    private long storageOccupiedSize = 0;

	void Start() {
		ScanLocalStorage();
	}

	string GetStoragePath() {
                return Path.Combine( Application.persistentDataPath, storageDir );
	}

    string EncodeETag( string etag )
    {
        return etag.Replace( ':', '_' );
    }

    string DecodeETag( string etag )
    {
        return etag.Replace( '_', ':' );
    }

    void GetKeyAndETag( string path, out string key, out string etag )
    {
        string filename = Path.GetFileNameWithoutExtension( path );
        int some_division_part = filename.IndexOf( '_' );

        if ( some_division_part >= 0 )
        {
            key = filename.Substring( 0, some_division_part );
            if ( some_division_part + 1 < filename.Length ) etag = DecodeETag( filename.Substring( some_division_part + 1 ) );
            else etag = string.Empty;
        }
        else
        {
            key = filename;
            etag = string.Empty;
        }
    }

	void ScanLocalStorage() {
		cachedImages.Clear();
        string path = GetStoragePath();

        if ( Directory.Exists( path ) == false ) Directory.CreateDirectory( path );
#if !(UNITY_IOS || TOWNSTALE_EDITOR)
        string nomedia = Path.Combine( path, ".nomedia" );
        if ( !File.Exists( nomedia ) )
        {
            // Android no-media makes gallery ignoring this directory. so that rapid captured thumbnail doesn't belong to gallery
            File.WriteAllText( nomedia, string.Empty );
        }
#endif
        AddCachedImageFromLocalStorage( path, "*.png" );
        AddCachedImageFromLocalStorage( path, "*.jpg" );

        Sort();
        TrashOut();
	}

    void AddCachedImageFromLocalStorage( string path, string wildcard )
    {
        string[] files = Directory.GetFiles( path, wildcard );
        if ( files != null && files.Length > 0 )
        {
            for ( int i = 0, items = files.Length; i < items; ++i )
            {
                string abspath = Path.Combine( path, files[ i ] );
                if ( files[ i ].Contains( "%" ) )
                {
                    // if filename contains "%" -> deprecated - encoding problem cannot resolve an issue
                    File.Delete( abspath );
                    File.Delete( abspath + TimeStampExtension );
                    continue;
                }

                string key, etag;
                GetKeyAndETag( files[ i ], out key, out etag );

				FileInfo fi = new FileInfo(abspath);
                FileInfo tsFi = ScanTimestamp(abspath + TimeStampExtension);

				cachedImages.Add(new CachedImage() { key = key, etag = etag, fi = fi, tsFi = tsFi });
            }
        }
    }

	FileInfo ScanTimestamp(string filename) {
		if(File.Exists(filename) == false) {
			return UpdateTimestamp(filename);
		}
		return new FileInfo(filename);
	}

	FileInfo UpdateTimestamp(string filename) {
        try
        {
            File.WriteAllText( filename, string.Empty );
        }
        catch ( Exception e )
        {
            ManagerBase<EventLogManager>.Instance.OnDotNetException( e, "ImageStorage.UpdateTimestamp" );
            return null;
        }

		return new FileInfo(filename);
	}

	void Sort() {
        try
        {
            cachedImages.Sort( ( CachedImage o1, CachedImage o2 ) => { return o2.GetSortKey().CompareTo( o1.GetSortKey() ); } );
        }
        catch ( Exception e )
        {
            ManagerBase<EventLogManager>.Instance.OnDotNetException( e, "ImageStorage.Sort" );
        }
	}

	void TrashOut() {
        int first_index_over_thrshold = -1;
        storageOccupiedSize = 0;
        long usageLockedCachedSize = 0;

		for(int i = 0, count = cachedImages.Count; i < count; ++i) {
			var ci = cachedImages[i];
			
			long filesize = ci.fi.Exists ? ci.fi.Length : 0;

            if ( first_index_over_thrshold == -1 )
            {
                if ( filesize + storageOccupiedSize >= cacheSize ) first_index_over_thrshold = i;
                else storageOccupiedSize += filesize;
            }

            if ( ci.refCount > 0 ) usageLockedCachedSize += filesize;
		}

        if ( first_index_over_thrshold != -1 )
        {
            var newList = new List<CachedImage>( first_index_over_thrshold );
            long target_cache_size = (long)( (double)cacheSize * (double)gcUntilCacheUsageRatio );
            long release_cache_size = target_cache_size > usageLockedCachedSize ? target_cache_size - usageLockedCachedSize : 0;
            long calc_usage = 0;
            storageOccupiedSize = 0;
            string path = GetStoragePath();
            
            for ( int i = 0, count = cachedImages.Count; i < count; ++i )
            {
                var ci = cachedImages[ i ];
                long filesize = ci.fi.Exists ? ci.fi.Length : 0;

                if ( ci.refCount > 0 )
                {
                    storageOccupiedSize += filesize;
                    newList.Add( ci );
                    continue;
                }

                if ( filesize + calc_usage < release_cache_size )
                {
                    calc_usage += filesize;
                    newList.Add( ci );
                    continue;
                }

                DeleteFile( path, ci );
            }
            
            storageOccupiedSize += calc_usage;
            
            Debug.LogFormat( "CI: GCed #{3} Target={0:N0} ({1:N0}) Occupied=({2:N0})",
                target_cache_size, release_cache_size, storageOccupiedSize, cachedImages.Count - newList.Count );

            cachedImages = newList;
        }
        else
        {
            Debug.LogFormat( "CI: Usage {0}/{1} ({2}%)", storageOccupiedSize, cacheSize, storageOccupiedSize * 100 / cacheSize );
        }
	}

	[ContextMenu("Trash All")]
    public void TrashAll()
    {
        storageOccupiedSize = 0;
        if ( cachedImages.Count > 0 ) TrashRange( 0, cachedImages.Count );

        Debug.Log( "Cached is cleared." );
	}

    void TrashRange( int startIndex, int count )
    {
        string path = GetStoragePath();
        for ( int i = startIndex; i < startIndex + count; ++i )
        {
            var ci = cachedImages[ i ];
            DeleteFile( path, ci );
        }
        cachedImages.RemoveRange( startIndex, count );
    }

    void DeleteFile( string path, CachedImage ci )
    {
        if ( ci.fi != null )
        {
            Debug.LogFormat( "CI: Deleted {0}", ci.fi.Name );

            try
            {
                File.Delete( Path.Combine( path, ci.fi.Name ) );
            }
            catch ( Exception e )
            {
                ManagerBase<EventLogManager>.Instance.OnDotNetException( e, "ImageStorage.DeleteFile" );
            }
        }

        if ( ci.tsFi != null )
        {
            try
            {
                File.Delete( Path.Combine( path, ci.tsFi.Name ) );
            }
            catch ( Exception e )
            {
                ManagerBase<EventLogManager>.Instance.OnDotNetException( e, "ImageStorage.DeleteFile" );
            }
        }
    }

	public string GetCachedUrl(string filename) {
		var url = new UriBuilder();
		url.Scheme = "file";

        url.Path = Path.Combine( Application.persistentDataPath + "/" + storageDir, filename );

        url.Host = string.Empty;
		return url.Uri.AbsoluteUri;
	}

	public CachedImage GetCachedImage(string filename) {
		var key = Path.GetFileNameWithoutExtension(filename);
		return cachedImages.Find((obj) => { return obj.key == key; });
	}

    public bool IsCached( string filename )
    {
        return ( GetCachedImage( filename ) != null );
    }

    string GetCachedPath( CachedImage ci ) {
        return ci != null ? Path.Combine( GetStoragePath(), ci.fi.Name ) : string.Empty;
    }

    public void RenewCache( CachedImage ci )
    {
        string filename = GetCachedPath( ci );
        ci.tsFi = UpdateTimestamp( filename + ImageStorage.TimeStampExtension );
        ci.fi.Refresh();
    }

    public void RenewCache( string filename )
    {
        var ci = GetCachedImage( filename );
        if ( ci != null ) RenewCache( ci );
    }

	public void WriteImage(string filename, byte[] data, string etag) {
		var key = Path.GetFileNameWithoutExtension(filename);
		var ext = Path.GetExtension(filename);

		// {key}_{etag}{ext}
        var fullpath = Path.Combine( GetStoragePath(), string.Format( "{0}_{1}{2}", key, EncodeETag(etag), ext ) );

        // delete prevous image, when new image available
		var ci = GetCachedImage(filename);
		if(ci != null) {
            storageOccupiedSize -= ci.fi.Exists ? ci.fi.Length : 0;
            DeleteFile( GetStoragePath(), ci );
		}

        try
        {
            File.WriteAllBytes( fullpath, data );
        }
        catch ( Exception e )
        {
            ManagerBase<EventLogManager>.Instance.OnDotNetException( e, "ImageStorage.WriteImage" );
        }

        var fi = new FileInfo(fullpath);
        var tsFi = UpdateTimestamp(fullpath + ImageStorage.TimeStampExtension);

        if(ci == null) {
            ci = new CachedImage() { key = key };
			cachedImages.Add(ci);
		}

        ci.etag = etag;
        ci.fi = fi;
        ci.tsFi = tsFi;
        storageOccupiedSize += data.Length;

        if ( storageOccupiedSize >= cacheSize )
        {
            Sort();
            TrashOut();
        }
	}

    public void RemoveImage( string key )
    {
        int index = cachedImages.FindIndex( ( obj ) => { return obj.key == key; } );
        if ( index != -1 )
        {
            TrashRange( index, 1 );
        }
    }

	[ContextMenu("Print Stats")]
	public void Print() {
		Sort();

		for(int i = 0, count = cachedImages.Count; i < count; ++i) {
			var ci = cachedImages[i];

			long filesize = 0;
			if(ci.fi.Exists) {
				filesize = ci.fi.Length;
			}

            DateTime ci_created = new DateTime();
            DateTime ci_lastWritten = new DateTime();
            DateTime ci_lastAccessed = new DateTime();
            if ( ci.tsFi != null && ci.tsFi.Exists )
            {
                ci_created = ci.tsFi.CreationTime;
                ci_lastWritten = ci.tsFi.LastWriteTime;
                ci_lastAccessed = ci.tsFi.LastAccessTime;
            }

            DevCon.Log( "| {7} | {5,-30} | {6,10} | {0,-30} | {1:N0} | {2:G} | {3:G} | {4:G}", ci.fi.Name, filesize, ci_created, ci_lastWritten, ci_lastAccessed, ci.key, ci.etag, ci.refCount );
		}

        DevCon.Log( "CI: Usage {0}/{1} ({2}%)", storageOccupiedSize, cacheSize, storageOccupiedSize * 100 / cacheSize );
	}
}
