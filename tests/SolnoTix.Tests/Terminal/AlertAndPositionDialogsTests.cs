using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using Prism.Events;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Origins;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.Tests.Shell;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// View models of the terminal's alerts, positions and profiles. Where they look their market up
    /// (IInstrumentService.GetModelAsync), the lookup is still pending when they start, as it is when
    /// the market comes from the server. They derive from the WPF view-model base, so each case runs
    /// in the start chain's launcher.
    /// </summary>
    public class AlertAndPositionDialogsTests
    {
        private static void Check(string name)
        {
            var output = StartChainTests.Launch(name, "new SolnoTix.Tests.Terminal.AlertAndPositionDialogsTests.Dialogs().Run(\"" + name + "\")", string.Empty);
            Assert.True(output == StartChainTests.End, output);
        }

        [Fact]
        public void ABuyAlertRowShowsTheOfferAndItsDistanceFromIt() => Check("BuyAlertRow");

        [Fact]
        public void TwoAlertListChangesDuringTheMarketLookupAddTheNewAlertOnce() => Check("AlertListRefreshedTwice");

        [Fact]
        public void EditingAnAlertWhileItsMarketLoadsSetsTheConditionOnceItArrives() => Check("EditAlert");

        [Fact]
        public void ClosingAPositionShowsItsBidOnceTheMarketArrives() => Check("ClosePosition");

        [Fact]
        public void ACloseDialogShutBeforeTheMarketArrivesStaysUnsubscribed() => Check("ClosePositionShutEarly");

        [Fact]
        public void AFailedMarketLookupAfterAReverseCloseIsReportedInTheDialog() => Check("ReverseLookupFails");

        [Fact]
        public void TheProfileTypeChosenInTheEditorIsSaved() => Check("SavedProfileType");

        [Fact]
        public void AQuotePricedWhileTheMarketLoadsIsShownOnceItArrives() => Check("QuotePricedWhileLoading");

        [Fact]
        public void AQuoteDialogClosedWhileTheMarketLoadsCloses() => Check("QuoteClosedWhileLoading");

        /// <summary>
        /// A UI thread in one: what is posted to it runs at once, and what fails there is kept.
        /// </summary>
        internal sealed class Inline : SynchronizationContext
        {
            public List<Exception> Failures { get; } = new List<Exception>();

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    d(state);
                }
                catch (Exception e)
                {
                    this.Failures.Add(e);
                }
            }

            public override void Send(SendOrPostCallback d, object state) => this.Post(d, state);

            /// <summary>
            /// Makes a new one current, for an event aggregator and async methods.
            /// </summary>
            public static Inline Start()
            {
                var context = new Inline();
                SetSynchronizationContext(context);
                return context;
            }
        }

        /// <summary>
        /// The cases, in the launcher's process; each gives its failure, if any.
        /// </summary>
        public sealed class Dialogs
        {
            private const int MarketId = 401;

            private readonly List<object> _subscribers = new List<object>();
            private readonly List<string> _calls = new List<string>();
            private readonly ApiMarketInformationDTO _market = new ApiMarketInformationDTO { MarketId = MarketId, Name = "EUR/USD", PriceDecimalPlaces = 4 };
            private readonly TaskCompletionSource<IInstrumentViewModel> _loading = new TaskCompletionSource<IInstrumentViewModel>();
            private MarketPrice _price;

            public string Run(string name)
            {
                StartChainTests.LoadWpf();
                try
                {
                    // Only now may a method that names WPF types be compiled.
                    typeof(Dialogs).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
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
            /// AlertListDataRow.PriceModel: a buy alert is compared with the offer, the price it
            /// would deal at.
            /// </summary>
            private void BuyAlertRow()
            {
                Inline.Start();
                var row = new AlertListDataRow(new Alert { MarketId = MarketId, Direction = OrderDirection.Buy, Price = 1.1010m },
                    Localization(), new EventAggregator(), this.Instrument(1.1000m, 1.1004m), Stand<IDataFormatter>.Make(call => null));

                Assert.Equal(1.1004m, row.Price);
                Assert.Equal(0.0006m, row.DistanceAway);
            }

            /// <summary>
            /// AlertListViewModel.RefreshAlerts: a second change event arrives while the new
            /// alert's market is still being looked up.
            /// </summary>
            private void AlertListRefreshedTwice()
            {
                var ui = Inline.Start();
                var events = new EventAggregator();
                var alert = new Alert { Id = 7, MarketId = MarketId, Direction = OrderDirection.Sell, Price = 1.0990m };
                var list = new AlertListViewModel(Stand<IAlertService>.Make(call => new Alert[0]), events, Stand<IAlertCommands>.Make(call => null),
                    Localization(), Stand<IDataFormatter>.Make(call => null), this.Instruments(), Stand<GALVENO.UI.Workspaces.IGridAware>.Make(call => null));

                events.GetEvent<AlertListChangedEvent>().Publish(new[] { alert });
                events.GetEvent<AlertListChangedEvent>().Publish(new[] { alert });
                this._loading.SetResult(this.Instrument(1.1000m, 1.1004m));

                Assert.Empty(ui.Failures);
                Assert.Equal(new[] { 7 }, list.Items.Select(row => row.Alert.Id));
            }

            /// <summary>
            /// AlertDialogViewModel.Initialize(Alert, Origin): the alert's price is set before its
            /// market has arrived; the condition follows once it has.
            /// </summary>
            private void EditAlert()
            {
                Inline.Start();
                var dialog = new AlertDialogViewModel(null, Stand<IAlertService>.Make(call => null), Stand<SolnoTix.Services.Interfaces.IPriceProvider>.Make(call => null),
                    new EventAggregator(), Properties(), this.Instruments(), null, null, Stand<IDataFormatter>.Make(call => null), null);

                dialog.Initialize(new Alert { Id = 7, MarketId = MarketId, Direction = OrderDirection.Buy, Price = 1.1010m }, Origin.PriceAlerts);
                this._loading.SetResult(this.Instrument(1.1000m, 1.1004m));

                // 1.1010 is above the offer of 1.1004: the alert fires on a rise.
                Assert.Equal("AlertView_Higher", dialog.ConditionText);
                Assert.False(dialog.IsBusy);
            }

            /// <summary>
            /// ClosePositionViewModelBase.PositionInfo: the close dialog of a long position, its
            /// market still being looked up.
            /// </summary>
            private void ClosePosition()
            {
                var dialog = this.CloseDialog();

                dialog.PositionInfo = new PositionInfo { MarketId = MarketId, OrderId = 3001, TicketId = "3001", Amount = 10m, IsBuy = true };
                this._loading.SetResult(this.Instrument(1.1000m, 1.1004m));

                Assert.Same(this._price.BidModel, dialog.PriceModel);
                Assert.Equal(new object[] { dialog }, this._subscribers);
            }

            /// <summary>
            /// ClosePositionViewModelBase.OnClose before the market has arrived.
            /// </summary>
            private void ClosePositionShutEarly()
            {
                var dialog = this.CloseDialog();

                dialog.PositionInfo = new PositionInfo { MarketId = MarketId, OrderId = 3001, TicketId = "3001", Amount = 10m, IsBuy = true };
                dialog.OnClose();
                this._loading.SetResult(this.Instrument(1.1000m, 1.1004m));

                Assert.Empty(this._subscribers);
            }

            /// <summary>
            /// ReversePositionViewModel: the close has succeeded (the tracker's OnSuccess), then
            /// the market lookup for the opposite order fails.
            /// </summary>
            private void ReverseLookupFails()
            {
                var ui = Inline.Start();
                var failed = new TaskCompletionSource<ApiMarketInformationDTO>();
                failed.SetException(new TimeoutException("market 401"));
                var dialog = new ReversePositionViewModel(null, null, null, null, new EventAggregator(), Stand<SolnoTix.TerminalModule.Business.Notifications.ITerminalMessageVisitor>.Make(call => null),
                    this.Record<SolnoTix.TerminalModule.ViewModels.Helpers.IDealerActionTracker>(), this.Instruments(), null, null, Stand<IMarketsService>.Make(call => failed.Task));

                this._loading.SetResult(this.Instrument(1.1000m, 1.1004m));
                dialog.PositionInfo = new PositionInfo { MarketId = MarketId, OrderId = 3001, TicketId = "3001", Amount = 10m, IsBuy = true };
                typeof(ReversePositionViewModel).GetMethod("OnSuccessClosePosition", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);

                Assert.Empty(ui.Failures);
                Assert.Contains("ProcessResult True", this._calls);
            }

            /// <summary>
            /// QuoteConfirmationViewModel: the dealer prices the quote (through the quotes cache)
            /// while the market is still being looked up.
            /// </summary>
            private void QuotePricedWhileLoading()
            {
                var ui = Inline.Start();
                var events = new EventAggregator();
                var cache = new SolnoTix.Services.Quotes.QuotesCache(events);
                cache.Start();
                var dialog = new QuoteConfirmationViewModel(null, Stand<IDataFormatter>.Make(call => null), null, events, Localization(),
                    Stand<SolnoTix.TerminalModule.Business.Notifications.ITerminalMessageVisitor>.Make(call => null), Stand<GALVENO.Services.Time.ITimeService>.Make(call => null),
                    this.Instruments(), this.Record<SolnoTix.TerminalModule.ViewModels.Helpers.IDealerActionTracker>(), null, cache);
                dialog.Initialize(new SolnoTix.Services.DataObjects.Requests.NewTradeOrderRequestDTO { MarketId = MarketId, Direction = OrderDirection.Buy, Quantity = 10m },
                    new ApiTradeOrderResponseDTO { Quote = new ApiQuoteResponseDTO { QuoteId = 55 } }, null);

                // Waiting for the dealer, then priced 0.0002 above the offer.
                var received = events.GetEvent<SolnoTix.Services.Streaming.Events.QuoteReceivedEvent>();
                received.Publish(new SolnoTix.Services.Queues.Mappers.DataObjects.QuoteDTO { QuoteId = 55, MarketId = MarketId, StatusId = 1 });
                received.Publish(new SolnoTix.Services.Queues.Mappers.DataObjects.QuoteDTO { QuoteId = 55, MarketId = MarketId, StatusId = 1, OfferAdjust = 0.0002m, BreathTimeSecs = 10 });
                this._loading.SetResult(this.Instrument(1.1000m, 1.1004m));

                Assert.Empty(ui.Failures);
                Assert.False(dialog.IsWaitingForQuote);
                Assert.Equal(1.1006m, dialog.OfferedPrice);
            }

            /// <summary>
            /// QuoteConfirmationViewModel: closed by the user before the market lookup has ended.
            /// </summary>
            private void QuoteClosedWhileLoading()
            {
                Inline.Start();
                var dialog = new QuoteConfirmationViewModel(null, Stand<IDataFormatter>.Make(call => null), null, new EventAggregator(), Localization(),
                    Stand<SolnoTix.TerminalModule.Business.Notifications.ITerminalMessageVisitor>.Make(call => null), Stand<GALVENO.Services.Time.ITimeService>.Make(call => null),
                    this.Instruments(), this.Record<SolnoTix.TerminalModule.ViewModels.Helpers.IDealerActionTracker>(), null, null);
                dialog.Initialize(new SolnoTix.Services.DataObjects.Requests.NewTradeOrderRequestDTO { MarketId = MarketId, Direction = OrderDirection.Buy, Quantity = 10m },
                    new ApiTradeOrderResponseDTO { Quote = new ApiQuoteResponseDTO { QuoteId = 55 } }, null);

                dialog.OnClose();
            }

            /// <summary>
            /// ProfileEditorViewModel: a NAV profile turned into a multi-account one and submitted.
            /// </summary>
            private void SavedProfileType()
            {
                Inline.Start();
                var saved = new List<Profile>();
                var account = new AccountInformationResponseDTO
                {
                    TradingAccounts = new[] { new SolnoTix.TerminalModule.Business.Services.DataObjects.TradingAccountDTO { TradingAccountId = 7001, TradingAccountType = "CFD" } },
                };
                var advisor = Stand<ITradingAdvisorService>.Make(call =>
                {
                    if (call.MethodName == nameof(ITradingAdvisorService.SaveProfile))
                    {
                        saved.Add((Profile)call.InArgs[0]);
                    }

                    return call.MethodName == nameof(ITradingAdvisorService.GetManagedAccounts) ? new TradingAccount[0] : (object)Task.FromResult(0);
                });
                var editor = new ProfileEditorViewModel(Stand<ISession>.Make(call => call.MethodName == "get_ActiveClientAccount" ? account : null), null, advisor, new EventAggregator());
                editor.Init(new Profile(12, 7001, ProfileType.Nav, "Growth", ProductType.ContractForDifference, false));

                editor.SelectedProfileType = editor.ProfileTypes.Single(e => e.Value == ProfileType.MultiAccount);
                editor.SubmitCommand.ExecuteAsync().Wait();

                Assert.Equal(ProfileType.MultiAccount, saved.Single().ProfileType);
            }

            private ClosePositionViewModel CloseDialog()
            {
                // The submit command's KPI timing takes its services from the locator, as the bootstrapper sets it.
                var container = new IxneDor.Container();
                container.RegisterFallback((type, name) => type.IsInterface, request => null);
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => new GALVENO.Services.Core.LightInjectServiceLocator(container));
                return new ClosePositionViewModel(null, null, null, new EventAggregator(), null, this.Record<SolnoTix.TerminalModule.ViewModels.Helpers.IDealerActionTracker>(), null,
                    this.Instruments(), null, null, null);
            }

            /// <summary>
            /// The instrument service, whose lookup ends when the case sets <see cref="_loading"/>.
            /// </summary>
            private IInstrumentService Instruments()
            {
                return Stand<IInstrumentService>.Make(call => call.MethodName == nameof(IInstrumentService.GetModelAsync) ? this._loading.Task : null);
            }

            /// <summary>
            /// The market's instrument with its bid and offer; it lists who subscribes to it.
            /// </summary>
            private IInstrumentViewModel Instrument(decimal bid, decimal offer)
            {
                var formatter = Stand<IDataFormatter>.Make(call => null);
                this._price = new MarketPrice();
                this._price.BidModel.Init(formatter, this._market);
                this._price.OfferModel.Init(formatter, this._market);
                this._price.Bid = bid;
                this._price.Offer = offer;
                return Stand<IInstrumentViewModel>.Make(call =>
                {
                    switch (call.MethodName)
                    {
                        case "get_MarketPrice": return this._price;
                        case "get_Market": return this._market;
                        case "get_MarketId": return MarketId;
                        case "get_Name": return this._market.Name;
                        case nameof(IInstrumentViewModel.Subscribe):
                            this._subscribers.Add(call.InArgs[0]);
                            return null;
                        case nameof(IInstrumentViewModel.Unsubscribe):
                            this._subscribers.Remove(call.InArgs[0]);
                            return null;
                        default: return null;
                    }
                });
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

            /// <summary>
            /// Texts are their keys.
            /// </summary>
            private static ILocalizationRegistry Localization()
            {
                var provider = Stand<ILocalizationProvider>.Make(call => call.InArgs.FirstOrDefault()?.ToString());
                return Stand<ILocalizationRegistry>.Make(call => provider);
            }

            /// <summary>
            /// The terminal's settings with the default alert sound.
            /// </summary>
            private static SolnoTix.TerminalModule.Business.Storage.PropertyRegistry.IPropertyRegistry Properties()
            {
                var global = (SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.GlobalSettingsPropertyViewModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(
                    typeof(SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.GlobalSettingsPropertyViewModel));
                global.Sounds = new SolnoTix.TerminalModule.ViewModels.Properties.Helpers.SoundPropertyModel();
                var properties = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.PropertyViewModel));
                properties.GetType().GetField("<GlobalSettings>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(properties, global);
                return Stand<SolnoTix.TerminalModule.Business.Storage.PropertyRegistry.IPropertyRegistry>.Make(call => call.MethodName == "get_Properties" ? properties : null);
            }
        }
    }
}
