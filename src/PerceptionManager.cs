using UnityEngine;

/// <summary>
/// Keeps the characters around the player character: the NPCs and visiting friends that are shown
/// on the same side (outdoor or indoor) within PerceptionRange, refreshed every update.
/// </summary>
public class PerceptionManager : ManagerBase<PerceptionManager>, IUpdatable
{
    /// <summary>
    /// Logic-space distance within which a character counts as peripheral.
    /// </summary>
    public const float PerceptionRange = 5f;

    private readonly BetterList<CharacterBase> peripheralCharacters = new BetterList<CharacterBase>();

    public BetterList<CharacterBase> PeripheralCharacters
    {
        get { return peripheralCharacters; }
    }

    public override void UnloadTown()
    {
        peripheralCharacters.Clear();
    }

    public void Update()
    {
        peripheralCharacters.Clear();

        PlayerCharacter player = ManagerBase<AvatarManager>.Instance.GetPlayerCharacter();
        if (player == null)
        {
            return;
        }

        // The NPC list exists once NPCManager has started in the town scene.
        if (ManagerBase<NPCManager>.Instance.GetNPCList() != null)
        {
            foreach (NPC npc in ManagerBase<NPCManager>.Instance.GetNPCList())
            {
                AddIfNear(player, npc);
            }
        }

        foreach (AvatarData friend in ManagerBase<AvatarManager>.Instance.GetOnlineFriends())
        {
            AddIfNear(player, friend.Character);
        }
    }

    private void AddIfNear(PlayerCharacter player, CharacterBase chara)
    {
        if (chara == null || chara == player || !chara.gameObject.activeSelf || chara.isOutdoor != player.isOutdoor)
        {
            return;
        }

        if (Vector2.Distance(player.currentPosition, chara.currentPosition) <= PerceptionRange)
        {
            peripheralCharacters.Add(chara);
        }
    }
}
