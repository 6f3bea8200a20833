/*
 * Offers screenshot and environment-backup commands, plus a direct export of chosen storage folder
 * types to a file path.
 */
using GALVENO.Services.Storage;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode
{
    public interface IDiagnosticCommands
    {
        IDelegateCommand CreateScreenshotCommand { get; }
        IDelegateCommand  CreateEnvironmentBackupCommand { get; }

        void ExportEnvironment(FolderType[] selectedItems, string filePath);
    }
}
