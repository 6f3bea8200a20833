/*
 * Serializable trigger carrying how a trend is drawn: symbol, fill pattern, symbol and background
 * colours, and whether vertical lines are shown.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
    [System.Serializable]
    internal class Trend : TriggerBase, ITrend
    {
        #region PROPERTIES

        public bool ShowVerticalLines { get; set; }
        public Symbol Symbol { get; set; }
        public FillPattern Patern { get; set; }
        /// <summary>
        /// ITrend reads the pattern through this explicit member, which returns the Patern
        /// property.
        /// </summary>
        FillPattern ITrend.Pattern { get { return Patern; } }
        public OutputColor SymbolColor { get; set; }
        public OutputColor BackgroundColor { get; set; }

        #endregion
    }
}
