using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// Holds until the player character is in State (a CharacterState name).
    /// </summary>
    public class WaitForCharacterStateNode : Node
    {
        public string State { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            State = Attr(xml, "State", string.Empty);
        }
    }
}
