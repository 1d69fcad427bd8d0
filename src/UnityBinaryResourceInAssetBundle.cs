/*
 * Loads a TextAsset from the GameData bundle through ResourceHelper and returns its bytes as a
 * MemoryStream, or null when nothing loads. Unlike the Resources-based loader, this path keeps its
 * extension, and only backslashes are changed to slashes.
 */
using System;
using System.IO;
using UnityEngine;
using Core;

public class UnityBinaryResourceInAssetBundle : IResource
{
	private MemoryStream stream;


	public Stream Open(string path)
	{
		path = path.Replace("\\", "/");
		TextAsset tvar = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, path, typeof(TextAsset)) as TextAsset;
		if (tvar == null)
		{
			return null;
		}

		this.stream = new MemoryStream(tvar.bytes);
		return this.stream;
	}

	public string OpenText(string path)
	{
		return null;
	}

	public void Close()
	{
		if (this.stream != null)
		{
			this.stream = null;
		}
	}
}
