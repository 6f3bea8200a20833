using System;
using System.Linq;
using System.Runtime.CompilerServices;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using SolnoTix.UI.ViewModels.Properties;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The panels' "Properties" buttons run their grid's property model's EditCommand, which asks the
    /// interaction service for ShowPropertiesDialog&lt;TAdapter&gt;(): the container builds the adapter.
    /// The pending orders' "Market info" shows ObjectView with an ObjectViewModel from the container.
    /// Both run in the start chain's launcher, on the container as the terminal's start fills it;
    /// the adapters read the property registry, whose colours are WPF's, so their registrations are
    /// what Mono can check.
    /// </summary>
    public class ListPropertiesTests
    {
        [Fact]
        public void EachPanelsPropertiesDialogAndTheMarketInfoDialogAreBuiltByTheTerminalsContainer()
        {
            var output = Shell.StartChainTests.Launch("ListProperties", "new SolnoTix.Tests.Terminal.ListPropertiesTests.Dialogs().Run()", "<runtime><legacyUnhandledExceptionPolicy enabled=\"1\" /></runtime>");
            Assert.True(output == Shell.StartChainTests.End, output);
        }

        /// <summary>
        /// Runs the start chain, then looks up each panel's properties dialog model in its container
        /// and builds the market info's model; reports what is missing.
        /// </summary>
        public sealed class Dialogs
        {
            public string Run()
            {
                var failures = new Shell.StartChainTests.Chain().Run();
                return failures + this.Build();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private string Build()
            {
                var container = (IServiceContainer)ServiceLocator.Current.GetInstance<IServiceFactory>();
                var failures = string.Empty;
                foreach (var panel in new[]
                {
                    "OpenPositions", "PendingOrders", "PriceAlerts", "ClosedOrders", "ClosedPositions", "AccountDetails", "AdvisorAccountDetails", "TradingActivity",
                    "AlertsActivity", "TradingSystemAlertsActivities", "NewsProperties", "PriceReport", "EconomicCalendarFullProperties", "Watchlist", "SearchForMarket",
                })
                {
                    var adapter = Adapter(typeof(PropertyViewModel).GetProperty(panel).PropertyType);
                    failures += container.CanGetInstance(adapter, string.Empty) ? string.Empty : adapter.Name + " is not registered" + Environment.NewLine;
                }

                return failures + Check("ObjectViewModel", () => container.GetInstance<SolnoTix.UI.ViewModels.Dialogs.ObjectViewModel>());
            }

            /// <summary>
            /// The adapter that EditablePropertyViewModelBase&lt;T&gt;.EditCommand asks the dialog for.
            /// </summary>
            private static Type Adapter(Type model)
            {
                while (!model.IsGenericType || model.GetGenericTypeDefinition() != typeof(EditablePropertyViewModelBase<>))
                {
                    model = model.BaseType;
                }

                return model.GetGenericArguments().Single();
            }

            /// <summary>
            /// A failure counts unless it stops inside a WPF method, which has no body here.
            /// </summary>
            private static string Check(string name, Action step)
            {
                try
                {
                    step();
                    return string.Empty;
                }
                catch (Exception e)
                {
                    var cause = e;
                    while (cause.InnerException != null)
                    {
                        cause = cause.InnerException;
                    }

                    return cause is InvalidProgramException && cause.Message.Contains("System.Windows") ? string.Empty : name + ": " + e + Environment.NewLine;
                }
            }
        }
    }
}
