using QuavaRix;
using System.Collections.Generic;

/// <summary>
/// 조작예정이던 Asset들의 Change 정보를 Skip해서 적용한다. 이후 다시 Skip 하지 않는 Change 정보들을 취합하여 통합하러 보낸다.
/// 보통 Asset 변화에 Exp, Coin, Crystal, Silo, Barn 등의 Asset 정보가 들어가면, 이 정보를 통해서 변화의 Relation를 판단한다.
/// 예를 들어 Silo와 Exp가 같이 변하는 경우, UserLevel의 변동을 UserLevelFx로 표현하지 않고, User의 Stat로 적용한다. 그리고 Silo의 변화를 SiloFx로 표현하여 분출한다.
/// 그리고 수확 연출이 보여진다.
/// Exp는 올바르지만, Silo가 올바르지 않은 경우 UserLevel의 ContiuneExp를 건너뛴다. 이 경우에는 연출은 보여지되, FXAsset 데이터는 보일 때 처리되는게 아니라
/// 사전에 처리되도록 한다.
/// 그런 방식으로 처리하기 위해서 외부에서 AssetArgs 데이터를 채워넣도록 한다.
/// </summary>
public class AssetArgs
{
	/// <summary>
	/// Becomes true once any Set overload receives a non-empty list and is never reset, so a later
	/// Set with null or an empty list does not make the args empty again.
	/// </summary>
	private bool notEmpty;

	public AssetArgs()
	{
	}

	public AssetBasketData AssetBasket
	{
		get;
		set;
	}

	public List<AvatarLevelChangeBase> Level
	{
		get;
		private set;
	}

	public List<AvatarMoneyChangeBase> Money
	{
		get;
		private set;
	}

	public List<FameChangeBase> Fame
	{
		get;
		private set;
	}

	public List<SiloChangeBase> Silos
	{
		get;
		private set;
	}

	public List<BarnChangeBase> Barns
	{
		get;
		private set;
	}

	public List<ClothCabinetChangeBase> ClothCabinets
	{
		get;
		private set;
	}

	public List<FurnitureChangeBase> Furnitures
	{
		get;
		private set;
	}

	public List<ArtifactChangeBase> Artifacts
	{
		get;
		private set;
	}

	public List<SpecialtyChangeBase> Specialties
	{
		get;
		private set;
	}

	public List<TicketChangeBase> Tickets
	{
		get;
		private set;
	}

	public List<SkillChangeBase> Skills
	{
		get;
		private set;
	}

	public List<ClothBagChangeBase> ClothBags
	{
		get;
		private set;
	}

	public long ExpFxID
	{
		get;
		private set;
	}

	public long CrystalFxID
	{
		get;
		private set;
	}

	public long CoinFxID
	{
		get;
		private set;
	}

	public long HeartFxID
	{
		get;
		private set;
	}

	public long BarnFxID
	{
		get;
		private set;
	}

	public long SiloFxID
	{
		get;
		private set;
	}

	public static AssetArgs New()
	{
		return new AssetArgs();
	}

	/// <summary>
	/// Storing the basket does not mark the args as non-empty, and neither do the Fx ID setters;
	/// only the change lists count for IsEmpty.
	/// </summary>
	public AssetArgs Set(AssetBasketData assetBasket)
	{
		AssetBasket = assetBasket;
		return this;
	}

	/// <summary>
	/// Each list overload keeps the reference it is given rather than a copy, and accepts null, so
	/// callers reading Level and the other lists must handle null.
	/// </summary>
	public AssetArgs Set(List<AvatarLevelChangeBase> levelChanges)
	{
		if (levelChanges != null && levelChanges.Count > 0)
		{
			notEmpty = true;
		}
		Level = levelChanges;
		return this;
	}

	public AssetArgs Set(List<AvatarMoneyChangeBase> moneyChanges)
	{
		if (moneyChanges != null && moneyChanges.Count > 0)
		{
			notEmpty = true;
		}
		Money = moneyChanges;
		return this;
	}

	public AssetArgs Set(List<FameChangeBase> fameChanges)
	{
		if (fameChanges != null && fameChanges.Count > 0)
		{
			notEmpty = true;
		}
		Fame = fameChanges;
		return this;
	}

	public AssetArgs Set(List<SiloChangeBase> siloChanges)
	{
		if (siloChanges != null && siloChanges.Count > 0)
		{
			notEmpty = true;
		}
		Silos = siloChanges;
		return this;
	}

	public AssetArgs Set(List<BarnChangeBase> barnChanges)
	{
		if (barnChanges != null && barnChanges.Count > 0)
		{
			notEmpty = true;
		}
		Barns = barnChanges;
		return this;
	}

	public AssetArgs Set(List<ClothCabinetChangeBase> clothCabinetChanges)
	{
		if (clothCabinetChanges != null && clothCabinetChanges.Count > 0)
		{
			notEmpty = true;
		}
		ClothCabinets = clothCabinetChanges;
		return this;
	}

	public AssetArgs Set(List<FurnitureChangeBase> furnitureChanges)
	{
		if (furnitureChanges != null && furnitureChanges.Count > 0)
		{
			notEmpty = true;
		}
		Furnitures = furnitureChanges;
		return this;
	}

	public AssetArgs Set(List<ArtifactChangeBase> artifactChanges)
	{
		if (artifactChanges != null && artifactChanges.Count > 0)
		{
			notEmpty = true;
		}
		Artifacts = artifactChanges;
		return this;
	}

	public AssetArgs Set(List<SpecialtyChangeBase> specialtyChanges)
	{
		if (specialtyChanges != null && specialtyChanges.Count > 0)
		{
			notEmpty = true;
		}
		Specialties = specialtyChanges;
		return this;
	}

	public AssetArgs Set(List<TicketChangeBase> ticketChanges)
	{
		if (ticketChanges != null && ticketChanges.Count > 0)
		{
			notEmpty = true;
		}
		Tickets = ticketChanges;
		return this;
	}

	public AssetArgs Set(List<SkillChangeBase> skillChanges)
	{
		if (skillChanges != null && skillChanges.Count > 0)
		{
			notEmpty = true;
		}
		Skills = skillChanges;
		return this;
	}

	public AssetArgs Set(List<ClothBagChangeBase> clothBagChanges)
	{
		if (clothBagChanges != null && clothBagChanges.Count > 0)
		{
			notEmpty = true;
		}
		ClothBags = clothBagChanges;
		return this;
	}

	public AssetArgs SetExpFxID(long fxID)
	{
		ExpFxID = fxID;
		return this;
	}

	public AssetArgs SetCrystalFxID(long fxID)
	{
		CrystalFxID = fxID;
		return this;
	}

	public AssetArgs SetCoinFxID(long fxID)
	{
		CoinFxID = fxID;
		return this;
	}

	public AssetArgs SetHeartFxID(long fxID)
	{
		HeartFxID = fxID;
		return this;
	}

	public AssetArgs SetBarnFxID(long fxID)
	{
		BarnFxID = fxID;
		return this;
	}

	public AssetArgs SetSiloFxID(long fxID)
	{
		SiloFxID = fxID;
		return this;
	}

	/// <summary>
	/// True only when no Set overload ever received a non-empty list.
	/// </summary>
	public bool IsEmpty()
	{
		return !notEmpty;
	}
}
