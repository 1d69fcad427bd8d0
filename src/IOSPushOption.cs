/// <summary>
/// A local notification: when it fires, either a number of seconds from now or a date and time,
/// and its text. AndroidPushOption adds the Android fields.
/// </summary>
public class IOSPushOption
{
	private int mAfterTimeSecond;

	private int mYear;

	private int mMonth;

	private int mDay;

	private int mHours;

	private int mMinute;

	private string mContent;

	public int AfterTimeSecond
	{
		get
		{
			return this.mAfterTimeSecond;
		}
		set
		{
			this.mAfterTimeSecond = value;
		}
	}

	public int Year
	{
		get
		{
			return this.mYear;
		}
		set
		{
			this.mYear = value;
		}
	}

	public int Month
	{
		get
		{
			return this.mMonth;
		}
		set
		{
			this.mMonth = value;
		}
	}

	public int Day
	{
		get
		{
			return this.mDay;
		}
		set
		{
			this.mDay = value;
		}
	}

	public int Hours
	{
		get
		{
			return this.mHours;
		}
		set
		{
			this.mHours = value;
		}
	}

	public int Minute
	{
		get
		{
			return this.mMinute;
		}
		set
		{
			this.mMinute = value;
		}
	}

	public string Content
	{
		get
		{
			return this.mContent;
		}
		set
		{
			this.mContent = value;
		}
	}
}
