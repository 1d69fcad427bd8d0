using BehaviorTree;

/// <summary>
/// The local player's character for scripts. It is looked up on each use, so it stays valid
/// after the avatar is spawned again.
/// </summary>
public class LocalUserCharacterVariable : BlackboardVariableBase
{
    public LocalUserCharacterVariable() : base(BComplexType.Character)
    {
    }

    CharacterVariable Current()
    {
        var avatar = ManagerBase<AvatarManager>.Instance.GetMyAvatar();
        return new CharacterVariable(avatar.Identity, avatar.Character);
    }

    public override IBValue GetProperty(string property)
    {
        return Current().GetProperty(property);
    }

    public override MethodResult CallMethod(Blackboard blackboard, string method, ref IBValue returnVal, params IBValue[] parameters)
    {
        return Current().CallMethod(blackboard, method, ref returnVal, parameters);
    }
}
