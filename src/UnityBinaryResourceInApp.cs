/*
 * Loads a binary TextAsset from Unity's Resources folders and returns its bytes as a MemoryStream,
 * or null when nothing loads. OpenText always returns null, and Close only clears the stored
 * reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Core;

public class UnityBinaryResourceInApp : IResource
{
	private MemoryStream stream;


	public Stream Open(string path)
	{
		// Resources.Load takes paths without an extension, so everything from the last dot is
		// dropped: Data\item.bytes becomes Data/item.
		int pos = path.LastIndexOf(".");
		if (pos != -1)
		{
			path = path.Remove(pos);
		}
		path = path.Replace("\\", "/");
		TextAsset tvar = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (tvar == null)
		{
			return null;
		}

		// Each call replaces the stored stream, so Close clears only the latest one.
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
