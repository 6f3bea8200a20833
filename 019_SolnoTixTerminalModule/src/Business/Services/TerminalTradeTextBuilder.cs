/*
 * Adds the session user name to the text the base builder produces for indicator orders; all other
 * trade text comes from TradeTextBuilder unchanged.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Time;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.UI.Business.Services;
using System.Text;

namespace SolnoTix.TerminalModule.Business.Services
{
    public class TerminalTradeTextBuilder : TradeTextBuilder
    {
        /// <summary>
        /// The user name is read on every call, so the text shows the session user at the time it
        /// is built.
        /// </summary>
        private readonly ISession _session;

        public TerminalTradeTextBuilder(
            ILocalizationRegistry localizationRegistry,
            IDataFormatterService dataFormatterService,
            IModelTracker modelTracker,
            ISession session,
            IPeriodService periodService,
            IBarService barService,
            ITickService tickService,
            IChartTypeService chartTypeService,
            ITemplateService templateService,
            ITimeService timeService,
            IListItemFactory listItemFactory,
            IMarketsService marketsService)
            : base(localizationRegistry,
               dataFormatterService,
               modelTracker,
               periodService,
               barService,
               tickService,
               chartTypeService,
               templateService,
               timeService,
               listItemFactory,
               marketsService)
        {
            _session = session;
        }

        public override StringBuilder GetIndicatorOrderText(IIndicatorOrder order)
        {
            var text = base.GetIndicatorOrderText(order);
            // Appended straight after the base text with no separator, so the result ends with the
            // AC marker and the current user name.
            text.AppendFormat("AC {0}", _session.UserName);
            return text;
        }
    }
}
