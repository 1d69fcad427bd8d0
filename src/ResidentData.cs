/*
 * Builds a client-side resident profile from a server Resident: identity, level, greeting, social
 * counts and an appearance assembled from outfit references. A resident whose AvatarId is -1 has
 * its level, name and whole appearance replaced from a fixed Npc blueprint row. Afterwards, only
 * the nickname and level change through the two setter methods.
 */
using System;
using QuavaRix;
using QuavaRix.Blueprint;


public class ResidentData
{
    /// <summary>
    /// The private parameterless constructor means outside code must go through the Resident-based
    /// one.
    /// </summary>
    private ResidentData()
    {
    }

    public ResidentData(QuavaRix.Resident resident)
    {
        ID = resident.AvatarId;
        Level = resident.LevelPoint;
        Nickname = resident.Nickname;
        Greeting = resident.Greeting;
        GameFriendCount = resident.GameFriendCount;
        FollowerCount = resident.FollowerCount;
        // FameRef is not taken from the resident and always starts at 0.
        FameRef = 0;
        // Initialize runs before Gender and the equipment are set, so those values layer on top of
        // its defaults.
        Appearence = new CharacterAppearenceData();
        Appearence.Initialize();

        Appearence.Gender = resident.Gender;

        // With no Outfit, the appearance keeps its Initialize defaults apart from Gender.
        if (resident.Outfit != null)
        {
            Appearence.SetEquipment(resident.Outfit.HairRef);
            Appearence.SetEquipment(resident.Outfit.FaceRef);
            Appearence.SetEquipment(resident.Outfit.BodyRef);
            Appearence.SetEquipment(resident.Outfit.BodyAccRef);
            Appearence.SetEquipment(resident.Outfit.HeadAccRef);
            Appearence.SetHairColor(resident.Outfit.HairColorRef);
            Appearence.SetSkinColor(resident.Outfit.SkinColorRef);
        }

        // This block runs after the outfit block, so its Npc row 2007 values overwrite any outfit
        // that was applied. Level is forced to 60 and the nickname comes from that row's localized
        // ExtName.
        if (resident.AvatarId == -1L)
        {
            var npcNamaEarth = BlueprintStorage.Instance.Tables.Npc[2007];

            Level = 60;
            Nickname = npcNamaEarth.L10N().ExtName;

            Appearence.SetEquipment(npcNamaEarth.Hair);
            Appearence.SetEquipment(npcNamaEarth.Face);
            Appearence.SetEquipment(npcNamaEarth.Body);
            Appearence.SetEquipment(npcNamaEarth.BodyAcc);
            Appearence.SetEquipment(npcNamaEarth.HeadAcc);
            Appearence.SetHairColor(npcNamaEarth.HairColorID);
            Appearence.SetSkinColor(npcNamaEarth.SkinColorID);
        }

    }

    public long ID { get; set; }
    public int Level { get; set; }
    public string Nickname { get; set; }
    public string Greeting { get; set; }
    public Int16 GameFriendCount { get; set; }
    public Int16 FollowerCount { get; set; }

    public int FameRef { get; set; }
    public CharacterAppearenceData Appearence { get; set; }

    public void ChangeNickname(string newName)
    {
        Nickname = newName;
    }

    public void ChangeLevelPoint(int newPoint)
    {
        Level = newPoint;
    }
}
