/*
 * Shared base for batch-work UI states. It keeps an ordered list of selected targets, each tagged
 * with an increasing id, and starts or stops the selection effect as targets come and go.
 * Subclasses filter candidates with OnCheckTarget, OnCheckStuff and OnCheckStorage, react through
 * OnAddTarget, and process the queue with TryToNextTarget and TryAllTargets. A lazily created
 * asset basket holds reservations made during selection. Leave clears the selection.
 */
using Core;
using QuavaRix.Blueprint;
using System.Collections.Generic;
using UnityEngine;

public abstract class WorkStateBase : UIStateBase
{
	public class TargetSelection
	{
		public int id;

		public GameObject gameObject;
	}

	protected GameObject firstTarget;

	/// <summary>
	/// This value only ever increases, so ids stay unique within one state instance even after
	/// targets are removed.
	/// </summary>
	private int multiTargetID;

	protected bool isSelectLock;

	protected List<TargetSelection> multiTargets = new List<TargetSelection>();

	private AssetBasketData assetBasket;

	/// <summary>
	/// The target whose storage-full warning was shown last. Repeated checks on the same object
	/// therefore queue no further warnings.
	/// </summary>
	private GameObject lastTarget;

	public virtual float zoomRate => 1.4f;

	protected WorkStateBase(UIState mode)
		: base(mode)
	{
	}

	public override void Enter()
	{
		ManagerBase<WidgetManager>.Instance.HideWidget("Dialog Widget");
		ManagerBase<WidgetManager>.Instance.GetWidget<MainHUDWidget>("Main HUD Widget").ShrinkBottom(true);
		ManagerBase<UIManager>.Instance.HideSideWidgets(false, false);
		ManagerBase<SoundManager>.Instance.PlayUI(-1, "2D-Pop-UP", 0.5f);
		ManagerBase<DialogManager>.Instance.ResetRangeEvents();
	}

	public override void Leave()
	{
		ClearMultiTargetSelection();
	}

	/// <summary>
	/// Created on first use and kept for the life of this state object.
	/// </summary>
	public AssetBasketData GetAssetBasket()
	{
		if (assetBasket == null)
		{
			assetBasket = new AssetBasketData();
		}
		return assetBasket;
	}

	/// <summary>
	/// Duplicates and objects without an Identity are rejected before the subclass filter runs. The
	/// duplicate check is a linear scan.
	/// </summary>
	public bool CanMultiTargetCandidate(GameObject target)
	{
		for (int i = 0; i < multiTargets.Count; i++)
		{
			if (multiTargets[i].gameObject == target)
			{
				return false;
			}
		}
		if (target.GetComponent<Identity>() != null)
		{
			return OnCheckTarget(target);
		}
		return false;
	}

	public bool MultiTargetEnoughStuff(GameObject target)
	{
		return OnCheckStuff(target);
	}

	public bool MultiTargetEnoughStorage(GameObject target)
	{
		StuffType storageType;
		bool enoughStorage = OnCheckStorage(target, out storageType);
		// Example: checking full target A twice shows one warning. Checking A, then B, then A
		// shows three, since only the last target is remembered.
		if (!enoughStorage && lastTarget != target)
		{
			JobHelper.PushUI(false, delegate
			{
				ManagerBase<UIManager>.Instance.StorageFull(storageType);
			});
			lastTarget = target;
		}
		return enoughStorage;
	}

	public void AddToMultiTargetSelection(GameObject target)
	{
		TargetSelection targetSelection = new TargetSelection
		{
			id = multiTargetID++,
			gameObject = target
		};
		// OnAddTarget runs before the entry joins the list, so subclass code sees the count
		// without it.
		OnAddTarget(targetSelection);
		multiTargets.Add(targetSelection);
	}

	public void RemoveFromMultiTargetSelection(TargetSelection ts)
	{
		if (ts != null && ts.gameObject != null)
		{
			SceneHelper.SelectVFX.Stop(ts.gameObject);
		}
		multiTargets.Remove(ts);
	}

	public int GetMultiTargetSelectionCount()
	{
		return multiTargets.Count;
	}

	/// <summary>
	/// The head is returned without being removed; callers remove it through
	/// RemoveFromMultiTargetSelection when the work finishes. Returns null when the list is empty.
	/// </summary>
	public TargetSelection PickOutFromMultiTargetSelection()
	{
		if (multiTargets.Count > 0)
		{
			return multiTargets[0];
		}
		return null;
	}

	public void ForeachMultiTargetSelection(Action<TargetSelection> action)
	{
		multiTargets.ForEach(delegate(TargetSelection ts)
		{
			action(ts);
		});
	}

	public void ClearMultiTargetSelection()
	{
		for (int i = 0; i < multiTargets.Count; i++)
		{
			SceneHelper.SelectVFX.Stop(multiTargets[i].gameObject);
		}
		multiTargets.Clear();
	}

	/// <summary>
	/// Returns false only when the town is inactive or the target is null. This method runs none of
	/// the candidate or storage checks itself.
	/// </summary>
	public bool TryToUpdateMultiTargetSelection(GameObject target)
	{
		if (!GameManager.IsTownActive())
		{
			return false;
		}
		if (target == null)
		{
			return false;
		}
		if (ManagerBase<UIManager>.Instance.IsAllowSelectedFX(target))
		{
			SceneHelper.SelectVFX.Play(target, true);
		}
		AddToMultiTargetSelection(target);
		return true;
	}

	protected virtual bool OnCheckTarget(GameObject target)
	{
		return true;
	}

	protected virtual void OnAddTarget(TargetSelection ts)
	{
	}

	protected virtual bool OnCheckStuff(GameObject target)
	{
		return true;
	}

	protected virtual bool OnCheckStorage(GameObject target, out StuffType storageType)
	{
		storageType = StuffType.Undefined;
		return true;
	}

	protected virtual void TryToNextTarget(TargetSelection ts)
	{
	}

	public virtual void TryAllTargets()
	{
	}
}
