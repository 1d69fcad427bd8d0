/*
 * Exp setter stamps ExpChangedAt while FxExp has no timestamp; ResetFX copies Exp and MaxExp into
 * their Fx counterparts.
 */
using System;

public class AvatarStatData
{
	private int _exp;

	private int _fxExp;

	public int MaxExp
	{
		get;
		set;
	}

	public int FxMaxExp
	{
		get;
		set;
	}

	public int Exp
	{
		get
		{
			return _exp;
		}
		set
		{
			_exp = value;
			ExpChangedAt = DateTime.Now;
		}
	}

	public int FxExp
	{
		get
		{
			return _fxExp;
		}
		set
		{
			_fxExp = value;
		}
	}

	public DateTime ExpChangedAt
	{
		get;
		private set;
	}

	public void ResetFX()
	{
		_fxExp = Exp;
		FxMaxExp = MaxExp;
	}
}
