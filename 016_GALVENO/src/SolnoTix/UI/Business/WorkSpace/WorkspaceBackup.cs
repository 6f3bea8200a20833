/*
 * A workspace backup whose key ends in an underscore and a DateTime tick count. The workspace name
 * and a display name are derived from that key.
 */
#region using

using System;

#endregion

namespace SolnoTix.UI.Business.WorkSpace
{
    public class WorkspaceBackup : WorkspaceInfoBase
    {
        public string Key { get; set; }
        public string WorkspaceName { get; set; }

        public WorkspaceBackup(string key)
        {
            Key = key;
            // Splits at the last underscore, so key A_B_123 gives WorkspaceName A_B and parses 123
            // as ticks.
            int sep = Key.LastIndexOf('_');
            string[] splitStrs = sep < 0 ? new[] { Key } : new[] { Key.Substring(0, sep), Key.Substring(sep + 1) };
            DateTime date = new DateTime(long.Parse(splitStrs[1].Trim()));
            Name = string.Format("{0} - {1:d} {1:t}", splitStrs[0], date);
            WorkspaceName = splitStrs[0];
        }
    }
}
