/*
 * Keeps the real coin, heart and crystal amounts alongside separate Fx copies, and each side
 * stamps its own time when a value is set. ResetFX copies the real values into the Fx fields
 * through the backing fields, so FxChangedAt is not updated by it.
 */
using System;

public class AvatarMoneyData
{
	private int _coin;

	private int _heart;

	private int _crystal;

	private int _fxCoin;

	private int _fxHeart;

	private int _fxCrystal;

	public int Coin
	{
		get
		{
			return _coin;
		}
		set
		{
			_coin = value;
			ChangedAt = DateTime.Now;
		}
	}

	public int Heart
	{
		get
		{
			return _heart;
		}
		set
		{
			_heart = value;
			ChangedAt = DateTime.Now;
		}
	}

	public int Crystal
	{
		get
		{
			return _crystal;
		}
		set
		{
			_crystal = value;
			ChangedAt = DateTime.Now;
		}
	}

	public int FxCoin
	{
		get
		{
			return _fxCoin;
		}
		set
		{
			_fxCoin = value;
			FxChangedAt = DateTime.Now;
		}
	}

	public int FxHeart
	{
		get
		{
			return _fxHeart;
		}
		set
		{
			_fxHeart = value;
			FxChangedAt = DateTime.Now;
		}
	}

	public int FxCrystal
	{
		get
		{
			return _fxCrystal;
		}
		set
		{
			_fxCrystal = value;
			FxChangedAt = DateTime.Now;
		}
	}

	public DateTime ChangedAt
	{
		get;
		private set;
	}

	public DateTime FxChangedAt
	{
		get;
		private set;
	}

	public void ResetFX()
	{
		_fxCoin = _coin;
		_fxHeart = _heart;
		_fxCrystal = _crystal;
	}
}
