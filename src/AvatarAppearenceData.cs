/// <summary>
/// Avatar appearance type that inherits all equipment, visibility and color handling from
/// CharacterAppearenceData unchanged.
/// </summary>
public class AvatarAppearenceData : CharacterAppearenceData
{
    public AvatarAppearenceData()
    {
    }
}
