/*
 * Accumulates what a harvest or reward is expected to add: summed quantities and experience per
 * stuff reference id for silo and barn items, plus running coin, crystal and heart deltas. The Add
 * methods merge into dictionaries, and the Get methods total them back up. The two Eliminate
 * methods take a list of pending silo or barn changes and subtract what the basket already holds,
 * returning only the part of each change the basket does not cover. Clear empties the four
 * dictionaries but leaves the coin, crystal and heart totals as they are.
 */
using QuavaRix;
using System.Collections.Generic;
using UnityEngine;

public class AssetBasketData
{
	/// <summary>
	/// Running sum of every AddCoin delta; negative deltas lower it, so it can go below zero.
	/// </summary>
	private int coin;

	private int crystal;

	private int heart;

	/// <summary>
	/// Stuff reference id mapped to summed quantity; AddSiloItem does not check the sign, so an
	/// entry can be negative.
	/// </summary>
	private Dictionary<int, int> siloItems = new Dictionary<int, int>();

	private Dictionary<int, int> barnItems = new Dictionary<int, int>();

	/// <summary>
	/// Stuff reference id mapped to accumulated experience; only calls with a positive quantity
	/// write here.
	/// </summary>
	private Dictionary<int, int> itemExps = new Dictionary<int, int>();

	private Dictionary<int, int> skillExps = new Dictionary<int, int>();

	/// <summary>
	/// A repeated id accumulates rather than replacing, e.g. adding 3 and then 2 for the same id
	/// stores 5.
	/// </summary>
	public void AddSiloItem(int stuffRefID, int qty)
	{
		if (siloItems.ContainsKey(stuffRefID))
		{
			siloItems[stuffRefID] += qty;
		}
		else
		{
			siloItems.Add(stuffRefID, qty);
		}
	}

	public void AddBarnItem(int stuffRefID, int qty)
	{
		if (barnItems.ContainsKey(stuffRefID))
		{
			barnItems[stuffRefID] += qty;
		}
		else
		{
			barnItems.Add(stuffRefID, qty);
		}
	}

	/// <summary>
	/// Looks up the item's base Exp, scales it by boostRatio in thousandths, rounds up per item and
	/// then multiplies by qty. Example: base 7 and boostRatio 150 give 7 × 1.15 = 8.05, rounded up
	/// to 9; with qty 4 the result is 36. A qty of zero or less returns 0 and records nothing.
	/// </summary>
	public int AddExp(int stuffRefID, int qty, int boostRatio = 0)
	{
		int exp = 0;
		if (qty > 0)
		{
			exp = Mathf.CeilToInt((float)BlueprintStorage.Instance.Tables.Stuff[stuffRefID].Exp * (1f + (float)boostRatio / 1000f)) * qty;
			if (itemExps.ContainsKey(stuffRefID))
			{
				itemExps[stuffRefID] += exp;
			}
			else
			{
				itemExps.Add(stuffRefID, exp);
			}
		}
		return exp;
	}

	/// <summary>
	/// Works like AddExp but with no boost and no rounding: base Exp × qty, with 0 returned and
	/// nothing stored when qty is zero or less.
	/// </summary>
	public int AddSkillExp(int stuffRefID, int qty)
	{
		int exp = 0;
		if (qty > 0)
		{
			exp = BlueprintStorage.Instance.Tables.Stuff[stuffRefID].Exp * qty;
			if (skillExps.ContainsKey(stuffRefID))
			{
				skillExps[stuffRefID] += exp;
			}
			else
			{
				skillExps.Add(stuffRefID, exp);
			}
		}
		return exp;
	}

	public void AddCoin(int coinDelta)
	{
		coin += coinDelta;
	}

	public int GetCoinDelta()
	{
		return coin;
	}

	public void AddCrystal(int crystalDelta)
	{
		crystal += crystalDelta;
	}

	public int GetCrystalDelta()
	{
		return crystal;
	}

	public void AddHeart(int heartDelta)
	{
		heart += heartDelta;
	}

	public int GetHeartDelta()
	{
		return heart;
	}

	/// <summary>
	/// Totals every silo entry across all ids; negative entries reduce the total.
	/// </summary>
	public int GetSiloItemCount()
	{
		int count = 0;
		foreach (KeyValuePair<int, int> siloItem in siloItems)
		{
			count += siloItem.Value;
		}
		return count;
	}

	public int GetBarnItemCount()
	{
		int count = 0;
		foreach (KeyValuePair<int, int> barnItem in barnItems)
		{
			count += barnItem.Value;
		}
		return count;
	}

	/// <summary>
	/// 수확1. 일부가 창고에서 나가버린 상태
	/// </summary>
	public List<BarnChangeBase> EliminateBarnItemsFrom(List<BarnChangeBase> changes)
	{
		// Works on a copy, so the basket's own counts stay unchanged and every call starts from
		// the same amounts. A positive change meets a positive holding: the smaller of the two is
		// consumed and only the remainder is emitted. Example: held 3 and delta 5 emit a delta of
		// 2, and a later delta 4 for the same ref finds 0 held and passes through unchanged. A
		// change with a null count is dropped. A change whose sign differs from the holding, or
		// whose ref is absent, is kept as the same object.
		Dictionary<int, int> dictionary = new Dictionary<int, int>(barnItems);
		List<BarnChangeBase> list = new List<BarnChangeBase>();
		foreach (BarnChangeBase change in changes)
		{
			if (change.BarnItemChangeCount == null)
			{
				continue;
			}
			int barnItemRef = change.BarnItemChangeCount.BarnItemRef;
			if (change.BarnItemChangeCount.DeltaItemCount > 0 && dictionary.ContainsKey(barnItemRef) && dictionary[barnItemRef] > 0)
			{
				int held = dictionary[barnItemRef];
				int consumed = Mathf.Min(held, change.BarnItemChangeCount.DeltaItemCount);
				dictionary[barnItemRef] -= consumed;
				if (consumed < change.BarnItemChangeCount.DeltaItemCount)
				{
					list.Add(new BarnChangeBase
					{
						BarnItemChangeCount = new BarnItemChangeCount
						{
							BarnItemRef = change.BarnItemChangeCount.BarnItemRef,
							DeltaItemCount = (short)(change.BarnItemChangeCount.DeltaItemCount - consumed)
						}
					});
				}
				continue;
			}
			if (change.BarnItemChangeCount.DeltaItemCount < 0 && dictionary.ContainsKey(barnItemRef) && dictionary[barnItemRef] < 0)
			{
				int held = dictionary[barnItemRef];
				// Both values are negative here, so Max picks the one nearer zero. Example: held
				// -2 and delta -5 give consumed -2, the holding becomes 0, and a delta of -3 is
				// emitted.
				int consumed = Mathf.Max(held, change.BarnItemChangeCount.DeltaItemCount);
				dictionary[barnItemRef] -= consumed;
				if (consumed > change.BarnItemChangeCount.DeltaItemCount)
				{
					list.Add(new BarnChangeBase
					{
						BarnItemChangeCount = new BarnItemChangeCount
						{
							BarnItemRef = change.BarnItemChangeCount.BarnItemRef,
							DeltaItemCount = (short)(change.BarnItemChangeCount.DeltaItemCount - consumed)
						}
					});
				}
				continue;
			}
			list.Add(change);
		}
		return list;
	}

	/// <summary>
	/// Sums the barn and silo quantities for one id; an id missing from both returns 0.
	/// </summary>
	public int GetItemCount(int itemRefId)
	{
		int count = 0;
		count += ((!barnItems.ContainsKey(itemRefId)) ? 0 : barnItems[itemRefId]);
		return count + ((!siloItems.ContainsKey(itemRefId)) ? 0 : siloItems[itemRefId]);
	}

	/// <summary>
	/// Adds up the experience of every item entry recorded by AddExp.
	/// </summary>
	public int GetExp()
	{
		int exp = 0;
		foreach (KeyValuePair<int, int> itemExp in itemExps)
		{
			exp += itemExp.Value;
		}
		return exp;
	}

	public int GetSkillExp()
	{
		int exp = 0;
		foreach (KeyValuePair<int, int> skillExp in skillExps)
		{
			exp += skillExp.Value;
		}
		return exp;
	}

	/// <summary>
	/// 수확2. 일부가 창고에서 나가버린 상태
	/// </summary>
	public List<SiloChangeBase> EliminateSiloItemsFrom(List<SiloChangeBase> changes)
	{
		// Same rules as EliminateBarnItemsFrom, applied to silo changes against a copy of
		// siloItems.
		Dictionary<int, int> dictionary = new Dictionary<int, int>(siloItems);
		List<SiloChangeBase> list = new List<SiloChangeBase>();
		foreach (SiloChangeBase change in changes)
		{
			if (change.SiloItemChangeCount == null)
			{
				continue;
			}
			int siloItemRef = change.SiloItemChangeCount.SiloItemRef;
			if (change.SiloItemChangeCount.DeltaItemCount > 0 && dictionary.ContainsKey(siloItemRef) && dictionary[siloItemRef] > 0)
			{
				int held = dictionary[siloItemRef];
				int consumed = Mathf.Min(held, change.SiloItemChangeCount.DeltaItemCount);
				dictionary[siloItemRef] -= consumed;
				if (consumed < change.SiloItemChangeCount.DeltaItemCount)
				{
					list.Add(new SiloChangeBase
					{
						SiloItemChangeCount = new SiloItemChangeCount
						{
							SiloItemRef = change.SiloItemChangeCount.SiloItemRef,
							DeltaItemCount = (short)(change.SiloItemChangeCount.DeltaItemCount - consumed)
						}
					});
				}
				continue;
			}
			if (change.SiloItemChangeCount.DeltaItemCount < 0 && dictionary.ContainsKey(siloItemRef) && dictionary[siloItemRef] < 0)
			{
				int held = dictionary[siloItemRef];
				int consumed = Mathf.Max(held, change.SiloItemChangeCount.DeltaItemCount);
				dictionary[siloItemRef] -= consumed;
				if (consumed > change.SiloItemChangeCount.DeltaItemCount)
				{
					list.Add(new SiloChangeBase
					{
						SiloItemChangeCount = new SiloItemChangeCount
						{
							SiloItemRef = change.SiloItemChangeCount.SiloItemRef,
							DeltaItemCount = (short)(change.SiloItemChangeCount.DeltaItemCount - consumed)
						}
					});
				}
				continue;
			}
			list.Add(change);
		}
		return list;
	}

	/// <summary>
	/// The coin, crystal and heart fields are not reset here.
	/// </summary>
	public void Clear()
	{
		barnItems.Clear();
		siloItems.Clear();
		itemExps.Clear();
		skillExps.Clear();
	}
}
