/// <summary>
/// The state of CharacterVariable that its other half reads.
/// </summary>
public partial class CharacterVariable
{
    private Identity identity;
    private CharacterBase character;
    private NPC npc;
}
