/*
 * Holds the user name, conflict rule and folder types that a scheduled import saves and later
 * reads back.
 */
using GALVENO.Services.Storage;

namespace SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration
{
    public class ImportSettings
    {
        public string UserName { get; set; }
        public ConflictResolutionType ResolutionType { get; set; }
        public FolderType[] Items { get; set; }
    }
}
