using System;
using System.IO;
using System.Linq;
using System.Text;
using GALVENO.Services.Storage;
using GALVENO.UI.Core;
using LightInject;
using Prism.Modularity;
using SolnoTix.Services;
using SolnoTix.TerminalModule.Services;
using SolnoTix.TerminalModule.Services.CommandLine;
using SolnoTix.Tests.Shell;
using SolnoTix.UI.ViewModels.Dialogs;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common;
using Xunit;

namespace SolnoTix.Tests.Charts
{
    /// <summary>
    /// The dialogs the chart's menus open, in the terminal's container as the shell's start fills it
    /// (the start chain's launcher, where WPF types load).
    /// </summary>
    public class ChartMenusTests
    {
        [Fact]
        public void TerminalContainerBuildsTheModelsOfTheDialogsTheChartMenusOpen()
        {
            var output = StartChainTests.Launch("ChartMenusChain", "new SolnoTix.Tests.Charts.ChartMenusTests.Chain().Run()", "<runtime><legacyUnhandledExceptionPolicy enabled=\"1\" /></runtime>");
            Assert.True(output == StartChainTests.End, output);
        }

        /// <summary>
        /// The terminal's start chain as far as its modules, then the models the chart's dialogs are
        /// built from; it reports every model that can't be built.
        /// </summary>
        public sealed class Chain
        {
            private readonly StringBuilder _failures = new StringBuilder();

            public string Run()
            {
                StartChainTests.LoadWpf();

                // Only now may a method that names WPF types be compiled.
                this.RunChain();
                return this._failures.ToString();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void RunChain()
            {
                Config.Initialize(new Config { Brand = "Test" });
                var catalog = StartChainTests.ReadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell", "ModuleCatalog.xaml"));
                catalog.AddModule(new ModuleInfo("BrandedServices", "SolnoTix.Services.BrandedModule, SolnoTix.UI"));
                var parameters = CommandLineParameters.Create(null);
                var log = new TerminalAppLogger(new PathProvider { Brand = "Test", IsPortable = true }, parameters);
                var container = StartChainTests.CreateContainer(catalog, new PrismLoggerAdapter(log), log, parameters);
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => container.GetInstance<Microsoft.Practices.ServiceLocation.IServiceLocator>());

                // The Terminal module registers its view models before it stops in PreloadData (WPF).
                this.Check("modules", () => container.GetInstance<IModuleManager>().Run());

                // "Configure quick list" of the indicators (TerminalIndicatorsViewModel) and "Save template
                // as..." (TemplatesViewModel) open dialogs the interaction service builds from their model;
                // "Edit" of the template list (ChartTemplateListViewModel) asks for the template's property
                // adapter, and "Properties..." of a chart object for its own (PropertyDialogVisitor through
                // TraderInteractionService).
                var adapter = typeof(IChartObjectPropertyAdapterViewModel<>);
                var models = typeof(IndicatorQuickListViewModel).Assembly.GetTypes()
                    .Where(t => t.IsClass && !t.IsAbstract && t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == adapter))
                    .Concat(new[] { typeof(IndicatorQuickListViewModel), typeof(ChartTemplateNameViewModel), typeof(IChartTemplatePropertyAdapterViewModel) });
                foreach (var model in models)
                {
                    this.Check(model.Name, () => container.GetInstance(model));
                }
            }

            /// <summary>
            /// Runs the step; a failure counts unless it stops inside a WPF method, which has no body here.
            /// </summary>
            private void Check(string name, Action step)
            {
                try
                {
                    step();
                }
                catch (Exception e)
                {
                    var cause = e;
                    while (cause.InnerException != null)
                    {
                        cause = cause.InnerException;
                    }

                    if (!(cause is InvalidProgramException && cause.Message.Contains("System.Windows")))
                    {
                        this._failures.AppendLine(name + ": " + cause.Message);
                    }
                }
            }
        }
    }
}
