/*
 * Scene component for one shellfish. It stores the model's bundle and name and loads the model,
 * asynchronously when the config allows. It fades the model in once loaded and out on pickup,
 * through a coroutine queue. In the player's own town, it shows a lock icon above itself while the
 * avatar's level is below a reward's level limit. Start pauses the queue, and SetupModelObject
 * resumes it. OnFreeResource releases the model, any pending async load and the lock icon.
 */
using System.Collections;
using UnityEngine;



[RequireComponent(typeof(TraitTimeTrigger))]
[RequireComponent(typeof(TraitDelayLoading))]
[RequireComponent(typeof(TraitTouchable))]
[RequireComponent(typeof(TraitCoroutineQ))]
public class ShellfishObject : FieldObject
{
	private int			bundleNumber;
	private string		modelName;
	private GameObject	modelObject;
	/// <summary>
	/// Handle of the async model load. OnFreeResource cancels it when it is nonzero.
	/// </summary>
	private long		asyncOpID;
	private GameObject	levLock;

	private void Start()
	{
		// Paused so that routines queued before the model exists, such as the pickup fade, wait
		// until SetupModelObject resumes the queue.
		GetComponent<TraitCoroutineQ>().Pause();

		// The second argument is true only when a model is already attached.
		GetComponent<TraitDelayLoading>().Begin(transform.Find("default"), modelObject != null);

	}

	public void OnFreeResource()
	{
		if (modelObject != null)
		{
			GOHelper.DisableAlpha(modelObject);
			ResourceHelper.DestroyWildObject(modelName, modelObject);
		}

		if (asyncOpID != 0)
			ManagerBase<ResourceManager>.Instance.CancelAsyncOperation(ref asyncOpID);

		DestroyLevelLock();
	}
	
	void OnDestroy()
	{
		
	}

	private void OnLoadResource()
	{
		LoadModelObject(bundleNumber, modelName);
	}

	public void SetResourceInfo(int bundleNumber, string resName)
	{
		this.bundleNumber = bundleNumber;
		this.modelName = resName;
	}

	private void LoadModelObject(int bundleNumber, string resName)
	{
		if (GameConfig.IsSupportedAsyncLoading())
		{
			asyncOpID = ResourceHelper.CreateWildObjectAsync(	bundleNumber,
													resName,
													transform,
													GOAction<GameObject>.New(gameObject).OnLive((GameObject go) => SetupModelObject(go)) );
		}
		else
		{
			GameObject go = ResourceHelper.CreateWildObject(bundleNumber, resName, transform);
			SetupModelObject(go);
		}
	}

	private void SetupModelObject(GameObject go)
	{
		modelObject = go;
		UpdateLevelLock();

		TraitCoroutineQ traitQ = GetComponent<TraitCoroutineQ>();
		// The fade-in is queued only when the queue is empty. If a pickup fade is already waiting,
		// the model goes straight to fading out.
		if (!traitQ.HasRoutines())
			traitQ.Enqueue( ChangeView(true) );
		traitQ.Resume();
	}

	private void OnEnable()
	{
		// The lock icon is spawned under FXGroup, not under this object, so its visibility has to
		// follow this object's enable state by hand.
		if (levLock != null)
			levLock.gameObject.SetActive(true);
	}

	private void OnDisable()
	{
		if (levLock != null)
			levLock.gameObject.SetActive(false);
	}

	public void OnLevelUp()
	{
		UpdateLevelLock();
	}

	public void OnPickUpBeach()
    {
		GetComponent<TraitCoroutineQ>().Enqueue( ChangeView(false) );
	}

	private IEnumerator ChangeView(bool active)
	{
		if (modelObject == null)
			yield break;

		// The model starts fully transparent before either fade.
		GOHelper.EnableAlpha(modelObject, 0);
		
		float alphaTime = 0;
		// At speed 1.0, each fade takes about one second of frame time.
		float speed = 1.0f;

		if (active)
		{
			do
			{
				alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
				// With the curve running from 1 to 0, alpha = 1 minus curve climbs from 0 to 1.
				// Alpha is then switched off for normal rendering.
				GOHelper.SetAlpha(modelObject, 1.0f - MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 1.0f, 0.0f, alphaTime));

				yield return null;

			} while (alphaTime < 1f);

			GOHelper.DisableAlpha(modelObject);
		}
		else
		{
			do
			{
				alphaTime = Mathf.Clamp01(alphaTime + Time.deltaTime * speed);
				// The fade-out leaves alpha enabled at its final value, so the model stays faded
				// after the loop.
				GOHelper.SetAlpha(modelObject, 1.0f - MathFunctions.TweenCurve(LeanTweenType.easeInQuad, 0.0f, 1.0f, alphaTime));

				yield return null;

			} while (alphaTime < 1f);
		}
	}

	private void DestroyLevelLock()
	{
		if (levLock != null)
		{
			GameObject.Destroy(levLock);
			levLock = null;
		}
	}

	private void UpdateLevelLock()
	{
		if (ManagerBase<DataManager>.Instance.IsInMyTown())
		{
			// The level limit comes from the reward Stuff of Shellfish entry 1000, so it is the
			// same for every shellfish.
			QuavaRix.Blueprint.Shellfish shellBP = BlueprintStorage.Instance.Tables.Shellfish[1000];
			QuavaRix.Blueprint.Stuff stuffBP = BlueprintStorage.Instance.Tables.Stuff[shellBP.Reward];
			short matchingLevel = stuffBP.LevLimit;
			int level = ManagerBase<DataManager>.Instance.GetMyAvatar().Level;

			if (level < matchingLevel)
			{
				if (levLock == null)
				{
					// The icon is created once and reused on later updates.
					levLock = ResourceHelper.SpawnPrefab( E_BUNDLE_TYPE.FX, "ICON_3D_LockA01", GameManager.Scene.FXGroup.transform );
				}
				// The icon sits 1 unit above this object and moves only when UpdateLevelLock runs.
				levLock.transform.position = this.transform.position + new Vector3(0, 1, 0);
				levLock.gameObject.SetActive(this.gameObject.activeSelf);
			}
			else
			{
				DestroyLevelLock();
			}
		}
		else
		{
			// Outside the player's own town, no lock icon is kept.
			DestroyLevelLock();
		}
	}
}
