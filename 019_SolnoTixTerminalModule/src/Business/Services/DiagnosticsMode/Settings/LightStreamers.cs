/*
 * Per-adapter switches for client-level Lightstreamer logging; each LightStreamerAdapter attribute
 * names the adapter type that a true flag selects in ClientLevelLoggingDiagnostics.UpdateFilters.
 */
using SolnoTix.Services.Streaming.Adapters;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings
{
    public class LightStreamers
    {
        /// <summary>
        /// Every property here must stay bool, since UpdateFilters casts each property value to
        /// bool. PriceStreamer carries no DiagnosticMode attribute, unlike the others.
        /// </summary>
        [LightStreamerAdapter(typeof(PriceStreamerAdapter))]
        public bool PriceStreamer { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.ServerSide)]
        [LightStreamerAdapter(typeof(QuoteStreamerAdapter))]
        public bool QuoteStreamer { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.ServerSide)]
        [LightStreamerAdapter(typeof(OrderStreamerAdapter))]
        public bool OrderStreamer { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.ServerSide)]
        [LightStreamerAdapter(typeof(DmaOrderStreamerAdapter))]
        public bool DmaOrderStreamer { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.ServerSide)]
        [LightStreamerAdapter(typeof(ClientAccountMarginStreamerAdapter))]
        [LightStreamerAdapter(typeof(TradingAccountMarginStreamerAdapter))]
        public bool AccountMarginStreamer { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.ServerSide)]
        [LightStreamerAdapter(typeof(TradeMarginStreamerAdapter))]
        public bool TradeMarginStreamer { get; set; }

        [DiagnosticMode(DiagnosticMode.Standard | DiagnosticMode.ServerSide)]
        [LightStreamerAdapter(typeof(PriceAlertStreamerAdapter))]
        public bool PriceAlertStreamer { get; set; }
    }
}
