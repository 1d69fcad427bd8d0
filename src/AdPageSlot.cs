using UnityEngine;

/// <summary>
/// One paper of the advertisement paper: two facing pages of AdPaperWidget.slotsPerPage product
/// slots each. The first paper may carry the video ad, the last one the special item ad.
/// </summary>
public class AdPageSlot : MonoBehaviour
{
	public AdProductInfo[] adList = new AdProductInfo[AdPaperWidget.slotsPerDualPage];
	public GameObject videoAdView;
	public GameObject specialItemView;
	public UILabel frontPageNumber;
	public UILabel backPageNumber;

	public void Init(int paperIndex, int paperCount, int contentPageCount, bool videoAd, bool specialItemAd)
	{
		adList = new AdProductInfo[AdPaperWidget.slotsPerDualPage];
		if (videoAdView != null)
			videoAdView.SetActive(videoAd);
		if (specialItemView != null)
			specialItemView.SetActive(specialItemAd);
		// Paper 0's front is the cover; after it each paper shows two numbered content pages.
		if (frontPageNumber != null)
			frontPageNumber.text = paperIndex > 0 && paperIndex * 2 - 1 <= contentPageCount ? (paperIndex * 2 - 1).ToString() : string.Empty;
		if (backPageNumber != null)
			backPageNumber.text = paperIndex * 2 <= contentPageCount && paperIndex < paperCount - 1 ? (paperIndex * 2).ToString() : string.Empty;
		TPageView page = GetComponent<TPageView>();
		if (page != null && paperIndex == paperCount - 1)
			page.DisablePageTurn();
	}

	/// <summary>
	/// Shows each product of adList in the item slot of the same order; slots without one are hidden.
	/// </summary>
	public void UpdateView()
	{
		AdItemSlot[] slots = GetComponentsInChildren<AdItemSlot>(true);
		for (int i = 0; i < slots.Length; ++i)
		{
			AdProductInfo info = i < adList.Length ? adList[i] : null;
			slots[i].gameObject.SetActive(info != null);
			if (info != null)
				slots[i].UpdateView(info);
		}
	}
}
