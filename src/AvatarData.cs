/*
 * Holds one avatar's identity, level, stat, appearance and position state. Set fills the profile
 * from a nickname, outfit and level record. Reposition and SavePosition overwrite parts of
 * Position, from explicit values or from a live character.
 */
using System;
using QuavaRix;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class AvatarData
{
    /// <summary>
    /// LocalPosition is a struct held in a field, so statements such as Position.x = … modify it in
    /// place; if this were a property, those member assignments would not compile.
    /// </summary>
    public LocalPosition Position = new LocalPosition();

    /// <summary>
    /// Appearence and Stat are created here so that Set can write into them directly.
    /// </summary>
    public AvatarData()
    {
        this.Appearence = new AvatarAppearenceData();
        this.Stat = new AvatarStatData();
        this.Position = new LocalPosition();
    }

    public long ID { get; set; }
    public string Nickname { get; set; }
    public long HomeTownID { get; private set; }
    public AvatarAppearenceData Appearence { get; private set; }
    public int Level { get; set; }
    public int FXLevel { get; set; }
    public int RewardLevel { get; set; }
    public AvatarStatData Stat { get; private set; }
    public string GuildName { get; set; }
    public int FameRef { get; set; }
    public bool IsNew { get; set; }
    public bool PositionAsFollower { get; set; }
    public bool PositionChanged { get; set; }
    public NetMode NetMode { get; set; }
    public Identity Identity { get; set; }
    public CharacterBase Character { get; set; }
    public GameObject InactiveObject { get; set; }
    public AgentLocation SpawnLoc { get; set; }
    public WarpContext WarpCtx { get; set; }
    public int HouseInteriorRef { get; set; }

    /// <summary>
    /// A null or empty nickname becomes an empty string; otherwise it is trimmed. When level is
    /// null, Level, RewardLevel and the Stat values keep their previous contents. MaxExp is read
    /// from the UserLevel table for the new Level. The outfit argument is required, because its
    /// references are read for the five equipment slots and the two colors.
    /// </summary>
    public void Set(long homeTownID, string nickname, QuavaRix.Blueprint.Gender gender, AvatarOutfit outfit, AvatarLevel level, string guildName, int fameRef)
    {
        this.HomeTownID = homeTownID;
        this.Nickname = string.Empty;

        if (!string.IsNullOrEmpty(nickname))
        {
            this.Nickname = nickname.Trim();
        }
        if (level != null)
        {
            this.Level = level.Level;
            this.RewardLevel = level.RewardLevel;
            this.Stat.Exp = level.Exp;
            this.Stat.MaxExp = BlueprintStorage.Instance.Tables.UserLevel[Level].Exp;
        }
        this.GuildName = guildName;
        this.FameRef = fameRef;

        // Initialize runs before gender, equipment and colors are applied.
        this.Appearence.Initialize();
        this.Appearence.Gender = gender;
        this.Appearence.SetEquipment(outfit.HairRef);
        this.Appearence.SetEquipment(outfit.FaceRef);
        this.Appearence.SetEquipment(outfit.BodyRef);
        this.Appearence.SetEquipment(outfit.BodyAccRef);
        this.Appearence.SetEquipment(outfit.HeadAccRef);
        this.Appearence.SetHairColor(outfit.HairColorRef);
        this.Appearence.SetSkinColor(outfit.SkinColorRef);
    }

    /// <summary>
    /// The z component of pos is stored as height; angle is left unchanged.
    /// </summary>
    public void Reposition(bool positionAsFollower, bool positionChanged, InstanceID interiorID, Vector3 pos)
    {
        this.PositionAsFollower = positionAsFollower;
        this.PositionChanged = positionChanged;
        this.Position.interiorID = interiorID;
        this.Position.x = pos.x;
        this.Position.y = pos.y;
        this.Position.height = pos.z;
    }

    /// <summary>
    /// Unlike Reposition, this also copies the character's current angle.
    /// </summary>
    public void SavePosition(CharacterBase character, InstanceID interiorID)
    {
        this.Position.interiorID = interiorID;
        this.Position.x = character.currentPosition.x;
        this.Position.y = character.currentPosition.y;
        this.Position.height = character.currentHeight;
        this.Position.angle = character.currentAngle;
    }
}
