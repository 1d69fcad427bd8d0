/*
 * Tooltip that animates a storage gauge while item effects fly into the seed or stuff storage.
 * AddFX records each effect id in the seed or stuff list and, if the widget is idle, takes the
 * capacity and count of one storage. OnUpdateState raises the shown count toward that storage's
 * FxTotalCount and waits while any recorded id is still in progress in AssetChangesetManager. It
 * then hides the widget after a short real-time delay, unless the other storage has work in
 * progress. UpdateQtys draws the icon, gauge and text from the shared state, capacity and
 * progressValue.
 */
using QuavaRix.Blueprint;

using UnityEngine;
using System.Collections.Generic;


public class StorageInfoWidget : PopupBaseTooltip
{
	private enum State
	{
		None,
		Seed,
		Stuff
	}

	#region Inspectable Variables

	/// <summary>
	/// None means idle; Seed or Stuff selects which storage the gauge follows.
	/// </summary>
	private State state = State.None;

	/// <summary>
	/// Effect ids per storage; they are checked against AssetChangesetManager and cleared once none
	/// of them is in progress.
	/// </summary>
	private List<long> seedIDs = new List<long>();
	private List<long> stuffIDs = new List<long>();

	private int capacity = 0;
	/// <summary>
	/// The count shown on the gauge is a float so it can rise by fractions each frame.
	/// </summary>
	private float progressValue = 0f;

	MyAvatarData avatarData;
	#endregion


	#region Unity Methods

	protected override void Start()
	{
		base.Awake();
		SetupViewTransform(transform.Find("Child"));
	}
	#endregion


    #region Pupic Functions
    protected override void OnUpdateView()
    {
        UpdateQtys();
    }

    public void AddFX(bool isSeed, long fxID)
    {
        avatarData = ManagerBase<DataManager>.Instance.GetMyAvatar();
        if (isSeed)
        {
            seedIDs.Add(fxID);
        }
        else
        {
            stuffIDs.Add(fxID);
        }
        // While idle, a pending seed id wins over a stuff id; while animating, a new id only waits
        // in its list.
        if (state == State.None)
        {
            if (seedIDs.Count > 0)
            {
                UpdateSeedCount();
            }
            else
            {
                UpdateStuffCount();
            }
        }
    }
	
	private void UpdateSeedCount()
	{
		state = State.Seed;
		capacity = avatarData.SeedStorage.Capacity;
		// The gauge starts from the storage's current FxTotalCount and climbs as that total grows.
		progressValue = avatarData.SeedStorage.FxTotalCount;
	}

	private void UpdateStuffCount()
	{
		state = State.Stuff;
		capacity = avatarData.StuffStorage.Capacity;
		progressValue = avatarData.StuffStorage.FxTotalCount;
	}
	
	private void UpdateQtys()
	{
		Transform childTransform = transform.Find ( "Child" );
		
		childTransform.Find ("Icon/0").gameObject.SetActive(state == State.Seed);
		childTransform.Find ("Icon/1").gameObject.SetActive(state == State.Stuff);
		
		// Fill is progressValue over capacity, e.g. 45 of 100 gives 0.45; the label truncates the
		// float, so 44.7 shows as 44/100.
		childTransform.Find ( "Gage" ).GetComponent<UIProgressBar>().Set( progressValue/capacity , true );
		childTransform.Find ( "Text" ).GetComponent<UILabel>().text = string.Format("{0}/{1}", (int)progressValue, capacity);
	}

	private bool IsInProgress(List<long> fxIDs)
	{
		for(int i=0; i<fxIDs.Count; i++)
		{
			if (ManagerBase<AssetChangesetManager>.Instance.IsInProgress(fxIDs[i]))
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region Coroutine
	
	private float hideAt = 0f;
	/// <summary>
	/// Seconds of RealTime between the gauge settling and the widget hiding.
	/// </summary>
	private const float HideDelay = 0.4f;
	
	protected override void OnUpdateState()
	{
		if( state != State.None )
		{
			int totalCount = 0;
			if (state == State.Seed)
			{
				totalCount = avatarData.SeedStorage.FxTotalCount;
			}
			else
			{
				totalCount = avatarData.StuffStorage.FxTotalCount;
			}
			
			if ( progressValue < totalCount )
			{
				// The count rises 10 units per second and never overshoots; at 40 with a total of
				// 45 and a 0.1 s frame, it becomes 41.
				progressValue = Mathf.Min( progressValue + Time.deltaTime * 10 , totalCount );
				UpdateQtys();
			}
			else
			{
				if (state == State.Seed)
				{
					if (IsInProgress(seedIDs))
					{
						// Ids still in progress keep the gauge on this storage.
						return;
					}
					// With the list cleared, the following check finds no ids, so state becomes
					// None and the hide timer is set.
					seedIDs.Clear();
					if (IsInProgress(seedIDs))
					{
						UpdateSeedCount();
					}
					else
					{
						state = State.None;
						hideAt = RealTime.time + HideDelay;
					}
				}
				else
				{
					if (IsInProgress(stuffIDs))
					{
						return;
					}
					stuffIDs.Clear();
					if (IsInProgress(stuffIDs))
					{
						UpdateStuffCount();
					}
					else
					{
						state = State.None;
						hideAt = RealTime.time + HideDelay;
					}
				}
			}
		}
		else
		{
			// A hideAt of 0 means no hide is pending.
			if ( hideAt != 0f && hideAt < RealTime.time )
			{
				// Before hiding, work in progress on stuff, then on seed, switches the gauge to
				// that storage and keeps the widget up.
				if (IsInProgress(stuffIDs))
				{
					UpdateStuffCount();
					UpdateQtys();
					return;
				}
				if (IsInProgress(seedIDs))
				{
					UpdateSeedCount();
					UpdateQtys();
					return;
				}

				Hide();
				hideAt = 0f;
			}
		}
	}
	#endregion
}
