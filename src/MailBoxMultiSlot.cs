/*
 * One reward cell in the multi-reward mail popup. One UpdateView method is called per slot, with
 * either a currency amount or a RewardItem. It sets the icon, count, grade sprite and storage
 * lock, and stores the slot type along with the amount or the item. Later, EffectChidlSlot uses
 * that stored data to ask AssetChangesetManager for the matching reward effect, and OnPressSlot
 * and OnReleaseSlot show and hide the tooltip for item types. Coin, crystal and heart slots fill
 * rewardValue; every other type fills reward.
 */
using UnityEngine;
using System;
using QuavaRix;
using QuavaRix.Blueprint;
using System.Resources;

public class MailBoxMultiSlot : MonoBehaviour
{
	public UITexture iconTexture;
	public UILabel count;
	public UISprite grade;
	public GameObject storageLock;

	/// <summary>
	/// Defaults to COIN, the first enum member, until an UpdateView method runs; EffectChidlSlot
	/// would then play a coin effect with rewardValue 0.
	/// </summary>
	private multiSlotType slotType;
	/// <summary>
	/// Holds the amount for coin, crystal and heart slots only; item slots leave it untouched.
	/// </summary>
	private int rewardValue;
	/// <summary>
	/// Holds the mailed item for stuff, furniture, equipment, artifact, specialty and ticket slots;
	/// currency updates leave it untouched.
	/// </summary>
	private RewardItem reward;

	private enum multiSlotType
	{
		COIN,
		CRYSTAL,
		HEART,
		STUFF,
		FURNITURE,
		EQUIPMENT,
		ARTIFACT,
		SPECIALTY,
		TICKET
	};

	public void UpdateViewCoin( int coin )
	{
		iconTexture.mainTexture = ResourceHelper.GetItemIconTextureByName( "Coin" );

		count.text = coin.ToNumberString();
		grade.gameObject.SetActive( false );
		storageLock.gameObject.SetActive( false );

		slotType = multiSlotType.COIN;
		rewardValue = coin;
	}

	public void UpdateViewCrystal( int crystal )
	{
		iconTexture.mainTexture = ResourceHelper.GetItemIconTextureByName( "Crystal" );

		count.text = crystal.ToNumberString();
		grade.gameObject.SetActive( false );
		storageLock.gameObject.SetActive( false );

		slotType = multiSlotType.CRYSTAL;
		rewardValue = crystal;
	}

	public void UpdateViewHeart( int heart )
	{
		iconTexture.mainTexture = ResourceHelper.GetItemIconTextureByName( "Heart" );

		count.text = heart.ToNumberString();
		grade.gameObject.SetActive( false );
		storageLock.gameObject.SetActive( false );

		slotType = multiSlotType.HEART;
		rewardValue = heart;
	}

	public void UpdateViewStuff( RewardItem reward, bool isEnough )
	{
		iconTexture.mainTexture = ResourceHelper.GetStuffIconTextureById( reward.ItemRef );
		count.text = reward.Count.ToNumberString();
		grade.gameObject.SetActive( false );
		// The lock is the only visible sign that storage lacks room. The popup computes isEnough
		// against the total for the whole mail, not for this item alone.
		storageLock.gameObject.SetActive( !isEnough );

		slotType   = multiSlotType.STUFF;
		this.reward = reward;
	}

	public void UpdateViewEquipment( RewardItem reward )
	{
		iconTexture.mainTexture = ResourceHelper.GetEquipmentIconTextureById( reward.ItemRef );
		count.text = reward.Count.ToNumberString();
		// Equipment is the only type whose update does not hide the grade sprite; the grade comes
		// from the blueprint equipment table, keyed by ItemRef.
		grade.SetEquipmentGrade(BlueprintStorage.Instance.Tables.Equipment[reward.ItemRef].Grade);
		storageLock.gameObject.SetActive(false);

		slotType   = multiSlotType.EQUIPMENT;
		this.reward = reward;
	}

	public void UpdateViewFurniture( RewardItem reward )
	{
		iconTexture.mainTexture = ResourceHelper.GetFurnitureIconTextureById( reward.ItemRef );
		count.text = reward.Count.ToNumberString();
		grade.gameObject.SetActive( false );
		storageLock.gameObject.SetActive( false );

		slotType   = multiSlotType.FURNITURE;
		this.reward = reward;
	}

	public void UpdateViewArtifact( RewardItem reward )
	{
		iconTexture.mainTexture = ResourceHelper.GetFieldDecoIconTextureById( reward.ItemRef );
		count.text = reward.Count.ToNumberString();
		grade.gameObject.SetActive( false );
		storageLock.gameObject.SetActive( false );

		slotType    = multiSlotType.ARTIFACT;
		this.reward = reward;
	}

	public void UpdateViewSpecialty( RewardItem reward )
	{
		iconTexture.mainTexture = ResourceHelper.GetSpecialtyTextureById(reward.ItemRef);
		count.text = reward.Count.ToNumberString();
		grade.gameObject.SetActive(false);
		storageLock.gameObject.SetActive(false);

		slotType = multiSlotType.SPECIALTY;
		this.reward = reward;
	}

	public void UpdateViewTicket(RewardItem reward)
	{
		iconTexture.mainTexture = ResourceHelper.GetTicketIconTextureById(reward.ItemRef);
		count.text = reward.Count.ToNumberString();
		grade.gameObject.SetActive(false);
		storageLock.gameObject.SetActive(false);

		slotType = multiSlotType.TICKET;
		this.reward = reward;
	}

	public void EffectChidlSlot()
	{
		// Each slot type maps to its own effect call. Currencies pass the stored amount and items
		// pass the stored RewardItem, so the matching UpdateView method must have run first.
		switch (slotType)
		{
			case multiSlotType.COIN		:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectCoin(transform, rewardValue);
				break;
			case multiSlotType.CRYSTAL	:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectCrystal(transform, rewardValue);
				break;
			case multiSlotType.HEART	:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectHeart(transform, rewardValue);
				break;
			case multiSlotType.STUFF:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectStuff(transform, reward, 0);
				break;
			case multiSlotType.EQUIPMENT:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectEquip(transform, reward, 0);
				break;
			case multiSlotType.FURNITURE:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectFurniture(transform, reward, 0);
				break;
			case multiSlotType.ARTIFACT	:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectArtifact(transform, reward, 0);
				break;
			case multiSlotType.SPECIALTY:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectSpecialty(transform, reward, 0);
				break;
			case multiSlotType.TICKET:
				ManagerBase<AssetChangesetManager>.Instance.PlayRewardEffectTicket(transform, reward, 0);
				break;
		}
	}

	public void OnPressSlot()
	{
		// Any open storage tooltip is hidden first so that pressing another slot reopens it with
		// this slot's item; OnReleaseSlot does not hide it.
		if (ManagerBase<WidgetManager>.Instance.IsWidgetActive ("Tooltip Storage Item")) {
			ManagerBase<WidgetManager>.Instance.HideWidget ("Tooltip Storage Item");
		}

		// Coin, crystal and heart have no case, so pressing them only closes the storage tooltip.
		// Stuff, furniture and ticket share the storage tooltip with different storage types,
		// equipment uses its own tooltip, and artifact and specialty share the prop-action tooltip
		// with different identifier types.
		switch (slotType)
		{
			case multiSlotType.STUFF:
				(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(reward.ItemRef, transform, StorageType.Stuff, true);
				break;
			case multiSlotType.FURNITURE:
				(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(reward.ItemRef, transform, StorageType.Furniture, true);
				break;
			case multiSlotType.EQUIPMENT:
				(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Equipment") as TooltipEquipment).UpdateView(reward.ItemRef, transform, TooltipEquipment.ActionMode.None, false);
				break;
			case multiSlotType.ARTIFACT	:
				(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(reward.ItemRef, transform, IdentifierType.FieldDeco, true);
				break;
			case multiSlotType.SPECIALTY:
				(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Prop Action") as TooltipPropAction).UpdateView(reward.ItemRef, transform, IdentifierType.SpecialtyMaker, true);
				break;
			case multiSlotType.TICKET:
				(ManagerBase<WidgetManager>.Instance.ShowWidget("Tooltip Storage Item") as TooltipStorageItem).UpdateView(reward.ItemRef, transform, StorageType.Ticket, true);
				break;
		}	
	}

	public void OnReleaseSlot()
	{
		// Only these two tooltips close on release; the storage item tooltip stays open until the
		// next press.
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Prop Action");
		ManagerBase<WidgetManager>.Instance.HideWidget("Tooltip Equipment");
	}
}
