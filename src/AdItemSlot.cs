/*
 * Shows one advertised product: the item icon, count and price, plus the seller's name, help
 * badges and profile picture. A null info hides the whole slot, and a null product hides only the
 * On part. Pressing the item opens a storage tooltip anchored on it. The visit button travels to
 * the seller's town unless that town is the current one.
 */
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using UnityEngine;

public class AdItemSlot : MonoBehaviour
{
	private AdProductInfo adProductInfo;

	public void UpdateView(AdProductInfo adProductInfo)
	{
		this.adProductInfo = adProductInfo;
		this.ResetLayout();
	}

	private void ResetLayout()
	{
		base.gameObject.SetActive(this.adProductInfo != null);
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		if (this.adProductInfo.adProduct == null)
		{
			base.transform.Find("On").gameObject.SetActive(false);
			return;
		}
		base.transform.Find("On").gameObject.SetActive(true);
		Transform transform = base.transform.Find("On/Item");
		string name = BlueprintStorage.Instance.Tables.Stuff[this.adProductInfo.adProduct.StuffRef].Name;
		transform.Find("Count").GetComponent<UILabel>().text = this.adProductInfo.adProduct.Count.ToString();
		transform.Find("Coin/Value").GetComponent<UILabel>().text = this.adProductInfo.adProduct.Price.ToString();
		transform.Find("Texture").GetComponent<UITexture>().mainTexture = ResourceHelper.GetItemIconTextureByName(name);
		Transform SellerView = base.transform.Find("On/Seller");
		SellerView.Find("Name").GetComponent<UILabel>().text = this.adProductInfo.adProduct.Nickname;
		UnityEngine.Debug.Log("AdProductInfo State : " + this.adProductInfo.adProduct.State);
		// The seller state is a flag set. Raft help and specialty maker hand each light their own
		// badge, while badges 1 and 4 are always off.
		bool raftHelp = (this.adProductInfo.adProduct.State & FriendState.RaftHelp) != FriendState.None;
		bool specialtyMakerHand = (this.adProductInfo.adProduct.State & FriendState.SpecialtyMakerHand) != FriendState.None;
		SellerView.transform.Find("Help/1").gameObject.SetActive(false);
		SellerView.transform.Find("Help/2").gameObject.SetActive(raftHelp);
		SellerView.transform.Find("Help/3").gameObject.SetActive(specialtyMakerHand);
		SellerView.transform.Find("Help/4").gameObject.SetActive(false);
		SellerView.transform.Find("Help").GetComponent<UIGrid>().repositionNow = true;
		// A blank profile picture is shown first, and it is replaced only if the download returns
		// a texture.
		SellerView.Find("Texture").GetComponent<UITexture>().mainTexture = ResourceHelper.GetMiscTexture("BlankProfile");
		GameManager.Tools.DownloadProfileThumbnail(this.adProductInfo.adProduct.SellerId, GOAction<Texture2D>.New(SellerView.gameObject).OnLive(delegate(Texture2D a)
		{
			if (a != null)
			{
				SellerView.transform.Find("Texture").GetComponent<UITexture>().mainTexture = a;
			}
		}));
	}

	public void OnPressMaterialItem(GameObject item)
	{
		// Any open tooltip is hidden first, so the new one is shown fresh and anchored on the
		// pressed item.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive("Tooltip Storage Item"))
		{
			ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Storage Item");
		}
		(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(this.adProductInfo.adProduct.StuffRef, item.transform, StorageType.Stuff, true);
	}

	public void OnReleaseMaterialItem(GameObject item)
	{
	}

	public void OnClickVisitTown()
	{
		// The warp context is set before the town check, so it is set even when the visit is
		// refused.
		ManagerBase<DataManager>.Instance.GetMyAvatar().WarpCtx = SceneHelper.GetCurrentWarpContext<WarpToOpenRoadShop>();
		if (this.adProductInfo.adProduct.TownId == ManagerBase<DataManager>.Instance.GetTown().ID)
		{
			ManagerBase<WidgetManager>.Instance.Alert(AlertMessageType.Info, StringUtil.GetUIString("Alert_Cannot_LeaveTown", ManagerBase<DataManager>.Instance.GetResident().Nickname));
		}
		else
		{
			AdPaperWidget widget = ManagerBase<WidgetManager>.Instance.GetWidget<AdPaperWidget>("AdPaper Widget");
			// The AdPaper widget's request lock stops a second leave. It is set only after
			// LeaveTown is called, and not at all when that widget is absent.
			if (widget != null && widget.requestLock)
			{
				return;
			}
			SceneHelper.LeaveTown(this.adProductInfo.adProduct.TownId);
			if (widget != null)
			{
				widget.requestLock = true;
			}
		}
	}
}
