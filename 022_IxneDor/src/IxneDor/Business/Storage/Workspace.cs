using System.Linq;
using IxneDor.Collections;

namespace IxneDor.Business.Storage
{
    /// <summary>
    /// A saved arrangement of the application: the docking layout and the state of each view, keyed
    /// by the view's type and id. Stored as XML.
    /// </summary>
    public class Workspace
    {
        /// <summary>
        /// Initializes an empty workspace.
        /// </summary>
        public Workspace()
        {
            this.States = new SerializableDictionary<string, object>();
        }

        /// <summary>
        /// Gets or sets whether this is one of the workspaces the application ships.
        /// </summary>
        public bool IsSystem { get; set; }

        /// <summary>
        /// Gets or sets the docking layout; null when none was saved.
        /// </summary>
        public byte[] LayoutState { get; set; }

        /// <summary>
        /// Gets or sets the view states by key.
        /// </summary>
        public SerializableDictionary<string, object> States { get; set; }

        /// <summary>
        /// Returns the state saved under the key; null when there is none.
        /// </summary>
        public object GetState(string key)
        {
            object state;
            return key != null && this.States.TryGetValue(key, out state) ? state : null;
        }

        /// <summary>
        /// Saves the state under the key, replacing the one saved before.
        /// </summary>
        public void SetState(string key, object state)
        {
            this.States[key] = state;
        }

        /// <summary>
        /// Returns the states whose keys start with the key (the states of every view of one type).
        /// </summary>
        public object[] GetStatesByKey(string key)
        {
            return this.States.Keys
                .Where(e => e.StartsWith(key, System.StringComparison.Ordinal))
                .Select(e => this.States[e])
                .ToArray();
        }
    }
}
