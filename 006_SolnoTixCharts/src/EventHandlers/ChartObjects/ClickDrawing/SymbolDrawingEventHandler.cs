/*
 * Single-click handler that drops a Symbol chart object at the clicked chart point.
 */
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.Interfaces;
using System.Windows;

namespace SolnoTix.Charts.EventHandlers.ChartObjects.ClickDrawing
{
    public class SymbolDrawingEventHandler : ClickDrawingEventHandlerBase
    {
        /// <summary>
        /// Create reads this when the object is made, so it must be assigned beforehand. Each
        /// Symbol keeps the string current at that moment, and reassigning the property later does
        /// not reach objects already made.
        /// </summary>
        public string Symbol { get; set; }

        #region Constructors

        public SymbolDrawingEventHandler(IEventHandlerService eventHandlerService,
            IChartPropertyRegistry propertyRegistry)
            : base(eventHandlerService, propertyRegistry)
        {
        }

        #endregion

        protected override IChartObject Create(Point point, ChartPoint chartPoint)
        {
            return new Symbol(Symbol, chartPoint);
        }
    }
}
