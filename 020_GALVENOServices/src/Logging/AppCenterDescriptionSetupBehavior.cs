namespace GALVENO.Services.Logging
{
    using System.Linq;

    using GALVENO.Services.SystemEnvironment;

    using SolnoTix.Services.AppCenter;

    /// <summary>
    /// Gives the error reporting client the description sent with each error: the operating
    /// system and the installed frameworks of this machine.
    /// </summary>
    public class AppCenterDescriptionSetupBehavior : IBehavior
    {
        public AppCenterDescriptionSetupBehavior(IAppCenterClient appCenterClient, IEnvironmentService environmentService)
        {
            appCenterClient.SetExceptionDescriptionLoader(() =>
            {
                var environment = environmentService.Environment;
                return string.Format(
                    "OS: {0} {1} {2}; frameworks: {3}",
                    environment.OSVersion?.Name,
                    environment.OSVersion?.VersionString,
                    environment.OSVersion?.Architecture,
                    string.Join(", ", environment.FrameworksVersions.Select(f => f.ToString())));
            });
        }
    }
}
