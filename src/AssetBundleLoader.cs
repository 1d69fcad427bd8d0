/*
 * Keeps a loader alive across scenes that reads a JSON meta file listing asset bundles, from
 * StreamingAssets, from a remote URL list, or both merged, and turns each recognised entry into a
 * bundle reference keyed by a combined type-and-number index. The meta step fills
 * MetaAssetBundleRefs; SwitchToDownloadMode moves those into AssetBundleRefs; DownloadAssetBundles
 * loads them one by one while reporting progress. The Load, LoadAsync, LoadAll and Contains calls
 * then read AssetBundleRefs, mapping a bundle type, number and short resource name to the asset
 * path stored inside the bundle. The state and result fields carry the progress and last error of
 * whichever step ran most recently, for callers that poll them.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using MiniJSON;

public class AssetBundleLoader : MonoBehaviour
{
	/// <summary>
	/// Progress through the two phases: meta loading ends in Meta_Ready or Meta_Failed, and bundle
	/// downloading ends in AssetBundle_Ready or AssetBundle_Failed.
	/// </summary>
	public enum LoaderStates
	{
		None,
		Meta_Loading,
		Meta_Failed,
		Meta_Ready,
		AssetBundle_Loading,
		AssetBundle_Failed,
		AssetBundle_Ready,
	}

	public const int InvalidBundleNumber = 9999; //return value arbitray 

	/// <summary>
	/// Snapshot passed to the progress handler of DownloadAssetBundles. bundleCount is the size of
	/// AssetBundleRefs, including bundles skipped as already done. size is the size of the bundle
	/// now loading. totalDownloadedSize is the summed size of the bundles this call finished before
	/// it.
	/// </summary>
	public struct AssetProgress
	{
		public int bundleCount;
		public float progress;
		public long size;
		public long totalDownloadedSize;
	}

	/// <summary>
	/// Sum of sizes over every entry accepted by the meta processing, whether cached or not;
	/// GetTotalDownloadableSize counts only the uncached ones.
	/// </summary>
	public long totalDownloadSize;
	/// <summary>
	/// Reset to zero when DownloadAssetBundles starts, and grown by a bundle's size only after that
	/// bundle loads successfully.
	/// </summary>
	public long curDownloadSize;

	private LoaderStates state = LoaderStates.None;
	private AssetBundleBuildType currentAssetBuildType;
	/// <summary>
	/// Cleared when a download starts and set only when every bundle in the pass succeeded, so it
	/// stays false after a failed pass.
	/// </summary>
	private bool bundleLoadingDone;

	/// <summary>
	/// Both maps are keyed by GetAssetBundleIndex. The meta map holds the latest parsed meta
	/// entries; the other map holds the bundles that downloads and asset loads actually use.
	/// </summary>
	private Dictionary<int, IAssetBundleRef> MetaAssetBundleRefs = new Dictionary<int, IAssetBundleRef>();
	private Dictionary<int, IAssetBundleRef> AssetBundleRefs = new Dictionary<int, IAssetBundleRef>();

	/// <summary>
	/// Remote base URLs; after each failed meta attempt SelectAlternativeUrl is called on it, so
	/// the next retry can go to another address.
	/// </summary>
	private AssetBundleUrl assetUrl = new AssetBundleUrl();
	/// <summary>
	/// The meta coroutines set this to null as a "no error yet" marker while reading from
	/// StreamingAssets, so a caller polling during that read can see null.
	/// </summary>
	private SystemResult result = SystemResult.Success;

	/// <summary>
	/// DontDestroyOnLoad keeps this object, and the bundles it holds, through scene changes. When
	/// asset bundles are disabled, nothing has to be downloaded, so the state starts as ready.
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(this.gameObject);

		if (GameConfig.Build.UseAssetBundle == false)
		{
			state = LoaderStates.AssetBundle_Ready;
		}
	}
	public void SetAssetBundleUrls(List<string> addrs)
	{
		assetUrl.SetAssetBundleUrls(addrs);
	}

	public LoaderStates GetState()
	{ 
		return state; 
	}
	public SystemResult GetResult()
	{
		return result;
	}
	public bool IsAssetBundleLoaded()
	{
		return bundleLoadingDone;
	}
	public bool IsBuiltInAssetsLoaded()
	{
		return IsAssetBundleLoaded();
	}
	/// <summary>
	/// With bundles disabled everything counts as loaded. Otherwise the last DownloadAssetBundles
	/// call must have used the Full build type and succeeded.
	/// </summary>
	public bool IsFullAssetsLoaded()
	{  
		if (GameConfig.Build.UseAssetBundle == false)
			return true;

		return currentAssetBuildType == AssetBundleBuildType.Full && IsAssetBundleLoaded();
	}
	/// <summary>
	/// Reads the meta map, so it must run before SwitchToDownloadMode empties that map. An empty
	/// meta map gives false.
	/// </summary>
	public bool HasToDownloadNewAssetBundle()
	{
		foreach (var iter in MetaAssetBundleRefs)
		{
			if (iter.Value.IsCaching == false)
				return true;
		}
		return false;
	}
	/// <summary>
	/// Unloads the bundles currently held, passing true as includeLoadedObjects, then replaces the
	/// working set with the meta entries. Add cannot hit a duplicate key here, because the target
	/// was just cleared and the source keys are already unique. Afterwards the meta map is empty,
	/// so HasToDownloadNewAssetBundle returns false and GetTotalDownloadableSize returns 0 until
	/// meta is loaded again.
	/// </summary>
	public void SwitchToDownloadMode()
	{
		UnloadAllAssetBundles();

		AssetBundleRefs.Clear();
		foreach (var iter in MetaAssetBundleRefs)
		{
			AssetBundleRefs.Add(iter.Key, iter.Value);
		}
		MetaAssetBundleRefs.Clear();
	}

	/// <summary>
	/// Example: three entries of sizes 100, 200 and 300 where only the 200 one is cached give 400.
	/// </summary>
	public long GetTotalDownloadableSize()
	{
		long size = 0;
		foreach (var iter in MetaAssetBundleRefs)
		{
			if (iter.Value.IsCaching == false)
				size += iter.Value.Size;
		}
		return size;
	}

	/// <summary>
	/// Reads the meta file bundled in StreamingAssets without any retry. Any read error sets
	/// Meta_Failed and ends the coroutine. Otherwise, non-empty text is parsed with the
	/// StreamingAssets flag and the caller's builtinMode.
	/// </summary>
	public IEnumerator LoadMetaFileFromStreammingAssets(string file, bool builtinMode)
	{
		LCon.Log("===== Download meta file from StreammingAssets =====");

		var url = new AssetBundleUrl();
		url.SetAssetBundleUrls(new List<string> { Application.streamingAssetsPath });
		var saMetaPath = url.GetUrl() + file;
		var saMetaText = string.Empty;

		result = null;

		if (saMetaPath.Contains("://"))
		{
			WWW www = new WWW(saMetaPath);
			yield return www;
			saMetaText = www.text;

			if (string.IsNullOrEmpty(www.error) == false)
			{
				LCon.LogWarning("{0}", www.error);
				result = new SystemResultWithMessage(SystemResultCode.Meta_Exception, www.error);
			}
		}
		else
		{
			try
			{
				saMetaText = File.ReadAllText(saMetaPath);
			}
			catch (Exception e)
			{
				LCon.LogWarning("{0}", e.Message);
				result = new SystemResultWithMessage(SystemResultCode.Meta_Exception, e.Message);
			}
		}
		if (result != null)
		{
			state = LoaderStates.Meta_Failed;
			yield break;
		}

		// Empty text skips processing, so MetaAssetBundleRefs and totalDownloadSize keep whatever
		// they held before.
		if (string.IsNullOrEmpty(saMetaText) == false)
		{
			ProcessMetaData(url, saMetaText, true, builtinMode);
		}

		state = LoaderStates.Meta_Loading;
		result = SystemResult.Success;
	}
	/// <summary>
	/// Makes at most three attempts against the remote URLs. A reply below 400 is parsed and ends
	/// the coroutine with Meta_Ready. A 404 stops at once. Any other failure switches to an
	/// alternative URL and waits one second before the next try. Example with three 500 replies:
	/// retryCount drops 3→2→1→0, three URL switches and three one-second waits happen, and the
	/// state ends as Meta_Failed with a Meta_HttpFailed result.
	/// </summary>
	public IEnumerator DownloadMetaFile(string file)
	{
		LCon.Log("===== Download meta file =====");

		state = LoaderStates.Meta_Loading;

		var retryCount = 3;
		do
		{
			// Each attempt starts from Success, so only the last attempt's error survives into
			// result.
			result = SystemResult.Success;

			var reqUrl = assetUrl.GetUrl() + file;
			UnityWebRequest www = UnityWebRequest.Get(reqUrl);
			yield return www.Send();
			if (www.isDone)
			{
				// Meta_Ready is set as soon as the request finishes, even on failure; the
				// Meta_Failed assignment after the loop overrides it if no attempt succeeds.
				state = LoaderStates.Meta_Ready;

				LCon.Log("Get {0}", reqUrl);

				if (!www.isError)
				{
					// Parsing waits, one frame at a time, until Unity's Caching system reports
					// ready.
					while (Caching.ready == false)
						yield return null;

					if (www.responseCode < 400)
					{
						ProcessMetaData(assetUrl, www.downloadHandler.text, false, false);
						yield break;
					}
					else if (www.responseCode == 404)
					{
						LCon.LogWarning("GET error {0} [{1}]", reqUrl, www.responseCode);
						result = new SystemResultWithMessage(SystemResultCode.Meta_FileNotFound,
							string.Format("{0} HttpError={1}", www.responseCode, www.responseCode));
						// A missing file is not retried: break skips the URL switch and the wait,
						// and the loop falls through to Meta_Failed with a Meta_FileNotFound
						// result.
						break;
					}
					else
					{
						LCon.LogWarning("GET error {0} [{1}]", reqUrl, www.responseCode);
						result = new SystemResultWithMessage(SystemResultCode.Meta_HttpFailed,
							string.Format("{0} HttpError={1}", www.responseCode, www.responseCode));
					}
				}
				else
				{
					LCon.LogWarning("GET error {0} [{1}]", reqUrl, www.error);
					result = new SystemResultWithMessage(SystemResultCode.Meta_HttpFailed,
						string.Format("{0} {1}", www.responseCode, www.error));
				}
			}
			// Reached after an HTTP error of 400 or above other than 404, after a transport error,
			// or when the request did not finish.
			assetUrl.SelectAlternativeUrl();

			retryCount--;
			yield return new WaitForSeconds(1.0f);
		}
		while (retryCount > 0);

		state = LoaderStates.Meta_Failed;
	}

	/// <summary>
	/// Loads the built-in meta from StreamingAssets first, failing immediately with Meta_Failed as
	/// LoadMetaFileFromStreammingAssets does. It then fetches the remote meta with the same
	/// three-attempt retry loop as DownloadMetaFile. Both texts are handed to the mixed-mode
	/// processing only when the remote fetch succeeds.
	/// </summary>
	public IEnumerator DownloadMetaFileForMixedOtaMode(string file)
	{
		LCon.Log("===== Download meta file from StreammingAssets =====");

		state = LoaderStates.Meta_Loading;

		var builtInUrl = new AssetBundleUrl();
		builtInUrl.SetAssetBundleUrls(new List<string> { Application.streamingAssetsPath });
		var builinMetaPath = builtInUrl.GetUrl() + file;
		var builInMetaText = string.Empty;

		result = null;

		// load builtin meta file from streammingAssets.
		if (builinMetaPath.Contains("://"))
		{
			WWW www = new WWW(builinMetaPath);
			yield return www;
			builInMetaText = www.text;

			if (string.IsNullOrEmpty(www.error) == false)
			{
				LCon.LogWarning("{0}", www.error);
				result = new SystemResultWithMessage(SystemResultCode.Meta_Exception, www.error);
			}
		}
		else
		{
			try
			{
				builInMetaText = System.IO.File.ReadAllText(builinMetaPath);
			}
			catch (Exception e)
			{
				LCon.LogWarning("{0}", e.Message);
				result = new SystemResultWithMessage(SystemResultCode.Meta_Exception, e.Message);
			}
		}
		if (result != null)
		{
			state = LoaderStates.Meta_Failed;
			yield break;
		}
		//~

		LCon.Log("===== Download meta file =====");

		var retryCount = 3;
		do
		{
			result = SystemResult.Success;

			var url = assetUrl.GetUrl() + file;
			UnityWebRequest www = UnityWebRequest.Get(url);
			yield return www.Send();
			if (www.isDone)
			{
				state = LoaderStates.Meta_Ready;

				LCon.Log("Get {0}", url);

				if (!www.isError)
				{
					while (Caching.ready == false)
						yield return null;

					if (www.responseCode < 400)
					{
						ProcessMetaDataForMixedOtaMode(builtInUrl, builInMetaText, assetUrl, www.downloadHandler.text);
						yield break;
					}
					else if (www.responseCode == 404)
					{
						LCon.LogWarning("GET error {0} [{1}]", url, www.responseCode);
						result = new SystemResultWithMessage(SystemResultCode.Meta_FileNotFound,
							string.Format("{0} HttpError={1}", www.responseCode, www.responseCode));
						break;
					}
					else
					{
						LCon.LogWarning("GET error {0} [{1}]", url, www.responseCode);
						result = new SystemResultWithMessage(SystemResultCode.Meta_HttpFailed,
							string.Format("{0} HttpError={1}", www.responseCode, www.responseCode));
					}
				}
				else
				{
					LCon.LogWarning("GET error {0} [{1}]", url, www.error);
					result = new SystemResultWithMessage(SystemResultCode.Meta_HttpFailed,
						string.Format("{0} {1}", www.responseCode, www.error));
				}
			}
			assetUrl.SelectAlternativeUrl();

			retryCount--;
			yield return new WaitForSeconds(1.0f);
		}
		while (retryCount > 0);

		state = LoaderStates.Meta_Failed;
	}

	/// <summary>
	/// Packs a type and number into one dictionary key. Example: type value 2 with number 5 gives
	/// 2006, and the unnumbered bundle, -1, gives 2000. Keys of different types stay apart only
	/// while numbers lie between -1 and 998; type 2 number 999 would give 3000, the same key as
	/// type 3 number -1.
	/// </summary>
	private int GetAssetBundleIndex(E_BUNDLE_TYPE bundleType, int bundleNumber)
	{
		return ((int)bundleType * 1000 + bundleNumber + 1);
	}

	/// <summary>
	/// Matches a lowercase bundle file name against each enum name in lowercase, trying the enum
	/// values in order. Only the length of the ".ttrs" suffix is used, not its text. A match fails
	/// when the prefix is followed by neither the suffix nor "_" plus digits, and the search then
	/// moves to later types. Example: "guitexitem_001.ttrs" starts with "guitex", but character 6
	/// is 'i', so GUITex is rejected and GUITexItem then matches with number 1.
	/// </summary>
	private bool RecognizeAssetBundleTypeAndNumber(string assetBundleName, out E_BUNDLE_TYPE bundleType, out int bundleNumber)
	{
		foreach (E_BUNDLE_TYPE bt in Enum.GetValues(typeof(E_BUNDLE_TYPE)))
		{
			var lbt = StringUtil.GetLowerCaseString(bt.ToString());

			if(assetBundleName.StartsWith(lbt))
			{
				// An exact "type.ttrs" name is the unnumbered bundle of that type. Example:
				// "gamedata.ttrs" has length 13, and 13 − 5 = 8 equals the prefix length, so the
				// number is -1.
				if (lbt.Length == (assetBundleName.Length - ".ttrs".Length))
				{
					bundleType = bt;
					bundleNumber = -1;
					return true;
				}
				else if (assetBundleName[lbt.Length] == '_')
				{
					// "GameData_26.ttrs" : lbt.Length == 8
					//"_26" == assetBundleName.Substring(lbt.Length, assetBundleName.Length - ".ttrs".Length - lbt.Length)

					var substrNumber = assetBundleName.Substring(lbt.Length + 1, assetBundleName.Length - ".ttrs".Length - lbt.Length - 1);
					// Example: for "gamedata_26.ttrs" (length 16), the substring starts at 9 with
					// length 16 − 5 − 8 − 1 = 2, giving "26". A non-numeric remainder fails
					// TryParse, and the search moves on.
					if(int.TryParse(substrNumber, out bundleNumber))
					{
						bundleType = bt;
						return true;
					}
				}
			}
		}

		bundleType = E_BUNDLE_TYPE.Max;
		bundleNumber = -1;
		return false;
	}

	/// <summary>
	/// Expects a JSON object with a "Path" string and an "AssetBundles" object of records. It
	/// replaces the meta map and resets totalDownloadSize. Unrecognised names are skipped. A later
	/// entry with the same index overwrites an earlier one through the indexer, but its size is
	/// still added to the total again.
	/// </summary>
	private void ProcessMetaData(AssetBundleUrl url, string text, bool streammingAssets, bool builtinMode)
	{
		var parsedJson = Json.Deserialize(text) as Dictionary<string, object>;

		var streammingAssetsPath = parsedJson["Path"] as string;

		var records = parsedJson["AssetBundles"] as Dictionary<string, object>;

		var results = new List<AssetBundleInfo>();
		MetaRecordsToResult(records, ref results);
		
		MetaAssetBundleRefs.Clear();
		totalDownloadSize = 0;

		foreach (var iter in results)
		{
			E_BUNDLE_TYPE bundleType = E_BUNDLE_TYPE.Max;
			int bundleNumber = 0;

			if (RecognizeAssetBundleTypeAndNumber(iter.assetBundleName, out bundleType, out bundleNumber) == false)
				continue;

			// Only unnumbered bundles survive here when the build takes bundles from a
			// built-in-only source, or when builtinMode is set; numbered ones are left out of the
			// meta map.
			if (bundleNumber >= 0)
			{
				switch (GameConfig.Build.AssetBundleSrc)
				{
					case GameConfig.Build.AssetBundleSource.StreamingAssets_For_BuiltInAssets:
					case GameConfig.Build.AssetBundleSource.WWW_For_BuiltInAssets:
						continue;
				}
				if (builtinMode)
					continue;
			}

			// Entries read from StreamingAssets use the StreamingAssets reference type when
			// built-in bundles are LZ4-compressed; every other entry uses the ordinary reference.
			if (streammingAssets && GameConfig.AssetBundle.BuiltInAssetCompressedAsLZ4)
			{
				MetaAssetBundleRefs[GetAssetBundleIndex(bundleType, bundleNumber)]
					= new AssetBundleRefSA(url, streammingAssetsPath, Path.GetFileNameWithoutExtension(iter.assetBundleName), Hash128.Parse(iter.hash), iter.crc, iter.size);
			}
			else
			{
				MetaAssetBundleRefs[GetAssetBundleIndex(bundleType, bundleNumber)]
					= new AssetBundleRef(url, streammingAssetsPath, Path.GetFileNameWithoutExtension(iter.assetBundleName), Hash128.Parse(iter.hash), iter.crc, iter.size);
			}

			totalDownloadSize += iter.size;
		}
	}

	/// <summary>
	/// Builds the meta map from the remote list only; the built-in list is consulted only to find a
	/// record with exactly the same bundle name. Such a record is reused from StreamingAssets when
	/// built-ins are LZ4-compressed and its ota_hash and ota_crc equal the remote hash and crc. A
	/// reused entry carries the built-in hash, crc and size. Built-in records without ota fields
	/// have an empty otaHash and otaCrc 0, so they match only a remote record with those same
	/// values. Unlike ProcessMetaData, this path has no builtinMode filter.
	/// </summary>
	private void ProcessMetaDataForMixedOtaMode(AssetBundleUrl builtInUrl, string buildInMeta, AssetBundleUrl otaUrl, string otaMeta)
	{
		//Load iBuildIn Meta data
		var builtInParsedJson = Json.Deserialize(buildInMeta) as Dictionary<string, object>;

		var builtInStreammingAssetsPath = builtInParsedJson["Path"] as string;

		var builtInRecords = builtInParsedJson["AssetBundles"] as Dictionary<string, object>;

		var builtInResults = new List<AssetBundleInfo>();
		MetaRecordsToResult(builtInRecords, ref builtInResults);
		//~

		//Load iOTA Meta data
		var otaParsedJson = Json.Deserialize(otaMeta) as Dictionary<string, object>;

		var otaIdtreammingAssetsPath = otaParsedJson["Path"] as string;

		var otaRecords = otaParsedJson["AssetBundles"] as Dictionary<string, object>;

		var otaResults = new List<AssetBundleInfo>();
		MetaRecordsToResult(otaRecords, ref otaResults);
		//~

		MetaAssetBundleRefs.Clear();
		totalDownloadSize = 0;
		foreach (var iter in otaResults)
		{
			E_BUNDLE_TYPE bundleType = E_BUNDLE_TYPE.Max;
			int bundleNumber = 0;

			if (RecognizeAssetBundleTypeAndNumber(iter.assetBundleName, out bundleType, out bundleNumber) == false)
				continue;

			if (bundleNumber >= 0)
			{
				switch (GameConfig.Build.AssetBundleSrc)
				{
					case GameConfig.Build.AssetBundleSource.StreamingAssets_For_BuiltInAssets:
					case GameConfig.Build.AssetBundleSource.WWW_For_BuiltInAssets:
						continue;
				}
			}
			bool UsageBuildIn = false;
			string hash = iter.hash;
			uint crc = iter.crc;
			long size = iter.size;
			int otherIndex = builtInResults.FindIndex((AssetBundleInfo abInfo) => { return abInfo.assetBundleName == iter.assetBundleName; });
			if (otherIndex >= 0)
			{
				AssetBundleInfo otherAbInfo = builtInResults[otherIndex];
				// AssetBundleInfo.otaHash가 있으면 용량 줄이기를 위해 내장 파일을 사용한다.
				UsageBuildIn = (GameConfig.AssetBundle.BuiltInAssetCompressedAsLZ4 && otherAbInfo.otaHash == iter.hash && otherAbInfo.otaCrc == iter.crc);
				if (UsageBuildIn)
				{
					hash = otherAbInfo.hash;
					crc = otherAbInfo.crc;
					size = otherAbInfo.size;
				}
			}
			// Reused entries add the built-in size, not the remote size, to the total.
			totalDownloadSize += size;

			if (UsageBuildIn)
			{
				MetaAssetBundleRefs[GetAssetBundleIndex(bundleType, bundleNumber)]
					= new AssetBundleRefSA(builtInUrl, builtInStreammingAssetsPath, Path.GetFileNameWithoutExtension(iter.assetBundleName), Hash128.Parse(hash), crc, size);
			}
			else
			{
				MetaAssetBundleRefs[GetAssetBundleIndex(bundleType, bundleNumber)]
					= new AssetBundleRef(otaUrl, otaIdtreammingAssetsPath, Path.GetFileNameWithoutExtension(iter.assetBundleName), Hash128.Parse(hash), crc, size);
			}
		}
	}

	/// <summary>
	/// Converts meta records into AssetBundleInfo items, clearing the passed list first. Each
	/// record needs "hash", "crc" and "size"; a missing key throws KeyNotFoundException, and a
	/// non-numeric value throws FormatException from Parse. "deps" and the ota_* fields are
	/// optional and default to 0, an empty hash, 0 and 0.
	/// </summary>
	private void MetaRecordsToResult(Dictionary<string, object> records, ref List<AssetBundleInfo> results)
	{
		results.Clear();
		foreach (var iter in records)
		{
			var record = iter.Value as Dictionary<string, object>;

			int dependencyCount = 0;
			object dependecyCountObj;
			if (record.TryGetValue("deps", out dependecyCountObj))
			{
				dependencyCount = int.Parse(dependecyCountObj.ToString());
			}

			var otaHash = string.Empty;
			var otaCrc = "0";
			var otaSize = "0";

			//Mixed OTA HashCode
			if(record.ContainsKey("ota_hash"))
			{ 
				otaHash = record["ota_hash"].ToString();
			}

			if (record.ContainsKey("ota_crc"))
			{ 
				otaCrc = record["ota_crc"].ToString();
			}
			if (record.ContainsKey("ota_size"))
			{ 
				otaSize = record["ota_size"].ToString();
			}
			//~

			results.Add(new AssetBundleInfo
			{
				assetBundleName = iter.Key,
				hash = record["hash"].ToString(),
				crc = uint.Parse(record["crc"].ToString()),
				size = long.Parse(record["size"].ToString()),
				dependencyCount = dependencyCount,
				otaHash = otaHash,
				otaCrc = uint.Parse(otaCrc),
				otaSize = long.Parse(otaSize),
			});
		}
	}

	/// <summary>
	/// Loads the working set in dictionary order, skipping references already done. It waits for
	/// each Load coroutine and stops at the first failure, copying that bundle's result. Example
	/// with two bundles of 100 and 200: during the second load, the handler gets size 200 and
	/// totalDownloadedSize 100, and curDownloadSize ends at 300.
	/// </summary>
	public IEnumerator DownloadAssetBundles(AssetBundleBuildType assetBuildType, Core.Action<string, AssetProgress> progressHandler)
	{
		currentAssetBuildType = assetBuildType;

		state = LoaderStates.AssetBundle_Loading;

		result = SystemResult.Success;
		bundleLoadingDone = false;

		LCon.Log("===== Download asset bundles =====");


		float startTime = Time.realtimeSinceStartup;
		curDownloadSize = 0;
		foreach (var pair in AssetBundleRefs)
		{
			if (pair.Value.IsDone)
				continue;

			// Copies the running total before this load so the callback reports the amount
			// finished before this bundle. Each iteration's closure captures its own copy.
			long downloadedSize = curDownloadSize;
			yield return StartCoroutine(pair.Value.Load(
						(string bundleName, float progress) =>
						{
							progressHandler(
								bundleName,
								new AssetProgress
								{
									bundleCount = AssetBundleRefs.Count,
									progress = progress,
									size = pair.Value.Size,
									totalDownloadedSize = downloadedSize
								});
						}
			));
			
			if(pair.Value.Result.resultCode != SystemResultCode.Success)
			{
				result = pair.Value.Result;
				break;
			}
			// Bundles skipped as done add nothing, so curDownloadSize counts only bundles loaded
			// in this pass.
			curDownloadSize += pair.Value.Size;
		}
		// Logs the elapsed wall-clock seconds of the whole pass.
		Debug.Log(Time.realtimeSinceStartup - startTime);

		if (result.resultCode == SystemResultCode.Success)
		{
			LCon.Log("====== All asset bundles are ready ======");

			state = LoaderStates.AssetBundle_Ready;
			bundleLoadingDone = true;
		}
		else
		{
			LCon.LogWarning("====== Loading asset bundle failed ======");

			state = LoaderStates.AssetBundle_Failed;
		}
		// Caching.expirationDelay is measured in seconds, and this assignment runs after both
		// success and failure.
		Caching.expirationDelay = 2073600; // 2,073,600 == 24일 X 60분 X 60초
	}


	/// <summary>
	/// Probes numbers -1, 0, 1 and upward while a bundle exists at each key, and returns the first
	/// number whose bundle contains resourceName exactly as given, with no path mapping. The probe
	/// stops at the first missing number. Example: with bundles -1, 0 and 1 but not 2, bundle 3 is
	/// never checked. With bundles disabled, or with no match, it returns InvalidBundleNumber.
	/// </summary>
	public int GetBundleNumber(E_BUNDLE_TYPE bundleType, string resourceName)
	{
		if (GameConfig.Build.UseAssetBundle)
		{
			IAssetBundleRef assetBundle = null;
			for(int n = -1; AssetBundleRefs.TryGetValue(GetAssetBundleIndex(bundleType, n), out assetBundle); n++)
			{
				if (assetBundle != null && assetBundle.AssetBundle.Contains(resourceName))
					return n;
			}
		}
		else
		{

		}
		return InvalidBundleNumber;
	}
	/// <summary>
	/// Returns false when no bundle exists at that index, and whenever bundles are disabled. Like
	/// GetBundleNumber, it passes the name through unmapped.
	/// </summary>
	public bool Contains(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName)
	{
		if (GameConfig.Build.UseAssetBundle)
		{
			IAssetBundleRef assetBundle = null;
			if (AssetBundleRefs.TryGetValue(GetAssetBundleIndex(bundleType, bundleNumber), out assetBundle))
			{
				return assetBundle.AssetBundle.Contains(resourceName);
			}
		}
		else
		{

		}
		return false;
	}
	/// <summary>
	/// With bundles disabled, LoadAsset returns null, so this logs the warning and returns null.
	/// </summary>
	public UnityEngine.Object Load(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, System.Type assetType)
	{
		UnityEngine.Object go = null;
		go = LoadAsset(bundleType, bundleNumber, resourceName, assetType);
		if (go == null)
		{
			DCon.LogWarning("couldn't find asset : " + resourceName + " bundle#=" + bundleNumber);
			return null;
		}
		return go;
	}
	/// <summary>
	/// With bundles disabled, the underlying call goes to Resources.LoadAsync instead of a bundle.
	/// </summary>
	public AsyncOperation LoadAsync(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, System.Type assetType)
	{
		var asyncOperation = LoadAssetAsync(bundleType, bundleNumber, resourceName, assetType);
		if (asyncOperation == null)
		{
			DCon.LogWarning("couldn't find asset : " + resourceName + " bundle#=" + bundleNumber);
			return null;
		}
		return asyncOperation;
	}
	/// <summary>
	/// An empty result is reported as an error and turned into null, so callers cannot tell
	/// "nothing found" from "nothing loaded".
	/// </summary>
	public List<UnityEngine.Object> LoadAll(E_BUNDLE_TYPE bundleType, string resourcePath, System.Type assetType)
	{
		var assets = LoadAllAssets(bundleType, resourcePath, assetType);
		if (assets == null || assets.Count == 0)
		{
			DCon.LogError("couldn't find asset : " + resourcePath);
			return null;
		}
		return assets;
	}
	/// <summary>
	/// The indexer throws KeyNotFoundException when no bundle exists at that index.
	/// </summary>
	public void UnloadAll(E_BUNDLE_TYPE bundleType, int bundleNumber, bool includeLoadedObjects)
	{
		if (GameConfig.Build.UseAssetBundle)
		{
			AssetBundleRefs[GetAssetBundleIndex(bundleType, bundleNumber)].Unload(includeLoadedObjects);
		}
		else
		{
		}
	}
	public void UnloadAllAssetBundles()
	{
		if (GameConfig.Build.UseAssetBundle)
		{
			foreach (var iter in AssetBundleRefs)
			{
				if (iter.Value != null)
					iter.Value.Unload(true);
			}
		}
	}
	/// <summary>
	/// Builds the path of an asset inside a bundle as "Assets/Abs/" plus the type name, with "_"
	/// and the number padded to three digits for numbered bundles, and an extension chosen by type
	/// and asset kind. Example: GUITex, 7, "icon" gives "Assets/Abs/GUITex_007/icon.png". Types not
	/// listed return the name unchanged. So do the listed character and object types when the asset
	/// is neither a texture nor under "Animations/".
	/// </summary>
	private string GetAssetBundleResourceName(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, System.Type assetType)
	{
		switch (bundleType)
		{
			case E_BUNDLE_TYPE.GameData:
				if (bundleNumber < 0)
				{
					resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName;
				}
				else
				{
					resourceName = "Assets/Abs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName;
				}
				break;
			case E_BUNDLE_TYPE.GUITex:
				if (bundleNumber < 0)
				{
					resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName + ".png";
				}
				else
				{
					resourceName = "Assets/Abs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".png";
				}
				break;
			// Fullscreen textures and fonts ignore the bundle number and always use the unnumbered
			// folder.
			case E_BUNDLE_TYPE.GUITexFullscreen:
				if (assetType == typeof(TextAsset))//Font
				{
					resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName;
				}
				else
				{
					resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName + ".png";
				}
				break;
			case E_BUNDLE_TYPE.CharacterFaceParts:
			case E_BUNDLE_TYPE.CharacterEquipment:
			case E_BUNDLE_TYPE.CharacterHairParts:
			case E_BUNDLE_TYPE.BuildingExterior:
			case E_BUNDLE_TYPE.Interior:
			case E_BUNDLE_TYPE.Factory:
			case E_BUNDLE_TYPE.Furniture:
			case E_BUNDLE_TYPE.Prop:
				{
					if (assetType == typeof(Texture) || assetType.IsSubclassOf(typeof(Texture)))
					{
						if (bundleNumber < 0)
						{
							if (resourceName.StartsWith("FacialExprs/"))
							{
								resourceName = "Assets/ABs/" + bundleType.ToString() + "/" + resourceName + ".tga";
							}
							else
							{
								resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName + ".png";
							}
						}
						else
						{
							if (resourceName.StartsWith("FacialExprs/"))
							{
								resourceName = "Assets/Abs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".tga";
							}
							else
							{
								resourceName = "Assets/Abs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".png";
							}
						}
					}
					else if (resourceName.StartsWith("Animations/"))
					{
						if (bundleNumber < 0)
						{
							resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName + ".prefab";
						}
						else
						{
							resourceName = "Assets/Abs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".prefab";
						}
					}
				}
				break;
			case E_BUNDLE_TYPE.FieldDeco:
			case E_BUNDLE_TYPE.Animal:
				{
					if (assetType == typeof(Texture) || assetType.IsSubclassOf(typeof(Texture)))
					{
						if (bundleNumber < 0)
						{
							resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName + ".png";
						}
						else
						{
							resourceName = "Assets/Abs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".png";
						}
					}
					else
					{
						if (resourceName.StartsWith("Animations/"))
						{
							if (bundleNumber < 0)
							{
								resourceName = "Assets/Abs/" + bundleType.ToString() + "/" + resourceName + ".prefab";
							}
							else
							{
								resourceName = "Assets/Abs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".prefab";
							}
						}

					}
				}
				break;
		}
		return resourceName;
	}

	/// <summary>
	/// Used only by LoadAssetAsync when bundles are disabled. The caller removes "Assets/" to get a
	/// Resources path. Example: a GameObject "tree" of type Prop with number -1 becomes
	/// "Assets/ABs/Prop/tree.prefab", and then "ABs/Prop/tree.prefab". In the first group, asset
	/// types other than GameObject, Material and Texture keep the name unchanged.
	/// </summary>
	private string GetNonAssetBundleResourceName(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, System.Type assetType)
	{
		switch (bundleType)
		{
			case E_BUNDLE_TYPE.CharacterAnimation:
			case E_BUNDLE_TYPE.CharacterFaceParts:
			case E_BUNDLE_TYPE.CharacterEquipment:
			case E_BUNDLE_TYPE.CharacterHairParts:
			case E_BUNDLE_TYPE.Scaffolding:
			case E_BUNDLE_TYPE.BuildingExterior:
			case E_BUNDLE_TYPE.Interior:
			case E_BUNDLE_TYPE.Factory:
			case E_BUNDLE_TYPE.FieldDeco:
			case E_BUNDLE_TYPE.Furniture:
			case E_BUNDLE_TYPE.World:
			case E_BUNDLE_TYPE.Prop:
			case E_BUNDLE_TYPE.FX:
			case E_BUNDLE_TYPE.UtilityObject:
			case E_BUNDLE_TYPE.Animal:
				if (bundleNumber < 0)
				{
					if (assetType == typeof(GameObject))
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "/" + resourceName + ".prefab";
					}
					else if (assetType == typeof(Material))
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "/" + resourceName + ".mat";
					}
					else if (assetType == typeof(Texture) || assetType.IsSubclassOf(typeof(Texture)))
					{
						if (resourceName.StartsWith("FacialExprs/"))
						{
							resourceName = "Assets/ABs/" + bundleType.ToString() +  "/" + resourceName + ".tga";
						}
						else
						{
							resourceName = "Assets/ABs/" + bundleType.ToString() +  "/" + resourceName + ".png";
						}
					}
				}
				else
				{
					if (assetType == typeof(GameObject))
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".prefab";
					}
					else if (assetType == typeof(Material))
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".mat";
					}
					else if (assetType == typeof(Texture) || assetType.IsSubclassOf(typeof(Texture)))
					{
						if (resourceName.StartsWith("FacialExprs/"))
						{
							resourceName = "Assets/ABs/" + bundleType.ToString() + "_" +bundleNumber.ToString("D3") + "/" + resourceName + ".tga";
						}
						else
						{
							resourceName = "Assets/ABs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".png";
						}
					}
				}
				break;
			case E_BUNDLE_TYPE.SoundMusic:
			case E_BUNDLE_TYPE.GameData:
				if (bundleNumber < 0)
				{
					resourceName = "Assets/ABs/" + bundleType.ToString() + "/" + resourceName;
				}
				else
				{
					resourceName = "Assets/ABs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName;
				}
				break;
			case E_BUNDLE_TYPE.GUITex:
			case E_BUNDLE_TYPE.GUITexItem:
				if (bundleNumber < 0)
				{
					resourceName = "Assets/ABs/" + bundleType.ToString() + "/" + resourceName + ".png";
				}
				else
				{
					resourceName = "Assets/ABs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".png";
				}
				break;
			case E_BUNDLE_TYPE.GUITexFullscreen:
				if (assetType == typeof(TextAsset))//Font
				{
					if (bundleNumber < 0)
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "/" + resourceName;
					}
					else
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName;
					}
				}
				else
				{
					if (bundleNumber < 0)
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "/" + resourceName + ".png";
					}
					else
					{
						resourceName = "Assets/ABs/" + bundleType.ToString() + "_" + bundleNumber.ToString("D3") + "/" + resourceName + ".png";
					}
				}
				break;
		}
		return resourceName;
	}
	/// <summary>
	/// Logs an error and returns null when no bundle exists at the index. It also returns null when
	/// bundles are disabled, because that branch does nothing.
	/// </summary>
	private UnityEngine.Object LoadAsset(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, System.Type assetType)
	{
		UnityEngine.Object obj = null;

		if (GameConfig.Build.UseAssetBundle)
		{
			var id = GetAssetBundleIndex(bundleType, bundleNumber);

			IAssetBundleRef assetBundle;

			if (AssetBundleRefs.TryGetValue(id, out assetBundle))
			{
				obj = assetBundle.AssetBundle.LoadAsset(GetAssetBundleResourceName(bundleType, bundleNumber, resourceName, assetType), assetType);
			}
			else
			{
				DCon.LogError("No AssetBundle, BundleType:" + bundleType + " BundleNo:" + bundleNumber + " Name:" + resourceName);
			}
		}
		else
		{
		}

		return obj;
	}
	private AsyncOperation LoadAssetAsync(E_BUNDLE_TYPE bundleType, int bundleNumber, string resourceName, System.Type assetType)
	{
		if (GameConfig.Build.UseAssetBundle)
		{
			var id = GetAssetBundleIndex(bundleType, bundleNumber);

			IAssetBundleRef assetBundle = null;
			if (AssetBundleRefs.TryGetValue(id, out assetBundle))
			{
				return assetBundle.AssetBundle.LoadAssetAsync(GetAssetBundleResourceName(bundleType, bundleNumber, resourceName, assetType), assetType);
			}
			else
			{
				DCon.LogError("No AssetBundle, BundleType:" + bundleType + " BundleNo:" + bundleNumber + " Name:" + resourceName);
			}
		}
		else
		{
			// Replace removes every "Assets/" occurrence in the built path, turning it into one
			// under "ABs/".
			return Resources.LoadAsync(GetNonAssetBundleResourceName(bundleType, bundleNumber, resourceName, assetType)
				.Replace("Assets/", string.Empty), assetType);
		}

		return null;
	}
	/// <summary>
	/// Always reads bundle number 0 of the type and collects every asset whose name starts with the
	/// folder. Unity reports bundle asset names in lowercase, so the path is lowercased and given a
	/// trailing "/". Example: GUITex with "Icons" matches names beginning
	/// "assets/abs/guitex/icons/", including those in subfolders. The indexer throws when bundle 0
	/// is absent. With bundles disabled, the result is an empty list.
	/// </summary>
	private List<UnityEngine.Object> LoadAllAssets(E_BUNDLE_TYPE bundleType, string resourcePath, System.Type assetType)
	{
		var assetPath = "Assets/Abs/" + bundleType.ToString() + "/" + resourcePath;
		var assets = new List<UnityEngine.Object>();
		if (GameConfig.Build.UseAssetBundle)
		{
			var id = GetAssetBundleIndex(bundleType, 0);
			if (AssetBundleRefs[id].AssetBundle != null)
			{
				assetPath = assetPath.ToLower() + "/";

				var bundle = AssetBundleRefs[id].AssetBundle;
				var assetNames = bundle.GetAllAssetNames();
				foreach (var assetName in assetNames)
				{
					if (assetName.StartsWith(assetPath))
					{
						var asset = bundle.LoadAsset(assetName, assetType);
						if (asset != null)
						{
							assets.Add(asset);
						}
					}
				}
			}
		}
		else
		{

		}
		return assets;
	}
}
