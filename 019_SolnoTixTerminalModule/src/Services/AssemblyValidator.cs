/*
 * Checks at startup whether the loaded assemblies must be reloaded. If they must, it relaunches
 * the same executable with the current arguments and shuts the running WPF application down.
 * Validate returns true whether or not a restart was started, and returns false only when the
 * check or the restart threw.
 */
using System;
using System.Diagnostics;
using System.Linq;
using IxneDor.Logging;
using GALVENO.Services;
using SolnoTix.TerminalModule.Services.CommandLine;
using LightInject;

namespace SolnoTix.TerminalModule.Services
{
    public class AssemblyValidator : IAssemblyValidator
    {
        private readonly IReflectionService _reflectionService;
        private readonly ICommandLineService _commandLineService;
        private readonly ILogger _logger;

        public AssemblyValidator(
            ILogger logger,
            IReflectionService reflectionService,
            ICommandLineService commandLineService)
        {
            _logger = logger;
            _reflectionService = reflectionService;
            _commandLineService = commandLineService;
        }

        public bool Validate()
        {
            try
            {
                // An exception from the reload check or from DoRestart is logged as a warning and
                // becomes false instead of propagating.
                if (_reflectionService.AssembliesNeedToBeReloaded())
                {
                    DoRestart();
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.Warning("Assemblies validation failed", e);
            }
            return false;
        }

        private void DoRestart()
        {
            _logger.Info("App will be restarted to finish assemblies update");

            // Element 0 is the executable path, so Skip(1) drops it before the rest are joined
            // with spaces. The pending flag is added only when it is not already set, so a
            // relaunched process does not get a second copy. The new process is started before
            // Shutdown is called.
            var args = Environment.GetCommandLineArgs().ToList();
            if (!_commandLineService.RestartIsPending)
            {
                args.Add("-RestartIsPending true");
            }
            var arguments = string.Join(" ", args.Skip(1));
            Process.Start(System.Windows.Application.ResourceAssembly.Location, arguments);
            _logger.Info("Shutdown application");
            System.Windows.Application.Current.Shutdown();
            _logger.Info("Application shutdowned");
        }
    }
}
