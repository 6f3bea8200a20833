/*
 * Binds the generic info provider to the trading-systems settings slot. Trading systems thus get
 * their own usage and quick-list records.
 */
namespace SolnoTix.Services.Info
{
    using IxneDor.Interfaces;
    using Prism.Events;

    public class TradingSystemInfoProvider : InfoProvider<AlgoInfo>, ITradingSystemInfoProvider
    {
        public TradingSystemInfoProvider(ISettingsService settingsService, IEventAggregator aggregator) : base(SettingsDataType.TradingSystemsInfo, settingsService, aggregator)
        { }
    }
}
