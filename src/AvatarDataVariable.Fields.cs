/// <summary>
/// The state of AvatarDataVariable that its other half reads.
/// </summary>
public partial class AvatarDataVariable
{
    private MyAvatarData avatarData;
}
