/*
 * Holds the terminal's property view model and loads or saves each settings section under its
 * settings data type. Construction subscribes to two events: server settings fill in default trade
 * amounts, and logging out saves everything. LoadAll publishes a global-settings-changed event
 * once every section is loaded, and SaveAll writes global settings last. Trade amounts are stored
 * per market as arrays of eight padded with zeros, and GetDefaultTradeAmounts filters the padding
 * back out.
 */
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Logging;
using IxneDor.Monads;
using SolnoTix.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.Settings;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
using System;
using System.Linq;
using IxneDor.Annotation;

namespace SolnoTix.TerminalModule.Business.Storage.PropertyRegistry
{
    [Singleton]
    public sealed class PropertyRegistry : GALVENO.UI.Services.PropertyRegistryBase, IPropertyRegistry
    {
        private readonly Prism.Events.IEventAggregator _eventAggregator;
        private readonly PropertyViewModel _properties;

        public PropertyViewModel Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Exposes chart settings only through the chart registry interface.
        /// </summary>
        IChartSettings IChartPropertyRegistry.ChartProperties
        {
            get { return _properties.ChartProperties; }
        }

        public void SetDefaultTradeAmounts(decimal[] amounts)
        {
            // Defaults apply only while global settings report Initially, and an empty list
            // changes nothing, so once Initially is false, server amounts no longer overwrite the
            // stored ones.
            if (!Properties.GlobalSettings.Initially || amounts.IsEmpty())
            {
                return;
            }

            // Pads to exactly eight entries, e.g. [100, 50, 200] becomes [100, 50, 200, 0, 0, 0,
            // 0, 0]; more than eight amounts make the repeat count negative, which
            // Enumerable.Repeat rejects with an ArgumentOutOfRangeException.
            var defaultAmounts = amounts.Concat(Enumerable.Repeat(decimal.Zero, 8 - amounts.Length)).ToArray();
            foreach (var market in EnumHelper.GetValues<MarketUnderlyingType>())
            {
                // Each market gets its own clone, so editing one market's amounts does not change
                // another market's.
                Properties.GlobalSettings.TradeAmounts[market] = (decimal[])defaultAmounts.Clone();
            }
        }

        public decimal[] GetDefaultTradeAmounts(SolnoTix.Interfaces.IMarket market)
        {
            // Drops the zero padding and any negative values and sorts ascending, e.g. [100, 50,
            // 200, 0, 0, 0, 0, 0] gives [50, 100, 200].
            return Properties.GlobalSettings.TradeAmounts[market.UnderlyingType].Where(e=> e > 0).OrderBy(e=> e).ToArray();
        }

        public PropertyRegistry(
            ISettingsService settingsService,
            Prism.Events.IEventAggregator eventAggregator,
            PropertyViewModel properties,
            ILogger logger) : base(settingsService, logger, properties)
        {
            _eventAggregator = eventAggregator;
            _properties = properties;
            eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
        }

        public override void LoadAll()
        {
            LoadProperty(_properties.AccountDetails, SettingsDataType.AccountDetails);
            LoadProperty(_properties.AdvisorAccountDetails, SettingsDataType.AdvisorAccountDetails);
            LoadProperty(_properties.OpenPositions, SettingsDataType.OpenPositions);
            LoadProperty(_properties.PendingOrders, SettingsDataType.PendingPrders);
            LoadProperty(_properties.TradingActivity, SettingsDataType.TradingActivity);
            LoadProperty(_properties.ClosedPositions, SettingsDataType.ClosedPositions);
            LoadProperty(_properties.ClosedOrders, SettingsDataType.ClosedOrders);
            LoadProperty(_properties.AlertsActivity, SettingsDataType.AlertsActivity);
            LoadProperty(_properties.PriceAlerts, SettingsDataType.PriceAlerts);
            LoadProperty(_properties.PrintOptions, SettingsDataType.PrintOptions);
            LoadProperty(_properties.GlobalSettings, SettingsDataType.GlobalSettings);
            LoadProperty(_properties.Watchlist, SettingsDataType.Watchlist);
            LoadProperty(_properties.SearchForMarket, SettingsDataType.SearchForMarket);
            LoadProperty(_properties.DataInspection, SettingsDataType.DataInspection);
            LoadProperty(_properties.ChartProperties, SettingsDataType.ChartSettings);
            LoadProperty(_properties.NewsProperties, SettingsDataType.NewsProperties);
            LoadProperty(_properties.TradingSystemAlertsActivities, SettingsDataType.TradingSystemAlertsActivity);
            LoadProperty(_properties.PriceReport, SettingsDataType.PriceReport);
            LoadProperty(_properties.MiscellaneousProperties, SettingsDataType.Miscelanous);

            // Published after every section has loaded, so subscribers see the full set rather
            // than a partial one.
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Publish(EventArgs.Empty);
        }

        public override void SaveAll()
        {
            SaveProperty(_properties.AccountDetails, SettingsDataType.AccountDetails);
            SaveProperty(_properties.AdvisorAccountDetails, SettingsDataType.AdvisorAccountDetails);
            SaveProperty(_properties.OpenPositions, SettingsDataType.OpenPositions);
            SaveProperty(_properties.PendingOrders, SettingsDataType.PendingPrders);
            SaveProperty(_properties.TradingActivity, SettingsDataType.TradingActivity);
            SaveProperty(_properties.ClosedPositions, SettingsDataType.ClosedPositions);
            SaveProperty(_properties.ClosedOrders, SettingsDataType.ClosedOrders);
            SaveProperty(_properties.AlertsActivity, SettingsDataType.AlertsActivity);
            SaveProperty(_properties.PriceAlerts, SettingsDataType.PriceAlerts);
            SaveProperty(_properties.PrintOptions, SettingsDataType.PrintOptions);
            SaveProperty(_properties.Watchlist, SettingsDataType.Watchlist);
            SaveProperty(_properties.SearchForMarket, SettingsDataType.SearchForMarket);
            SaveProperty(_properties.DataInspection, SettingsDataType.DataInspection);
            SaveProperty(_properties.ChartProperties, SettingsDataType.ChartSettings);
            SaveProperty(_properties.NewsProperties, SettingsDataType.NewsProperties);
            SaveProperty(_properties.TradingSystemAlertsActivities, SettingsDataType.TradingSystemAlertsActivity);
            SaveProperty(_properties.PriceReport, SettingsDataType.PriceReport);
            SaveProperty(_properties.MiscellaneousProperties, SettingsDataType.Miscelanous);
            // Global settings are saved last, through the same method callers use to save them
            // alone.
            SaveGlobalSettings();
        }

        public void SaveGlobalSettings()
        {
            SaveProperty(_properties.GlobalSettings, SettingsDataType.GlobalSettings);
        }

        private void OnServerSettingsChanged(IServerSettings settings)
        {
            // A null settings object is ignored; otherwise its default amounts go through the same
            // Initially and empty checks.
            if (settings != null)
            {
                SetDefaultTradeAmounts(settings.DefaultAmounts);
            }
        }

        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs args)
        {
            // Only a change to LoggedOut saves; any other status does nothing.
            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                SaveAll();
            }
        }
    }
}
