/*
 * Extends the base bootstrapper with brand-specific wiring. It registers the branded application
 * and a single UI settings object in the container, and adds a "BrandedServices" module whose type
 * depends on whether the brand is a forex brand. The theme and the crash-reporting id come from
 * branding, and process-wide TLS and certificate checks are set while resources are registered.
 * Exception handling is adjusted so server exceptions are not fatal and, in debug mode,
 * chart-related exceptions also log diagnostics for every open instrument chart.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Threading;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Storage;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using Prism.Modularity;
using SolnoTix.Algo.Core;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.Helpers;
using IxneDor.Monads;
using SolnoTix.Services;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using SolnoTix.UI.Business;

namespace SolnoTix.UI.Core
{
    [ExcludeFromCodeCoverage]
    public abstract class BrandedBootstrapper : CiBootstrapper
    {
        protected IBrandedApplication BrandedApplication { get; }

        protected IConfiguration Configuration => BrandedApplication.Configuration;

        protected BrandedBootstrapper(IApplication application, IPathProvider pathProvider)
            : base(application, pathProvider)
        {
            // The cast yields null when the application does not derive from BrandedApplication;
            // Configuration and the overrides below all read through this property.
            BrandedApplication = application as BrandedApplication;
        }

        public override void Run(bool runWithDefaultConfiguration)
        {
            base.Run(runWithDefaultConfiguration);
            // Logged after base.Run returns, so the brand is written once the base startup has
            // finished.
            Log.Info("Broker {0} ", Configuration.Brand);
        }

        protected override string GetHockeyAppId()
        {
            return BrandedApplication.Configuration.HockeyAppId;
        }

        protected override void RegisterResources()
        {
            // Resolving here relies on the IUISettings registration made in ConfigureContainer;
            // the same instance is exposed to XAML under the "UISettings" key.
            Application.Resources["UISettings"] = Container.GetInstance<IUISettings>();
            base.RegisterResources();
            InitializeCertificateResolution();
        }

        protected override string GetTheme()
        {
            return BrandingResources.Resources.Theme;
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            Container.RegisterInstance(BrandedApplication);
            // One settings object: the "UISettings" resource and the shell's command-line switches share it.
            Container.Register<IUISettings, UISettings>(new PerContainerLifetime());
            Container.Register<CustomLocalizationManager>();
        }

        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();
            ConfigureBrandedServices();
        }

        protected virtual void ConfigureBrandedServices()
        {
            // IsForexBrand selects the Forex module; any other brand gets the standard
            // BrandedModule. Both are added under the same module name.
            var type = BrandedApplication.Configuration.IsForexBrand ? typeof(AT.Brand.Forex.Module) : typeof(SolnoTix.Services.BrandedModule);
            ModuleCatalog.AddModule(new ModuleInfo("BrandedServices", TypeHelper.GetTypeReference(type)));
        }

        protected override void LogException(Exception exception)
        {
            base.LogException(exception);

            // The chart dump happens only in debug mode and only when the stack trace mentions
            // "SolnoTix.Charts".
            if (BrandedApplication.Configuration.IsDebugMode
                && exception.StackTrace.Contains("SolnoTix.Charts"))
            {
                SaveChartDiagnosticInfo();
            }
        }

        protected override bool IsFatal(Exception exception)
        {
            // A server exception is never treated as fatal, even when the base class would treat
            // it so.
            return base.IsFatal(exception) && !exception.IsServerException();
        }

        private void SaveChartDiagnosticInfo()
        {
            // Failures while collecting diagnostics are logged as warnings, so they never escape
            // from exception logging.
            try
            {
                var charts = Container.GetInstance<IDockingService>()
                    .FindModels<InstrumentChartViewModelBase>();

                charts?.ForEach(e =>
                {
                    Log.Warning(e.GetDiagnosticInfo());
                });                
            }
            catch(Exception ex)
            {
                Log.Warning(ex.ToString());
            }
        }

        private static void InitializeCertificateResolution()
        {
            // Registered with +=, so the check is added to the process-wide ServicePointManager
            // callback. TLS 1.2 becomes the only protocol for later connections.
            ServicePointManager.ServerCertificateValidationCallback += ValidateCertificate;
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }

        private static bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when the platform reported no name, chain or
            // availability errors.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
