/*
 * Try-on popup for the shop equipment held by tryEquipmentDP. OnUpdateView loads its blueprint and
 * closes with an alert on a gender mismatch. Otherwise it fills the name, prices, icon and owned
 * count, and dresses the avatar in the item when it is not owned, remembering what that socket
 * held. ShowLimitView shows the level and fame limits and can disable buying. A purchase request
 * chooses the currency; success adds the outfit and closes, and the overflow handler restores the
 * old outfit. Back also undoes the preview.
 */
using UnityEngine;
using QuavaRix;
using Core;
using System.Text;

using QuavaRix.Blueprint;
using Color = UnityEngine.Color;

public class TryOnWidget : PopupBaseSlideH
{
	public UILabel itemName;
	public ShopDisplay tryEquipmentDP;
	public UIButton button;
	/// <summary>
	/// What the avatar wore in the item's socket before the preview; null means the socket was
	/// empty.
	/// </summary>
	private Equipment oldEquipment;
	private Equipment tryEquipment;
	private AvatarData avatarData;
	/// <summary>
	/// True when the item is already in equipment storage; then the avatar is neither dressed for
	/// preview nor restored.
	/// </summary>
	private bool existItem = false;

    /// <summary>
    /// Set once a buy request is sent and cleared on each OnUpdateView, so repeated clicks send
    /// only one request.
    /// </summary>
    private bool requestLock = false;

	override protected void Start()
	{
		base.Start();
		SetupViewTransform(transform.FindChild("Child"));
	}

	protected override void OnUpdateView()
	{
        requestLock = false;
		avatarData = DataManager.Instance.GetMyAvatar();
		tryEquipment = BlueprintStorage.Instance.Tables.Equipment[tryEquipmentDP.refId];
		// An unknown ref closes the popup at once.
		if (tryEquipment == null) {
            UIManager.Instance.ChangeToBasicState();
			return;
		}
		// Only Male- or Female-only items are checked against the avatar; any other Gender value
		// passes.
		if (tryEquipment.Gender == Gender.Male && tryEquipment.Gender != avatarData.Appearence.Gender) {
			WidgetManager.Instance.Alert (AlertMessageType.Prohibition, "Alert_ItemForMan");
            UIManager.Instance.ChangeToBasicState();
			return;
		}
		if (tryEquipment.Gender == Gender.Female && tryEquipment.Gender != avatarData.Appearence.Gender) {
			WidgetManager.Instance.Alert (AlertMessageType.Prohibition, "Alert_ItemForWoman");
            UIManager.Instance.ChangeToBasicState();
			return;
		}

        itemName.text = tryEquipment.L10N().ExtName;
        // Each price row is shown only when that price is non-zero.
        transform.Find("Child/Price/Heart").gameObject.SetActive(tryEquipment.DisplayShopHeart != 0);
        transform.Find("Child/Price/Crystal").gameObject.SetActive(tryEquipment.DisplayShopCrystal != 0);

        transform.Find("Child/Info/Icon").GetComponent<UITexture>().mainTexture = ResourceHelper.GetEquipmentIconTextureByName(tryEquipment.BundleNumber, tryEquipment.Name);
		transform.Find("Child/Info/Text").GetComponent<UILabel>().text = StringUtil.GetUIString("Buy_Cloth");

		transform.Find("Child/Info/SoldOut").gameObject.SetActive(tryEquipmentDP.sellingState == ShopItemState.SoldOut);

		GUIUtil.SetEquipmentGrade(transform.Find("Child/Info/Grade").GetComponent<UISprite>(), tryEquipment.Grade);

		// The double-click button is active only when a crystal price is shown; otherwise it is
		// force-disabled.
		GOHelper.GetComponent<TDoubleClickButton>(button.gameObject).enabled = transform.Find("Child/Price/Crystal").gameObject.activeSelf;
	    if (!GOHelper.GetComponent<TDoubleClickButton>(button.gameObject).enabled) {
			TDoubleClickButton.ForceDisable(button.gameObject);
		}


		var myData = DataManager.Instance.GetMyAvatar();


		if (tryEquipment.DisplayShopHeart > 0)
		{
			var priceLabel = transform.Find("Child/Price/Heart/Price").GetComponent<UILabel>();
			priceLabel.text = tryEquipment.DisplayShopHeart.ToNumberString();
			// Too few hearts turn the price red and disable buying; otherwise it is gold and
			// buyable unless sold out.
			if (myData.Money.Heart < tryEquipment.DisplayShopHeart)
			{
				priceLabel.color = Color.red;
				button.transform.GetComponent<TButtonEnabler>().enableButton = false;
			}
			else
			{
				priceLabel.color = new Color(1f, 0.76f, 0f);      //여유자금 글씨 색상
				button.transform.GetComponent<TButtonEnabler>().enableButton = true;
				button.transform.GetComponent<TButtonEnabler>().enableButton = (tryEquipmentDP.sellingState == ShopItemState.SoldOut) ? (false) : (true);
			}
		}
		if (tryEquipment.DisplayShopCrystal > 0)
		{
			var priceLabel = transform.Find("Child/Price/Crystal/Price").GetComponent<UILabel>();

			priceLabel.text = tryEquipment.DisplayShopCrystal.ToNumberString();
			if (myData.Money.Crystal < tryEquipment.DisplayShopCrystal)
			{
				priceLabel.color = Color.red;
				button.transform.GetComponent<TButtonEnabler>().enableButton = false;
			}
			else
			{
				priceLabel.color = new Color(1f, 0.76f, 0f);      //여유자금 글씨 색상
				button.transform.GetComponent<TButtonEnabler>().enableButton = true;
				button.transform.GetComponent<TButtonEnabler>().enableButton = (tryEquipmentDP.sellingState == ShopItemState.SoldOut) ? (false) : (true);
			}
		}

		var itemData = DataManager.Instance.GetMyAvatar().EquipmentStorage.GetItem(tryEquipmentDP.refId);
		// The owned count is hidden when there is no storage record or its count is 0.
		if (itemData == null || itemData.ItemCount == 0)
		{
			transform.Find("Child/Have").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("Child/Have").gameObject.SetActive(true);
			transform.Find("Child/Have/Label").GetComponent<UILabel>().text = itemData.ItemCount.ToString() + " " + StringUtil.GetUIString("Npc_Possessing");
		}

        //	캐릭터에 입히기
        oldEquipment = avatarData.Appearence.Outfit[tryEquipment.Socket];

		// Owned means a non-zero stored count.
		existItem = 0 == DataManager.Instance.GetMyAvatar ().EquipmentStorage.FindItemByRefID (tryEquipment.ID) ? false : true;
		if (!existItem)
			CharacterHelper.EquipItem(avatarData, tryEquipment, true);

		ShowLimitView();
	}

	private void ShowLimitView()
	{
		//	limit level
		var limitLevelView = transform.Find("Child/Level");
		// Level below the limit shows a lock and a red label.
		limitLevelView.Find ("Lock").gameObject.SetActive (tryEquipment.LevLimit > avatarData.Level); 
		limitLevelView.Find("Label").GetComponent<UILabel>().text = tryEquipment.LevLimit.GetLevel();
		limitLevelView.Find ("Label").GetComponent<UILabel> ().color = tryEquipment.LevLimit > avatarData.Level ? Color.red : Color.white;

		//	limit fame
		var limitFameView = transform.Find("Child/Fame");
		// With no Fame record for the item's limit, the fame row is hidden.
		var limitFame = BlueprintStorage.Instance.Tables.Fame[tryEquipment.FameLimit];

		if (limitFame == null)
		{
			limitFameView.gameObject.SetActive(false);
		}
		else
		{
			// The sprite name is FameIcon plus "_30", and IconCount is text parsed to a number (0
			// if it does not parse). With "3" and five child icons, the first three are shown.
			var fameIconName = new StringBuilder(limitFame.FameIcon);
			fameIconName.Append("_30");
			int iconCount = 0;
			int.TryParse(limitFame.IconCount, out iconCount);

			for(int i=0;i<limitFameView.Find ("Icons").childCount;i++){
				var icon = limitFameView.Find ("Icons").GetChild (i);
				if (i < iconCount) {
					icon.gameObject.SetActive (true);
					icon.GetComponent<UISprite> ().spriteName = fameIconName.ToString();
				} else {
					icon.gameObject.SetActive (false);
				}
			}
			limitFameView.Find ("Icons").GetComponent<UIGrid> ().Reposition ();
			limitFameView.Find("Lock").gameObject.SetActive(tryEquipment.FameLimit > DataManager.Instance.GetMyAvatar().FameRef);
		}

		// This can only disable further: an already disabled button stays so. Otherwise it needs
		// level at least LevLimit and FameRef at least FameLimit.
		if(!transform.Find ("Child/Buy").GetComponent<TButtonEnabler> ().enableButton ) return;
		transform.Find ("Child/Buy").GetComponent<TButtonEnabler> ().enableButton = avatarData.Level >= tryEquipment.LevLimit && !(avatarData.FameRef < tryEquipment.FameLimit);
	}

    //구매
    #region Function Button Events
    public void OnClickBuy()
	{
        if (!IsExpanded()) return;
		SendBuyEquipment();
	}

	private void SendBuyEquipment()
	{
        if (requestLock) return;
        // The shop comes from the current world scene's interior; without a ShopInteriorData
        // nothing is sent and no lock is set.
        var shopData = DataManager.Instance.GetInterior<ShopInteriorData> (DataManager.Instance.GetWorldScene ().InteriorID);
		if (shopData != null)
		{
			string needType = string.Empty;
			int needAmount = 0;
			// Heart price takes priority over crystal when both are set and hearts suffice.
			if (tryEquipment.DisplayShopHeart > 0 && (tryEquipment.DisplayShopCrystal <= 0 || DataManager.Instance.GetMyAvatar().Money.Heart >= tryEquipment.DisplayShopHeart))
			{
				needType = "heart";
				needAmount = tryEquipment.DisplayShopHeart;
			}
			else if (tryEquipment.DisplayShopCrystal > 0)
			{
				needType = "dia";
				needAmount = tryEquipment.DisplayShopCrystal;
			}
			NetworkHelper.SendShopItemBuy((int)shopData.BuildingId.id, tryEquipmentDP.slotNo, "equipment", tryEquipment.ID, shopData.BuildingInteriorRef.Grade, needType, needAmount, 
				nextFun: () =>
				{
                    // On success the item is added to the outfit. A head accessory or body item
                    // also retakes the avatar picture once that call completes.
                    if (tryEquipment.ID != 0)
                    {
                        NetworkHelper.SendOutfitAdd(tryEquipment.ID, (GOAction.New ()).OnAlways(() => {
                            switch( tryEquipment.Socket )
                            {
                            case Socket.HeadAcc:
                            case Socket.Body:
							    UIManager.Instance.TakeMyAvatarPicture ();
                                break;
                            }
                        }));
                    }

					// The callback may arrive after the widget is destroyed; Unity's overloaded
					// null check covers that.
					if (this != null && IsExpanded()) {
						UIManager.Instance.ChangeToBasicState();
					}
				},
				overflowHandler: () => {
					// Restore on equipped
					if (oldEquipment == null) {
						// An unowned preview is removed when the socket was empty; otherwise the
						// old item is re-equipped.
						if (!existItem)
							CharacterHelper.UnequipItem(avatarData, tryEquipment.ID, true);
					} else
						CharacterHelper.EquipItem(avatarData, oldEquipment, true);

					if (this != null && IsExpanded()) {
						UIManager.Instance.ChangeToBasicState();
                    }
                });
            requestLock = true;
        }
	}
	public void OnClickBack()
	{
        if (!IsExpanded()) return;
        // An owned item was never previewed, so the avatar is left as is. While a request is
        // pending, the old item is not re-equipped.
        if (!existItem)
        {
            if (oldEquipment == null) {
				if (tryEquipment != null) {
					CharacterHelper.UnequipItem(avatarData, tryEquipment.ID, true);
				}
			} else {
                if (!requestLock)
                    CharacterHelper.EquipItem(avatarData, oldEquipment, true);
            }
        }
		UIManager.Instance.ChangeToBasicState();
	}

	private void OnNavigateBack() {
		OnClickBack();
	}

	#endregion
}
