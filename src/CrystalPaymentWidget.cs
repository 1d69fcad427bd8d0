using UnityEngine;
using System.Collections.Generic;
using Core;
using QuavaRix;
using QuavaRix.Blueprint;
using Blueprint = QuavaRix.Blueprint;

/// <summary>
/// A class that displays crystal payments.
/// </summary>
public class CrystalPaymentWidget : PopupBaseType1
{
	/// <summary>
	/// Inspector references used to build the item list and the total.
	/// </summary>
	public UILabel msgText;

	public UILabel crystalCountText;

	public UIGrid grid;

	public GameObject slotPrefab;

	// The crystal virtual button.
	private Transform crystalButton;

	private List<MaterialItem> lackItem = new List<MaterialItem>();

	private List<MaterialItem> lackSeed = new List<MaterialItem>();

	private int lackCoin = 0;

	private int crystalLackCoin = 0;

	private int crystalLackBarn = 0;

	private int crystalLackSilo = 0;

	/// <summary>
	/// The text to display.
	/// </summary>
	public string text;

	/// <summary>
	/// What to do when confirmed.
	/// </summary>
	public GOAction okHandler;

	/// <summary>
	/// What to do when canceled.
	/// </summary>
	public GOAction cancelHandler;

	/// <summary>
	/// Called when the object is being instantiated.
	/// </summary>
	protected override void Start ()
	{
		base.Start();
 		SetupViewTransform( transform.FindChild( "Child" ) );

		crystalButton = viewTransform.Find( "Count" );
	}

	/// <summary>
	/// Called when the widget view is being updated.
	/// </summary>
	protected override void OnUpdateView()
	{
		Setup();
	}

	/// <summary>
	/// Setup text and buttons by the player status.
	/// </summary>
	private void Setup()
	{
		msgText.text = text;
		GOHelper.GetComponent<TDoubleClickButton>( crystalButton.gameObject );
	}

	public void SetNeedGoods( List<MaterialItem> needItems, int needCoin )
	{
		StorageStuffData mystuffstorage = ManagerBase<DataManager>.Instance.GetMyAvatar().StuffStorage;
		StorageStuffData myseedstorage = ManagerBase<DataManager>.Instance.GetMyAvatar().SeedStorage;
		AvatarMoneyData mycoin = ManagerBase<DataManager>.Instance.GetMyAvatar().Money;
		int mylevel = ManagerBase<DataManager>.Instance.GetMyAvatar().Level;

		// 코인
		lackCoin = needCoin - mycoin.Coin < 0 ? 0 : needCoin - mycoin.Coin;
		if ( lackCoin > 0 )
		{
			AddItemSlot( TItemType.Coin, 0, "Coin", NumberExternsions.ToNumberString( mycoin.Coin ) + "/" + NumberExternsions.ToNumberString( needCoin ) );
		}

		// 재료
		if ( needItems != null )
		{
			foreach ( var item in needItems )
			{
				Blueprint.Stuff stuff = BlueprintStorage.Instance.Tables.Stuff[ item.ItemRef ];
				int myCount = 0;
				// Silo items are counted from seed storage and everything else from the stuff
				// storage; the same split is used for the buy requests.
				if ( stuff.Type == Blueprint.StuffType.Silo )
					myCount = myseedstorage.FindItemByRefID( item.ItemRef, null );
				else
					myCount = mystuffstorage.FindItemByRefID( item.ItemRef, null );

				int lackCount = item.Count - myCount;

				if ( lackCount <= 0 )
					continue;

				if ( stuff.Type == Blueprint.StuffType.Silo )
				{
					// The lack is cast to short to fit the Count field.
					lackSeed.Add( new MaterialItem() { ItemRef = item.ItemRef, Count = (short)lackCount } );
					crystalLackSilo += DataHelper.CalcCrystalOnItemPrice( item.ItemRef, lackCount );
				}
				else
				{
					lackItem.Add( new MaterialItem() { ItemRef = item.ItemRef, Count = (short)lackCount } );
					crystalLackBarn += DataHelper.CalcCrystalOnItemPrice( item.ItemRef, lackCount );
				}

				AddItemSlot( TItemType.Stuff, stuff.ID, stuff.Name, myCount.ToString() + "/" + item.Count.ToString() );
			}
		}


		// 코인 -> 크리스탈 환산 비율
		int ratio = BlueprintStorage.Instance.Tables.CoinPack[ mylevel ].CoinPerCrystal;

		// 코인을 크리스탈로 구매
		crystalLackCoin = QuavaRix.ExchangeCalc.CoinToCrystal( lackCoin, ratio );

		grid.Reposition();
		crystalCountText.text = NumberExternsions.ToNumberString( crystalLackCoin + crystalLackBarn + crystalLackSilo );
	}

	/// <summary>
	/// 보상하는 아이템을 표시할 슬롯 하나 추가
	/// </summary>
	private void AddItemSlot( TItemType itemType, int itemRef, string iconName, string value )
	{
		GameObject slot = NGUITools.AddChild( grid.gameObject, slotPrefab );
		Texture tex = ResourceHelper.GetItemIconTextureByName( iconName );
		slot.transform.FindChild( "Icon" ).GetComponent<UITexture>().mainTexture = tex;
		slot.transform.FindChild( "Value" ).GetComponent<UILabel>().text = value;

		slot.GetComponent<TItemTooltip>().SetItem( itemType, itemRef );
	}
	
	/// <summary>
	/// Handles the cancel button is pressed.
	/// </summary>
	public void OnCancelClick()
	{
		if ( !IsExpanded() )
			return;

		ManagerBase<WidgetManager>.Instance.HideWidget( "CrystalPayment Widget" );

		if ( cancelHandler != null )
		{
			cancelHandler.Do();
			// Cleared after running so a later cancel, such as one from the shop, cannot call it
			// again.
			cancelHandler = null;
		}
	}

	// Called when back button is pressed.
	void OnNavigateBack()
	{
		OnCancelClick();
	}

	/// <summary>
	/// Handles the ok button is pressed.
	/// </summary>
	public void OnOkClick()
	{
		if ( !IsExpanded() )
			return;

		// The sum of all three crystal costs is checked up front; if short, the shop opens and
		// nothing is sent.
		if ( crystalLackCoin + crystalLackBarn + crystalLackSilo > ManagerBase<DataManager>.Instance.GetMyAvatar().Money.Crystal )
		{
			ShowDiamondShop();
		}
		else
		{
			ManagerBase<WidgetManager>.Instance.HideWidget( "CrystalPayment Widget" );

			// 헛간부족 재료 구매요청
			if ( lackItem.Count != 0 )
			{
				// Barn, silo and coin purchases are sent separately. okHandler runs from the barn
				// callback only when there is no silo purchase, yet the coin request also gets
				// okHandler.
				NetworkHelper.SendBarnMaterialItemBuy( lackItem, crystalLackBarn, GOAction.New().OnAlways( () =>
				{
					// 창고, 코인 구매도 남아있으면 그쪽으로 넘어가서 okHandler를 실행한다. 그게 아니면 여기서 실행.
					if ( lackSeed.Count == 0 && okHandler != null )
						okHandler.Do();
				} ), GOAction.New().OnAlways( () =>
				{
					ShowDiamondShop();
				} ) );
			}

			// 창고부족 재료 구매요청
			if ( lackSeed.Count != 0 )
			{
				NetworkHelper.SendSiloMaterialItemBuy( lackSeed, crystalLackSilo, okHandler, GOAction.New().OnAlways( () =>
				{
					ShowDiamondShop();
				} ) );
			}

			// 코인 구매요청
			if ( lackCoin > 0 )
			{
				NetworkHelper.SendCoinBuy( lackCoin, crystalLackCoin, okHandler, GOAction.New().OnAlways( () =>
				{
					ShowDiamondShop();
				} ) );
			}
		}
	}

	private void ShowDiamondShop()
	{
		var widget = ManagerBase<UIManager>.Instance.ShowDiamondShopWidget() as DiamondShopWidget;
		if ( widget != null )
		{
			// An empty ack keeps the player in the shop after buying; cancelling the shop also
			// cancels this popup.
			widget.ackHandler = () => { };

			widget.cancelHandler = () =>
			{
				OnCancelClick();
			};
		}

		UIPanel panel_1 = this.GetComponent<UIPanel>();
		UIPanel panel_2 = widget != null ? widget.GetComponent<UIPanel>() : null;
		if ( panel_1 != null && panel_2 != null )
		{
			// Shifts every panel of the shop so its root sits 50 depth above this popup. For
			// example, with this popup at 100 and the shop at 20, each panel moves up by 130.
			int areaDepth = ( panel_1.depth + 50 ) - panel_2.depth;
			UIPanel[] panels = widget.GetComponentsInChildren<UIPanel>();
			foreach ( var panel in panels )
			{
				panel.depth = panel.depth + areaDepth;
			}
		}
	}
}
