/*
 * Builds the fish guidebook as a stack of paper objects, each drawn on both sides by
 * FishGuidebookPageSlot. UpdateDataSource pairs every fish blueprint row with the player's
 * caught-fish entry. PrepagePages rebuilds all papers from that list and opens the one
 * GetOpenPageIndex picks. startFishRefID, set through UpdateView, steers that pick on the next
 * build. RefreshView reloads the data and rebuilds, while RefreshPage redraws one front side in
 * place.
 */
using System;
using System.Collections.Generic;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;
using Fish = QuavaRix.Blueprint.Fish;

public class FishGuidebookWidget : PopupBaseType1
{
	public class GuidebookRecord
	{
		public Fish fishRef;

		public FishBookItem data;
	}

	public GameObject pageSlotPrefab;

	public TPageOrganizer pageOrganizer;

	public const int SlotsPerDualPage = 1;

	private int totalPaperCount;

	public int startFishRefID;

	public List<FishGuidebookPageSlot> pages = new List<FishGuidebookPageSlot>();

	private List<GuidebookRecord> dataSource = new List<GuidebookRecord>();

	protected override void Start()
	{
		base.Start();
		UpdateDataSource();
		SetupViewTransform(base.transform.Find("Child"));
	}

	private void UpdateDataSource()
	{
		dataSource.Clear();
		MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();
		using (Dictionary<int, Fish>.Enumerator enumerator = BlueprintStorage.Instance.Tables.Fish.Records.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, Fish> e = enumerator.Current;
				// data stays null for fish the player has not caught.
				dataSource.Add(new GuidebookRecord
				{
					fishRef = e.Value,
					data = myAvatar.FishGuidebook.FishBookItemList.Find((FishBookItem obj) => obj.FishRef == e.Key)
				});
			}
		}
		// Two extra papers hold the blank first front and the trailing blank pages, so 10 fish
		// give 12 papers.
		totalPaperCount = dataSource.Count + 1 + 1;
	}

	protected override void OnUpdateView()
	{
		PrepagePages();
	}

	public void RefreshView()
	{
		UpdateDataSource();
		PrepagePages();
	}

	public void UpdateView(int startFishRef)
	{
		startFishRefID = startFishRef;
	}

	public void RefreshPage(int fishRef)
	{
		if (IsExpanded())
		{
			int recordIndex = dataSource.FindIndex((GuidebookRecord obj) => obj.data != null && obj.data.FishRef == fishRef);
			if (recordIndex != -1)
			{
				// Record r sits on the front of paper r+1 as page 2(r+1), matching PrepagePages.
				// Only caught fish are found, and only the front side is redrawn.
				int number = (recordIndex + 1) * 2;
				GuidebookRecord rec = dataSource[recordIndex];
				pages[recordIndex + 1].GetComponent<FishGuidebookPageSlot>().UpdatePage(TPageView.PageSides.Front, number, rec.fishRef, rec.data);
			}
		}
	}

	public FishGuidebookPageSlot GetCurrentFrontPage()
	{
		return GetFrontPage(GetOpenPageIndex());
	}

	/// <summary>
	/// Returns null only for an index past the end of the list.
	/// </summary>
	public FishGuidebookPageSlot GetFrontPage(int index)
	{
		if (pages.Count > index)
		{
			return pages[index].GetComponent<FishGuidebookPageSlot>();
		}
		return null;
	}

	private void PrepagePages()
	{
		// Page objects made by an earlier call are taken off "Pages" and destroyed before the list
		// is cleared, so the organizer reads only the new ones.
		foreach (FishGuidebookPageSlot page in pages)
		{
			page.transform.parent = null;
			Destroy(page.gameObject);
		}
		pages.Clear();
		Transform transform = viewTransform.Find("Pages");
		for (int i = 0; i < totalPaperCount; i++)
		{
			GameObject obj = NGUITools.AddChild(transform.gameObject, pageSlotPrefab);
			obj.gameObject.SetActive(false);
			obj.name = (i + 1).ToString();
			FishGuidebookPageSlot component = obj.GetComponent<FishGuidebookPageSlot>();
			// Paper i shows record i on its back as page 2i+1 and record i-1 on its front as page
			// 2i, so each fish spans two facing sides. With 10 fish, paper 0 has a blank front,
			// paper 10 shows fish 9 on page 20 with a blank back, and paper 11 is blank on both
			// sides.
			int frontPageNumber = i * 2;
			if (i < dataSource.Count)
			{
				GuidebookRecord rec = dataSource[i];
				component.UpdatePage(TPageView.PageSides.Back, frontPageNumber + 1, rec.fishRef, rec.data);
			}
			else
			{
				component.UpdatePage(TPageView.PageSides.Back, frontPageNumber + 1, null, null);
			}
			if (i > 0 && i - 1 < dataSource.Count)
			{
				GuidebookRecord rec2 = dataSource[i - 1];
				component.UpdatePage(TPageView.PageSides.Front, frontPageNumber, rec2.fishRef, rec2.data);
			}
			else
			{
				component.UpdatePage(TPageView.PageSides.Front, frontPageNumber, null, null);
			}
			// The first paper and papers with a blank back cannot be turned.
			if (i == 0 || i >= dataSource.Count)
			{
				component.GetComponent<TPageView>().DisablePageTurn();
			}
			pages.Add(component);
		}
		int openPageIndex = GetOpenPageIndex();
		pageOrganizer.OpenPage(openPageIndex);
	}

	/// <summary>
	/// Picks, in order: the caught fish named by startFishRefID, then the first fish with a reached
	/// grade whose reward is unclaimed, then the first caught fish. If none applies, it opens paper
	/// 1.
	/// </summary>
	private int GetOpenPageIndex()
	{
		int pageIndex = 1;
		if (startFishRefID != 0)
		{
			int recordIndex = dataSource.FindIndex((GuidebookRecord obj) => obj.data != null && obj.data.FishRef == startFishRefID);
			if (recordIndex != -1)
			{
				pageIndex = DataSourceIndexToPageIndex(recordIndex);
			}
		}
		else
		{
			int recordIndex = dataSource.FindIndex((GuidebookRecord obj) => obj.data != null && ((obj.data.SizeGrade1 > 0 && !obj.data.RewardGrade1) || (obj.data.SizeGrade2 > 0 && !obj.data.RewardGrade2) || (obj.data.SizeGrade3 > 0 && !obj.data.RewardGrade3)));
			if (recordIndex != -1)
			{
				pageIndex = DataSourceIndexToPageIndex(recordIndex);
			}
			else
			{
				recordIndex = dataSource.FindIndex((GuidebookRecord obj) => obj.data != null);
				if (recordIndex != -1)
				{
					pageIndex = DataSourceIndexToPageIndex(recordIndex);
				}
			}
		}
		return pageIndex;
	}

	/// <summary>
	/// A record's front side lies on the next paper.
	/// </summary>
	private int DataSourceIndexToPageIndex(int index)
	{
		return index + 1;
	}

	public void OnClickClose()
	{
		if (IsExpanded())
		{
			ManagerBase<UIManager>.Instance.ChangeToBasicState();
		}
	}
}
