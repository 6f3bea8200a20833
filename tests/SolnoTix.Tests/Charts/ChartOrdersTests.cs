using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;
using SolnoTix.Tests.Shell;
using SolnoTix.UI.Business.Workspace;
using Xunit;

namespace SolnoTix.Tests.Charts
{
    /// <summary>
    /// The orders a chart sends by itself (019 ViewModels/InstrumentChart): the indicator orders
    /// (IndicatorOrderManager) that trade when an indicator's output crosses their trigger, and the
    /// trading systems' orders (TradingSystemOrderTracker), with the trading API answered in memory.
    /// Both hold the chart's WPF view model, so they run in the start chain's launcher.
    /// </summary>
    public class ChartOrdersTests
    {
        [Fact]
        public void AnIndicatorOrderWhoseTradeIsStillPendingIsNotSentAgain()
        {
            var output = StartChainTests.Launch("IndicatorOrderPending", "new SolnoTix.Tests.Charts.ChartOrdersTests.Orders().Run(true)", string.Empty);
            Assert.True(output == "trades: 1" + StartChainTests.End, output);
        }

        [Fact]
        public void AnIndicatorOrderWhoseTradeFailedWaitsForANewCrossing()
        {
            var output = StartChainTests.Launch("IndicatorOrderFailed", "new SolnoTix.Tests.Charts.ChartOrdersTests.Orders().Run(false)", string.Empty);
            Assert.True(output == "trades: 1" + StartChainTests.End, output);
        }

        [Fact]
        public void ATradingSystemResendThatFaultsLeavesTheTerminalRunning()
        {
            var output = StartChainTests.Launch("TradingSystemResend", "new SolnoTix.Tests.Charts.ChartOrdersTests.Orders().Resend()", string.Empty);
            Assert.True(output == "trades: 2" + StartChainTests.End, output);
        }

        /// <summary>
        /// The orders, in the launcher's process; each run gives the number of trades sent, or the failure.
        /// </summary>
        public sealed class Orders
        {
            private readonly List<NewTradeOrderRequestDTO> _trades = new List<NewTradeOrderRequestDTO>();

            public string Run(bool pending)
            {
                StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    this.CrossTheTrigger(pending);
                    return "trades: " + this.Sent();
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            public string Resend()
            {
                // A fault that escapes to the thread pool ends the process; it is written first.
                AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
                {
                    Console.Write("unhandled: " + e.ExceptionObject);
                    Console.Out.Flush();
                };
                StartChainTests.LoadWpf();
                try
                {
                    this.SendATradingSystemOrder();
                    return "trades: " + this.Sent();
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            private int Sent()
            {
                lock (this._trades)
                {
                    return this._trades.Count;
                }
            }

            private ITradingApiService TradingApi(Func<int, Task<ApiTradeOrderResponseDTO>> answer)
            {
                return Stand<ITradingApiService>.Make(call =>
                {
                    if (call.MethodName != nameof(ITradingApiService.Trade))
                    {
                        return null;
                    }

                    lock (this._trades)
                    {
                        this._trades.Add((NewTradeOrderRequestDTO)call.InArgs[0]);
                        return answer(this._trades.Count);
                    }
                });
            }

            /// <summary>
            /// The chart of market 401 (no rollover), made without its constructor: it holds only the
            /// market, the state and the indicator runner given, which the orders read.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private static InstrumentChartViewModel Chart(IIndicatorRunner indicators)
            {
                var chart = (InstrumentChartViewModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(InstrumentChartViewModel));
                for (var type = typeof(InstrumentChartViewModel); type != null; type = type.BaseType)
                {
                    type.GetField("_market", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(chart, new ApiMarketInformationDTO { MarketId = 401 });
                    type.GetField("_state", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(chart, new ChartState { InstrumentId = 401 });
                    type.GetField("<IndicatorRunner>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(chart, indicators);
                }

                return chart;
            }

            private static IPriceProvider Prices()
            {
                return Stand<IPriceProvider>.Make(call => call.MethodName == nameof(IPriceProvider.GetPrice) ? new PriceDTO { MarketId = 401, Bid = 1.1m, Offer = 1.2m } : null);
            }

            /// <summary>
            /// A buy order restored with the chart, trigger 1.2000 on the output "Value" of an
            /// indicator that reads 1.2010 and then 1.1990 for two updates; the trade it sends stays
            /// pending, or fails.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void CrossTheTrigger(bool pending)
            {
                var value = 1.2010;
                var series = Stand<SolnoTix.Algo.Interfaces.IDataSeries>.Make(call => call.MethodName == "get_Item" ? (object)value : null);
                var output = Stand<SolnoTix.Algo.Core.Interfaces.IOutput>.Make(call => call.MethodName == "get_PropertyName" ? "Value" : call.MethodName == "get_Series" ? series : null);
                var indicator = Stand<IIndicatorAdapter>.Make(call => call.MethodName == "get_Outputs" ? new[] { output } : null);
                var manager = new IndicatorOrderManager(Stand<ISession>.Make(call => null), Prices(),
                    this.TradingApi(n => pending
                        ? new TaskCompletionSource<ApiTradeOrderResponseDTO>().Task
                        : Task.FromException<ApiTradeOrderResponseDTO>(new TimeoutException())),
                    null, null, null, null, Chart(Stand<IIndicatorRunner>.Make(call => call.MethodName == "Get" ? indicator : null)));
                manager.RestoreState(new[] { new IndicatorOrderState { OrderId = Guid.NewGuid(), IndicatorId = Guid.NewGuid(), OutputPropertyName = "Value", TriggerValue = 1.2m, Amount = 1m, IsBuy = true } });

                // Each chart update recalculates the orders: the first reads 1.2010, the second crosses.
                manager.Recalculate();
                value = 1.1990;
                manager.Recalculate();
                manager.Recalculate();
            }

            /// <summary>
            /// A trading system's buy on market 401: the server answers the trade with an error, and
            /// the tracker's resend faults (the connection is lost).
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void SendATradingSystemOrder()
            {
                var order = Stand<ITradingSystemOrder>.Make(call => call.MethodName == "get_Amount" ? (object)1m : call.MethodName == "get_IsOpen" || call.MethodName == "get_IsBuy" ? (object)true : null);
                var systems = Stand<ITradingSystemRunner>.Make(call => call.MethodName == nameof(ITradingSystemRunner.GetOrdersToSubmit) ? new[] { order } : null);
                var api = this.TradingApi(n => n == 1
                    ? Task.FromResult(new ApiTradeOrderResponseDTO { Status = InstructionStatus.Error })
                    : Task.FromException<ApiTradeOrderResponseDTO>(new TimeoutException()));
                var tracker = new TradingSystemOrderTracker(Prices(), null, null, api, systems, Chart(null));

                tracker.ProcessOrders();

                // The resend is sent from the first trade's continuation; its fault would end the process.
                for (var wait = 0; wait < 50 && this.Sent() < 2; wait++)
                {
                    Thread.Sleep(100);
                }

                Thread.Sleep(1000);
            }
        }
    }
}
