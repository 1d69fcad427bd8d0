namespace QuavaRix
{
	public static class ExchangeCalc
	{
		/// <summary>
		/// Crystals needed to cover a coin amount, rounding up. Zero or negative inputs give 0; any
		/// positive amount costs at least 1.
		/// </summary>
		public static int CoinToCrystal(int coin, int coinPerCrystal)
		{
			if ((coin > 0) && (coinPerCrystal > 0))
			{
				if (coin > coinPerCrystal)
				{
					// Always adds one, so exact multiples round up too: 250/100 gives 3, and
					// 200/100 also gives 3.
					return (coin / coinPerCrystal + 1);
				}
				else
				{
					return 1;
				}
			}
			return 0;
		}
	}
}
