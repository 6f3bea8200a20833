using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio;
using SolnoTix.Tests.Shell;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The order form's trade request. The base ViewModelBase of MarketOrderViewModel does not load in
    /// the test process, so the request is built here field by field as
    /// MarketOrderViewModel.CreateRequest builds it, and read as ServiceClientBase sends it (Json.NET).
    /// The tickets themselves are built in the start chain's launcher, their services stood in.
    /// </summary>
    public class OrderFormTests
    {
        private static JObject Send(bool isBuy, bool isHedgeSelected)
        {
            var request = new NewTradeOrderRequestDTO
            {
                MarketId = 401,
                Quantity = 2500,
                AuditId = "A-1",
                BidPrice = 1.1010m,
                OfferPrice = 1.1012m,
                AutoRollover = true,
                Direction = isBuy ? OrderDirection.Buy : OrderDirection.Sell,
                OriginInfo = new OriginInfo(Origin.WatchlistDealButtons, isHedgeSelected),
            };

            if (isHedgeSelected)
            {
                request.PositionMethodId = OrderPositionMethodType.LongAndShort;
            }

            return JObject.Parse(JsonConvert.SerializeObject(request));
        }

        [Fact]
        public void TheFormsFieldsBecomeTheTradeRequestAndAHedgeChangesOriginAndPositionMethod()
        {
            var plain = Send(isBuy: true, isHedgeSelected: false);

            Assert.Equal(401, (int)plain["MarketId"]);
            Assert.Equal(2500m, (decimal)plain["Quantity"]);
            Assert.Equal("A-1", (string)plain["AuditId"]);
            Assert.Equal(1.1012m, (decimal)plain["OfferPrice"]);
            Assert.Equal("buy", (string)plain["Direction"]);
            Assert.Equal("origin47", (string)plain["Reference"]);
            Assert.Equal(JTokenType.Null, plain["PositionMethodId"].Type);
            Assert.Null(plain["OriginInfo"]);
            Assert.Null(plain["Id"]);

            var hedged = Send(isBuy: false, isHedgeSelected: true);

            Assert.Equal("sell", (string)hedged["Direction"]);
            Assert.Equal("origin315", (string)hedged["Reference"]);
            Assert.Equal((int)OrderPositionMethodType.LongAndShort, (int)hedged["PositionMethodId"]);
        }

        private static void Check(string name)
        {
            var output = StartChainTests.Launch(name, "new SolnoTix.Tests.Terminal.OrderFormTests.Tickets().Run(\"" + name + "\")", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        [Fact]
        public void AKnockoutTicketSubmittedBeforeAnyQuoteReportsTheError() => Check("KnockoutWithoutQuote");

        [Fact]
        public void AToleranceOfElevenOrMoreSetFromOutsideAfterAPresetIsKept() => Check("ToleranceAfterPreset");

        /// <summary>
        /// The ticket cases, in the launcher's process; each gives its failure, if any.
        /// </summary>
        public sealed class Tickets
        {
            private readonly List<string> _calls = new List<string>();

            public string Run(string name)
            {
                StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    typeof(Tickets).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
                    return string.Empty;
                }
                catch (TargetInvocationException e)
                {
                    return e.InnerException.ToString();
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            /// <summary>
            /// KnockoutOrderViewModel.SubmitRequest with no quote received yet: the tracker is
            /// settled and the error is sent.
            /// </summary>
            private void KnockoutWithoutQuote()
            {
                AlertAndPositionDialogsTests.Inline.Start();
                var events = new Prism.Events.EventAggregator();
                var errors = new List<object>();
                events.GetEvent<SolnoTix.Services.Events.TradingActivityChangedEvent>().Subscribe(errors.Add);
                var market = new ApiMarketInformationDTO { MarketId = 401, Name = "DAX Bull", IsKnockout = true, KnockoutInfo = new SolnoTix.Models.KnockoutInfoDto { BullBear = BullBear.Bull } };
                var ticket = new KnockoutOrderViewModel(market, Properties(), Stand<IDataFormatter>.Make(call => null), events, Localization(), null, true,
                    Origin.WatchlistDealButtons, new OrderFormSettings(), this.Record<SolnoTix.TerminalModule.ViewModels.Helpers.IDealerActionTracker>(),
                    null, Attached(), null, Calculator(), Session(false));

                ticket.SubmitRequest(Guid.NewGuid(), () => { }, e => { }, r => { }).Wait();

                Assert.Contains("ProcessResult True", this._calls);
                Assert.Single(errors);
            }

            /// <summary>
            /// MarketOrderViewModel.InitializePriceTolerance: preset 5 chosen, then 25 set from
            /// outside shows "Other" with 25.
            /// </summary>
            private void ToleranceAfterPreset()
            {
                AlertAndPositionDialogsTests.Inline.Start();
                var market = new ApiMarketInformationDTO { MarketId = 401, Name = "EUR/USD", PriceDecimalPlaces = 4 };
                var ticket = new MarketOrderViewModel(market, Properties(), Stand<IDataFormatter>.Make(call => null), new Prism.Events.EventAggregator(), Localization(),
                    null, true, Origin.WatchlistDealButtons, new OrderFormSettings(),
                    this.Record<SolnoTix.TerminalModule.ViewModels.Helpers.IDealerActionTracker>(), null, Attached(), null, Calculator(), Session(true));

                ticket.SelectedPriceTolerance = 5;
                ticket.PriceTolerance = 25;

                Assert.Equal(-1, ticket.SelectedPriceTolerance);
                Assert.Equal(25, ticket.SelectedPriceToleranceValue);
            }

            /// <summary>
            /// An interface that lists the calls made to it.
            /// </summary>
            private T Record<T>()
            {
                return Stand<T>.Make(call =>
                {
                    this._calls.Add(call.MethodName + " " + string.Join(" ", call.InArgs));
                    return null;
                });
            }

            private static ITraderLocalizationRegistry Localization()
            {
                var provider = Stand<IxneDor.Interfaces.Localization.ILocalizationProvider>.Make(call => string.Empty);
                return Stand<ITraderLocalizationRegistry>.Make(call => provider);
            }

            private static SolnoTix.TerminalModule.Business.Storage.PropertyRegistry.IPropertyRegistry Properties()
            {
                var global = (SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.GlobalSettingsPropertyViewModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(
                    typeof(SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.GlobalSettingsPropertyViewModel));
                global.MarketSettings = (SolnoTix.TerminalModule.ViewModels.Properties.Helpers.TerminalMarketPropertyInfo)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(
                    typeof(SolnoTix.TerminalModule.ViewModels.Properties.Helpers.TerminalMarketPropertyInfo));
                var properties = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.PropertyViewModel));
                properties.GetType().GetField("<GlobalSettings>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(properties, global);
                properties.GetType().GetField("<ClientPreference>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(properties, Stand<SolnoTix.TerminalModule.ViewModels.Properties.Helpers.IClientPreferenceSettings>.Make(call => null));
                return Stand<SolnoTix.TerminalModule.Business.Storage.PropertyRegistry.IPropertyRegistry>.Make(call => call.MethodName == "get_Properties" ? properties : (object)new decimal[0]);
            }

            private static IAttachedOrdersFactory Attached()
            {
                var attached = Stand<IAttachedOrdersViewModel>.Make(call => null);
                return Stand<IAttachedOrdersFactory>.Make(call => attached);
            }

            private static MarginCalculator Calculator()
            {
                // Its constructor starts a WPF timer: only its pip model is set.
                var calculator = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MarginCalculator));
                calculator.GetType().GetField("<TradeSizePipModel>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(calculator,
                    new SpreadTradeSizePipModel(Stand<IAccountMarginService>.Make(call => new SolnoTix.Services.Queues.Mappers.DataObjects.ClientAccountMarginDTO()), Stand<IDataFormatter>.Make(call => null), Localization(), Stand<IMoneyService>.Make(call => null)));
                return (MarginCalculator)calculator;
            }

            private static ISession Session(bool showPriceTolerance)
            {
                var settings = Stand<SolnoTix.Services.Settings.IServerSettings>.Make(call => call.MethodName == "get_ShowPriceToleranceOnDealTicket" ? (object)showPriceTolerance : null);
                return Stand<ISession>.Make(call => call.MethodName == "get_ServerSettings" ? settings : null);
            }
        }
    }
}
