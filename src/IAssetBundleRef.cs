/*
 * Handle to a Unity AssetBundle with its size and status; Load is an IEnumerator that reports
 * progress through a string and float callback.
 */
using System.Collections;
using UnityEngine;

public interface IAssetBundleRef
{
	AssetBundle AssetBundle { get; }
	long Size { get; }
	bool IsCaching { get; }
	bool IsDone { get; }
	SystemResult Result { get; }

	IEnumerator Load(Core.Action<string, float> progressHandler);
	void Unload(bool includeLoadedObjects);
}
