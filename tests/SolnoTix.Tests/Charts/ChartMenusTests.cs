using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ContextMenus;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart.PropertyDialogs;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.Properties.Adapters.ChartAdapters;
using SolnoTix.UI.Business;
using SolnoTix.Tests.Shell;
using Xunit;

namespace SolnoTix.Tests.Charts
{
    /// <summary>
    /// The chart's context menus (019 ViewModels/InstrumentChart/ContextMenu): one model per menu, built
    /// by the menu factory and opened again on each object the user right-clicks.
    /// </summary>
    public class ChartMenusTests
    {
        [Fact]
        public void PositionMenuTellsItsStopLimitItemOfEachPositionItOpensOn()
        {
            // The menu models are WPF view models: they load in the start chain's launcher.
            var output = StartChainTests.Launch("ChartMenus", "new SolnoTix.Tests.Charts.ChartMenusTests.Menus().Run()", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        [Fact]
        public void PropertiesOfAnAmalgamatedPositionOpenItsDialog()
        {
            var output = StartChainTests.Launch("ChartProperties", "new SolnoTix.Tests.Charts.ChartMenusTests.Menus().Run(false)", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        [Fact]
        public void ChartMenuOfAKnockoutMarketBlocksBuyAsItBlocksSell()
        {
            var output = StartChainTests.Launch("ChartKnockoutMenu", "new SolnoTix.Tests.Charts.ChartMenusTests.Menus().RunKnockout()", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        [Fact]
        public void ChartMenuOfAChartWithNoMarketOffersNoOcoOrder()
        {
            var output = StartChainTests.Launch("ChartNoMarketMenu", "new SolnoTix.Tests.Charts.ChartMenusTests.Menus().RunKnockout(false)", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        /// <summary>
        /// The menus, in the launcher's process; it gives the failure, if any.
        /// </summary>
        public sealed class Menus
        {
            public string Run(bool positionMenu = true)
            {
                StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    if (positionMenu)
                    {
                        this.OpenThePositionMenuOnTwoPositions();
                    }
                    else
                    {
                        this.ShowThePropertiesOfAnAmalgamatedPosition();
                    }

                    return string.Empty;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            public string RunKnockout(bool withMarket = true)
            {
                StartChainTests.LoadWpf();
                try
                {
                    this.OpenTheChartMenuOnAKnockoutMarket(withMarket);
                    return string.Empty;
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void OpenTheChartMenuOnAKnockoutMarket(bool withMarket)
            {
                // The menu's items and commands take the event aggregator and their services from the service locator, as the bootstrapper sets it.
                var events = new Prism.Events.EventAggregator();
                var container = new IxneDor.Container();
                container.RegisterInstance<Prism.Events.IEventAggregator>(events);
                container.RegisterFallback((type, name) => type.IsInterface, request => null);
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => new GALVENO.Services.Core.LightInjectServiceLocator(container));

                // Lists (quick lists, templates) are empty; texts are their keys.
                Func<IMethodCallMessage, object> reply = call =>
                {
                    var type = ((MethodInfo)call.MethodBase).ReturnType;
                    return type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : null;
                };
                var provider = Stand<IxneDor.Interfaces.Localization.ILocalizationProvider>.Make(call => call.InArgs[0]?.ToString());
                var factory = new ContextMenuViewModelFactory(Stand<IxneDor.Interfaces.Localization.ILocalizationRegistry>.Make(call => provider), Stand<SolnoTix.Interfaces.IDataFormatter>.Make(reply),
                    Stand<SolnoTix.Charts.Services.Indicators.Interfaces.IIndicatorCategorizer>.Make(reply), events,
                    Stand<SolnoTix.Charts.Services.Indicators.Interfaces.ITradingSystemCategorizer>.Make(reply), Stand<SolnoTix.UI.Business.ChartTemplates.IChartTemplateService>.Make(reply),
                    null, null, null, null, null, Stand<ISession>.Make(reply), null);
                var menu = (DefaultContextMenuViewModel)factory.Build(ContextMenuResourceType.Default);

                // Without a market the chart has no instrument model either.
                var market = withMarket ? new ApiMarketInformationDTO { IsKnockout = true } : null;
                menu.Init(new MenuContext(), Stand<ITerminalChartViewModel>.Make(call => call.MethodName == "get_Market" ? market : null));

                if (!withMarket)
                {
                    Assert.False(menu.CreateOcoOrderCommand.CanExecute(SolnoTix.Enums.OrderDirection.Buy));
                    Assert.False(menu.IsMarketStatusNormal);
                    return;
                }

                Assert.False(menu.SellCommand.CanExecute(null));
                Assert.False(menu.BuyCommand.CanExecute(null));
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void ShowThePropertiesOfAnAmalgamatedPosition()
            {
                // The chart's ShowProperties hands the clicked object this visitor ("Properties..." of its menu).
                Type adapter = null;
                var interaction = Stand<ITraderInteractionService>.Make(call =>
                {
                    adapter = ((MethodInfo)call.MethodBase).GetGenericArguments()[0];
                    return (bool?)true;
                });
                var visitor = new PropertyDialogVisitor(interaction, Stand<ITerminalChartViewModel>.Make(call => null));

                new AmalgamatePositionBalloon(null, true, null) { ShowAmalgamatePositions = () => true }.Accept(visitor);

                Assert.Equal(typeof(AmalgamatePositionBalloonAdapterViewModel), adapter);
                Assert.True(visitor.DialogResult);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void OpenThePositionMenuOnTwoPositions()
            {
                // The commands' analytics take the event aggregator and logger from the service locator, as the bootstrapper sets it.
                var container = new IxneDor.Container();
                container.RegisterInstance<Prism.Events.IEventAggregator>(new Prism.Events.EventAggregator());
                container.RegisterInstance(Stand<IxneDor.Logging.ILogger>.Make(call => null));
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => new GALVENO.Services.Core.LightInjectServiceLocator(container));

                var positions = new Dictionary<int, OpenPositionBase>
                {
                    { 1, new OpenPosition { Market = new ApiMarketInformationDTO { IsDMA = false } } },
                    { 2, new OpenPosition { Market = new ApiMarketInformationDTO { IsDMA = true } } },
                };
                var portfolio = Stand<IPortfolioService>.Make(call => call.MethodName == nameof(IPortfolioService.GetOpenPosition) ? positions[(int)call.InArgs[0]] : null);
                var factory = new ContextMenuViewModelFactory(null, null, null, null, null, null, Stand<ITradingService>.Make(call => null), portfolio,
                    Stand<IOrderCommands>.Make(call => null), null, null, Stand<ISession>.Make(call => null), null);
                var menu = (PositionContextMenuViewModel)factory.Build(ContextMenuResourceType.Position);

                // The provider keeps the menu and its items and opens it again on the next position.
                menu.Init(new MenuContext { AssociatedObject = new PositionBalloon { OrderId = 1 } }, null);
                var raised = new List<string>();
                menu.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
                menu.Init(new MenuContext { AssociatedObject = new PositionBalloon { OrderId = 2 } }, null);

                Assert.Contains(nameof(menu.IsStopLimitsEnabled), raised);
                Assert.Contains(nameof(menu.ShowStopLimits), raised);
                Assert.False(menu.IsStopLimitsEnabled);
            }
        }
    }
}
