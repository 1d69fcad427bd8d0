/*
 * Loads text assets from Unity's Resources folders, either as a byte stream through Open or as a
 * string through OpenText, and both go through OpenTextAsset. A missing asset makes Open return
 * null but makes OpenText return an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using Core;

public class UnityTextResource : IResource
{
	private MemoryStream stream;


	/// <summary>
	/// Drops everything from the last dot and turns backslashes into slashes, so Text\intro.txt
	/// loads Text/intro.
	/// </summary>
	private TextAsset OpenTextAsset(string path)
	{
		int pos = path.LastIndexOf(".");
		if (pos != -1)
		{
			path = path.Remove(pos);
		}
		path = path.Replace("\\", "/");
		return Resources.Load(path) as TextAsset;
	}

	public Stream Open(string path)
	{
		TextAsset tvar = OpenTextAsset(path);
		if (tvar == null)
		{
			return null;
		}

		// The stream holds the asset's raw contents.
		this.stream = new MemoryStream(tvar.bytes);
		return this.stream;
	}

	public string OpenText(string path)
	{
		TextAsset tvar = OpenTextAsset(path);
		return tvar == null ? System.String.Empty : tvar.text;
	}

	/// <summary>
	/// Only clears the reference kept from the last Open call.
	/// </summary>
	public void Close()
	{
		if (this.stream != null)
		{
			this.stream = null;
		}
	}
}
