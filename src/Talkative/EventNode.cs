using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// Asks the game for an action: ID names the request (REQ_...), Actor the NPC it concerns and
    /// Param its comma-separated parameter expressions.
    /// </summary>
    public class EventNode : Node
    {
        public string Actor { get; private set; }
        public string Param { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Actor = Attr(xml, "Actor", string.Empty);
            Param = Attr(xml, "Param", string.Empty);
        }
    }
}
