/*
 * Links a store product identifier to a Payment table record and keeps the price and regional
 * details reported for that product. Set scans the Payment records and matches the Apple product
 * code on Apple and fake Apple store builds and the Google code on any other market. It then
 * stores the price. SetProductInfo adds country, currency and amount in a separate call.
 */
using QuavaRix.Blueprint;

public class PaymentData
{
    public PaymentData()
    {
    }

    public Payment PaymentRef { get; private set; }
    // InAppProduct.RegionalPrice[] 를 받아서 SDK에서 자동으로 나오는 정보
    public string Price { get; private set; }
    public string CountryCode { get; private set; }
    public string CurrencyCode { get; private set; }
    public string Amount { get; private set; }

    /// <summary>
    /// Every record is visited, so when several share the code, the last one matched wins.
    /// </summary>
    public bool Set(string productId, string price)
    {
        // prtductId 는 애플이나 구글에서 부여한 아이디
        foreach (var record in BlueprintStorage.Instance.Tables.Payment.Records)
        {
            switch (GameConfig.Build.MarketType)
            {
                case QuavaRix.MarketType.AppleAppStore:
                case QuavaRix.MarketType.FakeAppleAppStore:
                    if (record.Value.AppleProductCode.Equals(productId))
                    {
                        PaymentRef = record.Value;
                    }
                    break;

                default:
                    if (record.Value.GoogleProductCode.Equals(productId))
                    {
                        PaymentRef = record.Value;
                    }
                    break;
            }
        }

        // The price is stored even when no record matched.
        this.Price = price;

        // Returns false when no record has been matched.
        return (PaymentRef != null);
    }

    // extra 정보 -> DataManager.CompletePayment
    public void SetProductInfo(string countryCode, string currencyCode, string amount)
    {
        this.CountryCode = countryCode;
        this.CurrencyCode = currencyCode;
        this.Amount = amount;
    }
}
