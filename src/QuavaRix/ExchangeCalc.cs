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
					// Adds one only when there is a remainder: 250/100 gives 3, and
					// 200/100 gives 2.
					return (coin / coinPerCrystal + ((coin % coinPerCrystal != 0) ? 1 : 0));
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
