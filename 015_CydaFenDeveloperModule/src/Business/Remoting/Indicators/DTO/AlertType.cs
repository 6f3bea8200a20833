/*
 * Serializable trigger descriptions. Each holds the series that fires it and the property name it
 * belongs to. Subclasses add alert text and sound, chart symbol appearance, a highlight color, or
 * the trade direction with open and hedge flags. Being serializable, they are copied by value when
 * passed between application domains.
 */
using System;
using System.Windows.Media;
using SolnoTix.Algo.Enums;

namespace CydaFen.DeveloperModule.Business.Remoting.Indicators.DTO
{
    [Serializable]
    class TriggerBase
    {
        public SolnoTix.Algo.Interfaces.ITriggerDataSeries Series { get; set; }
        public string PropertyName { get; set; }
    }

    [Serializable]
    class Alert : TriggerBase, SolnoTix.Algo.Core.Interfaces.IAlert
    {
        public string Text { get; set; }
        public string Sound { get; set; }
        public bool Enabled { get; set; }
    }

    [Serializable]
    class Graphics : TriggerBase, SolnoTix.Algo.Core.Interfaces.IGraphics
    {
        public Symbol Symbol { get; set; }
        public OutputColor Color { get; set; }
        public SymbolLocation Location { get; set; }
        public SymbolSize SymbolSize { get; set; }
    }

    [Serializable]
    class Highlight : TriggerBase, SolnoTix.Algo.Core.Interfaces.IHighlight
    {
        public OutputColor Color { get; set; }
    }

    [Serializable]
    class Trading : TriggerBase, SolnoTix.Algo.Core.Interfaces.ITrading
    {
        public bool IsBuy { get; set; }
        public bool IsOpen { get; set; }
        public bool Hedge { get; set; }
    }
}
