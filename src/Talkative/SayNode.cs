using BehaviorTree;

namespace Talkative
{
    /// <summary>
    /// A line of the full-screen talk: its Text (a dialog string key or an expression) is handed to
    /// the caller, which shows it and waits for the player.
    /// </summary>
    public class SayNode : Node
    {
        public string Text { get; private set; }

        protected override void Read(XMLReader.Node xml)
        {
            Text = Attr(xml, "Text", string.Empty);
        }
    }
}
