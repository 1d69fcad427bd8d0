/// <summary>
/// Pairs a product id with a paid flag. The one-argument constructor leaves the flag false, and
/// both values stay writable afterwards.
/// </summary>
public class GoogleProductItem
{
	private string productId;

	private bool isPaidItem;

	public GoogleProductItem(string productId, bool isPaidItem)
	{
		this.productId = productId;
		this.isPaidItem = isPaidItem;
	}

	public GoogleProductItem(string productId)
	{
		this.productId = productId;
	}

	public string ProductId
	{
		get
		{
			return this.productId;
		}
		set
		{
			this.productId = value;
		}
	}

	public bool IsPaidItem
	{
		get
		{
			return this.isPaidItem;
		}
		set
		{
			this.isPaidItem = value;
		}
	}
}
