/*
 * Holds a private achievement blueprint reference and an achievement state, which nothing here
 * reads.
 */
using QuavaRix;
using QuavaRix.Blueprint;

internal class AchieveData
{
	private QuavaRix.Blueprint.Achievement achievementRef;

	private AchievementState state;
}
