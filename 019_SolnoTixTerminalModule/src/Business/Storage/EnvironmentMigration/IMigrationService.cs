/*
 * Moves a user's storage folders between environments as packages. It checks whether a package is
 * supported and exports the chosen folder types for a user. For import, a package is scheduled
 * together with a conflict rule, and ImportScheduledPackage then imports what was scheduled.
 */
using GALVENO.Services.Storage;

namespace SolnoTix.TerminalModule.Business.Storage.EnvironmentMigration
{
    public interface IMigrationService
    {
        bool IsPackageSupported(string packagePath);
        void ExportPackage(string userName, string packagePath, params FolderType[] items);
        void ImportScheduledPackage();
        void SchedulePackageForImport(string userName, string packagePath, ConflictResolutionType resolutionType, params FolderType[] items);
    }

    /// <summary>
    /// Sets how an import treats items that already exist: keep the existing ones or replace them.
    /// </summary>
    public enum ConflictResolutionType
    {
        LeaveExisting,
        Replace
    }
}
