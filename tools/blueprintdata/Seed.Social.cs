// Table records of the social jobs: friends, chat, letters, mail, the tutorial, settings.
using QuavaRix.Blueprint;

static partial class Program
{
    static partial void SeedSocial(BlueprintTables t)
    {
        // The NPC town that heads the friend list (FriendSlot.UpdateNpcTownView).
        t.Npc.Records[2007] = new Npc { ID = 2007, Name = "NPC_Mayor", Active = true };
        t.L10N.Npc.Records[2007] = new QuavaRix.Blueprint.L10N.Npc { ID = 2007, ExtName = "Mayor's Town" };

        // The friend list's alerts.
        t.L10N.UIString.Records["Alert_FriendCountMax"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_FriendCountMax", T = "Your friend list is full" };
        t.L10N.UIString.Records["Alert_Friend_Added"] = new QuavaRix.Blueprint.L10N.UIString { Name = "Alert_Friend_Added", T = "{0} is now your friend" };

        // The preferences that the settings' notification list shows (Push) or keeps elsewhere.
        foreach (AvatarPreferenceType type in System.Enum.GetValues(typeof(AvatarPreferenceType)))
            if (type != AvatarPreferenceType.Undefined)
                t.AvatarPreference.Records[type] = new AvatarPreference { Type = type, Push = type != AvatarPreferenceType.RaftHelp };
    }
}
