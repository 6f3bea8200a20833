/*
 * Defines the per-algorithm record holding a key, a usage count and a quick-list flag. It also
 * binds the generic info provider to the indicator settings slot.
 */
using System;
using IxneDor.Interfaces;
using Prism.Events;


namespace SolnoTix.Services.Info
{
    public class AlgoInfo
    {
        public Guid Key { get; set; }
        public uint AddedCount { get; set; }
        public bool InQuickList { get; set; }
    }
    
    public class IndicatorInfoProvider: InfoProvider<AlgoInfo>, IIndicatorInfoProvider
    {
        public IndicatorInfoProvider(ISettingsService settingsService, IEventAggregator aggregator) : base(SettingsDataType.IndicatorInfo, settingsService, aggregator)
        { }
    }
}
