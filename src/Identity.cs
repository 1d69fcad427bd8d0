using UnityEngine;

/// <summary>
/// Who a scene object is: its instance id (kind and number) and, for objects built from a
/// blueprint row, that row's id.
/// </summary>
public class Identity : MonoBehaviour
{
    public InstanceID instanceID;
    public int refID;

    /// <summary>
    /// The name shown to the player: an avatar's nickname, an NPC's localized name, and the object
    /// name for anything else (or when the data is not found).
    /// </summary>
    public string GetUIName()
    {
        if (instanceID.idType == IdentifierType.Avatar)
        {
            AvatarData avatar = AvatarManager.Instance.GetAvatar(instanceID.id);
            if (avatar != null)
            {
                return avatar.Nickname;
            }
        }
        else if (instanceID.idType == IdentifierType.Npc)
        {
            QuavaRix.Blueprint.Npc npc = BlueprintStorage.Instance.Tables.Npc[refID];
            if (npc != null)
            {
                return npc.L10N().ExtName;
            }
        }
        return name;
    }
}
