/*
 * Keeps one shared dialog store that loads XML text assets from the GameData bundle's Dialogs
 * folder and passes their text to the inherited LoadFromString. The instance is created lazily,
 * with a second null check inside the lock so that racing threads build only one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Talkative;
using QuavaRix.Blueprint;

public class DialogStorage : Talkative.DialogStorage
{
	DialogStorage ()
	{
	}

	public static DialogStorage Instance 
	{
		get 
		{
			if (instance == null) 
			{
				lock (syncRoot) 
				{
					if (instance == null) 
						instance = new DialogStorage();
				}
			}
			
			return instance;
		}
	}
	public bool IsLoaded()
	{
		return loaded;
	}
	public TimeSpan LoadAll()
	{
		// The flag is set before any loading, so IsLoaded reports true even when parsing an asset
		// throws.
		loaded = true;
		DateTime ts = DateTime.Now;
		List<UnityEngine.Object> dialogs = ResourceHelper.LoadAll(E_BUNDLE_TYPE.GameData, "Dialogs/", typeof(TextAsset));
		TimeSpan ret = (DateTime.Now - ts);

		try
		{
			foreach (var xmlObject in dialogs)
			{
				TextAsset xml = xmlObject as TextAsset;
				base.LoadFromString(xml.text, xml.name);
			}
		}
		catch (Exception e)
		{
			QCon.LogError(e.Message);
			
		}
		return (DateTime.Now - ts);
	}
	public DialogResource Load(string key)
	{
		TextAsset xml = ResourceHelper.Load(E_BUNDLE_TYPE.GameData, -1, "Dialogs/"+key+".xml", typeof(TextAsset)) as TextAsset;
		if(xml != null)
		{
			return base.LoadFromString(xml.text, key);
		}
		return null;
	}

	private static volatile DialogStorage instance;
	private static object syncRoot = new UnityEngine.Object();
	private bool loaded = false;
}
