/*
 * Reads cooldowns and count caps from BlueprintStorage's integer constants once, in the
 * constructor, and exposes them as read-only properties. Each constant name carries its unit, and
 * the cooldown is built with the matching TimeSpan factory: letter, pond fishing token and hand
 * cooldowns are in minutes, water and feed cooldowns in hours. BlueprintStorage must already hold
 * its constants when an instance is built, and an existing instance never sees later changes to
 * them.
 */
using System;

public class BlueprintConstants
{
	public BlueprintConstants()
	{
		// A stored 30 becomes 30 minutes here, while the same 30 for the water bucket constant
		// becomes 30 hours.
		LetterCoolTime = TimeSpan.FromMinutes(BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.LetterPaperCoolTime));
		MaxLetterCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.LetterPaperCountMax);

		WaterCoolTime = TimeSpan.FromHours(BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.FarmWaterBucketCoolTimeHour));
		MaxWaterCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.FarmWaterBucketCountMax);
		FeedCoolTime = TimeSpan.FromHours(BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.AquariumFishFeedCoolTimeHour));
		MaxFeedCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.AquariumFishFeedCountMax);
		PondFishingTokenCoolTime = TimeSpan.FromMinutes(BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.PondFishingTokenCoolTimeMinute));
		MaxPondFishingTokenCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.PondFishingTokenCountMax);

		MaxHandCount = BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.SpecialtyMakerHandCountMax);
		HandCoolTime = TimeSpan.FromMinutes(BlueprintStorage.Instance.GetConstantInt(QuavaRix.Blueprint.ConstantType.SpecialtyMakerHandCoolTimeMinute));
	}

	public int MaxLetterCount																{ get; private set; }
	public TimeSpan LetterCoolTime															{ get; private set; }
	
	public int MaxWaterCount																{ get; private set; }
	public TimeSpan WaterCoolTime															{ get; private set; }

	public int MaxFeedCount																	{ get; private set; }
	public TimeSpan FeedCoolTime															{ get; private set; }
	
	public int MaxPondFishingTokenCount														{ get; private set; }
	public TimeSpan PondFishingTokenCoolTime												{ get; private set; }

	public int MaxHandCount																	{ get; private set; }
	public TimeSpan HandCoolTime															{ get; private set; }

	public int GapartyCostTicketRef 														{ get; private set; }
	public int GapartyCostTicketMaxCount													{ get; private set; }
	public int GapartyJoinRewardTicket 														{ get; private set; }
	public int GapartyJoinRewardTicketCount 												{ get; private set; }
}
