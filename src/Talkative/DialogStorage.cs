using System.Collections.Generic;

namespace Talkative
{
    /// <summary>
    /// The dialog resources read so far, by name.
    /// </summary>
    public class DialogStorage
    {
        private Dictionary<string, DialogResource> dialogs = new Dictionary<string, DialogResource>();

        protected DialogStorage()
        {
        }

        public bool Contains(string name)
        {
            return dialogs.ContainsKey(name);
        }

        public DialogResource GetDialog(string name)
        {
            DialogResource resource;
            return dialogs.TryGetValue(name, out resource) ? resource : null;
        }

        /// <summary>
        /// Reads a dialog file and keeps it under the name, replacing one read before.
        /// </summary>
        public DialogResource LoadFromString(string xml, string name)
        {
            DialogResource resource = new DialogResource(xml);
            dialogs[name] = resource;
            return resource;
        }

        public void Reset()
        {
            dialogs.Clear();
        }
    }
}
