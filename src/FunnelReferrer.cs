/// <summary>
/// Carries campaign attribution values: a source plus an optional medium, term, content and name.
/// Source can only be set through a constructor because it has no setter, while the other four can
/// be changed afterwards.
/// </summary>
public class FunnelReferrer
{
	private string mCampaignSource;

	private string mCampaignMedium;

	private string mCampaignTerm;

	private string mCampaignContent;

	private string mCampaignName;

	/// <summary>
	/// Leaves medium, term, content and name null until they are set.
	/// </summary>
	public FunnelReferrer(string source)
	{
		this.mCampaignSource = source;
	}

	public FunnelReferrer(string source, string medium, string term, string content, string name)
	{
		this.mCampaignSource = source;
		this.mCampaignMedium = medium;
		this.mCampaignTerm = term;
		this.mCampaignContent = content;
		this.mCampaignName = name;
	}

	public string Source
	{
		get
		{
			return this.mCampaignSource;
		}
	}

	public string Medium
	{
		get
		{
			return this.mCampaignMedium;
		}
		set
		{
			this.mCampaignMedium = value;
		}
	}

	public string Term
	{
		get
		{
			return this.mCampaignTerm;
		}
		set
		{
			this.mCampaignTerm = value;
		}
	}

	public string Content
	{
		get
		{
			return this.mCampaignContent;
		}
		set
		{
			this.mCampaignContent = value;
		}
	}

	public string Name
	{
		get
		{
			return this.mCampaignName;
		}
		set
		{
			this.mCampaignName = value;
		}
	}
}
