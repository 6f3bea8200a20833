/*
 * Event data for a chart template rename, holding the old and the new name.
 */
using System;

namespace SolnoTix.UI.Business.Events
{
    public class ChartTemplateRenamedEventArgs : EventArgs
    {
        public string OldName { get; private set; }
        public string NewName { get; private set; }

        public ChartTemplateRenamedEventArgs(string oldName, string newName)
        {
            // Empty names are rejected too, with ArgumentNullException, so both names are
            // non-empty after construction.
            if (string.IsNullOrEmpty(oldName))
            {
                throw new ArgumentNullException(nameof(oldName));
            }

            if (string.IsNullOrEmpty(newName))
            {
                throw new ArgumentNullException(nameof(newName));
            }
            OldName = oldName;
            NewName = newName;
        }
    }
}
