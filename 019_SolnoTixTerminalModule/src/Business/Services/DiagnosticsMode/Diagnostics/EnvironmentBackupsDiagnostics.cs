/*
 * Diagnostics step that runs the environment backup command when diagnostics starts. When
 * diagnostics stops, it runs the command again only while the session is still logged in, so a run
 * can produce one backup at each end.
 */
namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    using GALVENO.Services.Interfaces;



    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.SessionManagement;



    public class EnvironmentBackupsDiagnostics : DiagnosticsBase
    {
        private readonly IDiagnosticCommands _diagnosticCommands;
        private readonly ISession _session;



        public EnvironmentBackupsDiagnostics(IStorageService storageService, IDiagnosticCommands diagnosticCommands, ISession session)
            : base(storageService)
        {
            if (session == null)
            {
                throw new System.ArgumentNullException(nameof(session));
            }

            _diagnosticCommands = diagnosticCommands;
            _session = session;
        }

        public override void Start(object settings)
        {
            CreateBackup();
        }

        public override void Stop()
        {
            // After logout no closing backup is made. This matters because the backup request
            // exports under the logged-on user name.
            if (_session.Status == SessionStatus.LoggedIn)
            {
                CreateBackup();
            }

            base.Stop();
        }



        private void CreateBackup()
        {
            _diagnosticCommands.CreateEnvironmentBackupCommand.Execute();
        }
    }
}
