/// <summary>
/// Holds the settings for one Android push notification as get/set properties, extending
/// IOSPushOption. Each property reads and writes its own field with no checks, so nulls and
/// negative numbers are stored as given.
/// </summary>
public class AndroidPushOption : IOSPushOption
{
	private string mTicker;

	private string mTitle;

	private string mImageResName;

	private string mGameLogoResName;

	private int mNotiType;

	/// <summary>
	/// Starts at -1 rather than 0, so an instance whose Category is never assigned reports -1.
	/// </summary>
	private int mCategory = -1;

	/// <summary>
	/// Also -1 until GroupId is set, while NotiType starts at 0 and the three flags start at false.
	/// </summary>
	private int mGroupId = -1;

	private bool mVibrateEnabled;

	private bool mRingingEnabled;

	private bool mIsPopup;

	public string Ticker
	{
		get
		{
			return this.mTicker;
		}
		set
		{
			this.mTicker = value;
		}
	}

	public string Title
	{
		get
		{
			return this.mTitle;
		}
		set
		{
			this.mTitle = value;
		}
	}

	public string ImageResName
	{
		get
		{
			return this.mImageResName;
		}
		set
		{
			this.mImageResName = value;
		}
	}

	public string GameLogoResName
	{
		get
		{
			return this.mGameLogoResName;
		}
		set
		{
			this.mGameLogoResName = value;
		}
	}

	public int NotiType
	{
		get
		{
			return this.mNotiType;
		}
		set
		{
			this.mNotiType = value;
		}
	}

	public int Category
	{
		get
		{
			return this.mCategory;
		}
		set
		{
			this.mCategory = value;
		}
	}

	public int GroupId
	{
		get
		{
			return this.mGroupId;
		}
		set
		{
			this.mGroupId = value;
		}
	}

	public bool VibrateEnabled
	{
		get
		{
			return this.mVibrateEnabled;
		}
		set
		{
			this.mVibrateEnabled = value;
		}
	}

	public bool RingingEnabled
	{
		get
		{
			return this.mRingingEnabled;
		}
		set
		{
			this.mRingingEnabled = value;
		}
	}

	public bool IsPopup
	{
		get
		{
			return this.mIsPopup;
		}
		set
		{
			this.mIsPopup = value;
		}
	}
}
