/*
 * Holds the saved display settings of one chart: market, interval, span, price type, chart type,
 * vertical offsets and zooms, drawn objects, indicators, frames and trading systems. An instance
 * can be built from a chart history item, created empty by the parameterless constructor that
 * XmlSerializer needs, copied from another state by a derived class, or made for a brand-new chart
 * through CreateState. The four array properties never hold null: they start as empty arrays
 * (frames start with one common frame) and their setters throw on null. Code that reads them can
 * loop without null checks.
 */
using System;
using SolnoTix.Charts.Interfaces;
using IxneDor.Collections;
using SolnoTix.Enums;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Indicators.DTO;
using SolnoTix.Charts.Services.ChartHistory;
using SolnoTix.Charts.Services.ChartHistory.DTO;
using SolnoTix.Charts.Templates.Implementation;
using System.Xml.Serialization;
using System.ServiceModel;

namespace SolnoTix.UI.Business.WorkSpace
{
    public class ChartState : IDisplaySettingsState
    {
        /// <summary>
        /// Start as empty arrays rather than null, so the getters are usable before any setter runs
        /// or when XML lacks the element.
        /// </summary>
        private IndicatorState[] _indicators = new IndicatorState[0];
        private IndicatorOrderState[] _indicatorOrders = new IndicatorOrderState[0];
        /// <summary>
        /// A chart always starts with one common frame, so a new state already has a place to draw
        /// the main series.
        /// </summary>
        private FrameState[] _frames = new[] { new FrameState { Type = FrameType.CommonFrame } };
        private TradingSystemState[] _tradingSystems = new TradingSystemState[0];

        /// <summary>
        /// Not serialized, so a state loaded from XML always reads false; within this class only
        /// CreateState sets it to true.
        /// </summary>
        [XmlIgnore]
        public bool IsInitial { get; private set; }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not create Objects, YZooms or
        /// YCenterOffcets, so they stay null until assigned.
        /// </summary>
        public ChartState(ChartHistoryItem item)
        {
            MarketName = item.MarketName;
            InstrumentId = item.MarketId;
            PriceType = item.PriceType;
            Span = item.Span;
            Interval = item.Interval;
        }

        /// <summary>
        /// Creates the three dictionaries empty so a fresh or deserialized state can add to them at
        /// once.
        /// </summary>
        public ChartState()
        {
            Objects = new SerializableDictionary<int, ChartObjectCollectionState>();
            YCenterOffcets = new SerializableDictionary<Guid, decimal>();
            YZooms = new SerializableDictionary<Guid, decimal>();
        }

        /// <summary>
        /// Assigns the same dictionary and array references rather than copying their contents, so
        /// changes made through either state show in the other.
        /// </summary>
        protected ChartState(ChartState state)
        {
            YCenterOffcets = state.YCenterOffcets;
            YZooms = state.YZooms;

            CenterOffsetY = state.CenterOffsetY;
            ChartType = state.ChartType;
            CustomTemplate = state.CustomTemplate;
            DomainPeriod = state.DomainPeriod;
            Frames = state.Frames;
            FrozenMaxVisibleValue = state.FrozenMaxVisibleValue;
            FrozenMinVisibleValue = state.FrozenMinVisibleValue;
            Indicators = state.Indicators;
            InstrumentId = state.InstrumentId;
            Interval = state.Interval;
            MarketName = state.MarketName;
            Objects = state.Objects;
            Span = state.Span;
            TemplateName = state.TemplateName;
            TradingSystems = state.TradingSystems;
            PriceType = state.PriceType;
        }

        /// <summary>
        /// For example, CreateState(5, interval, 1, type) gives a state marked IsInitial, with
        /// InstrumentId 5, Span 1, no domain period and mid prices.
        /// </summary>
        public static ChartState CreateState(int marketId, IntervalType interval, int span, ChartType chartType)
        {
            return new ChartState
                       {
                           IsInitial = true, 
                           InstrumentId = marketId,
                           Interval = interval,
                           Span = span,
                           ChartType = chartType,
                           DomainPeriod = PeriodType.None,
                           PriceType = PriceType.Mid
                       };
        }

        #region IDisplaySettingsState implementation

        public PriceType PriceType { get; set; }

        public string MarketName { get; set; }

        public IntervalType Interval { get; set; }
        
        public int Span { get; set; }
        
        public int InstrumentId { get; set; }

        public bool IsMarketSelected { get; set; }

        public PeriodType DomainPeriod { get; set; }
        
        public ChartType ChartType { get; set; }
        
        public decimal CenterOffsetY { get; set; }
        
        public decimal FrozenMinVisibleValue { get; set; }
        
        public decimal FrozenMaxVisibleValue { get; set; }

        public string TemplateName { get; set; }
        
        public ChartTemplate CustomTemplate { get; set; }

        public decimal ZoomX { get; set; }
        
        public decimal ZoomY { get; set; }

        public SerializableDictionary<Guid, decimal> YZooms { get; set; }
        
        public SerializableDictionary<Guid, decimal> YCenterOffcets { get; set; }
        
        public SerializableDictionary<int, ChartObjectCollectionState> Objects { get; set; }

        /// <summary>
        /// Setter throws ArgumentNullException on null, which keeps the non-null rule the fields
        /// start with.
        /// </summary>
        public IndicatorState[] Indicators 
        {
            get
            {
                return _indicators;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _indicators = value;
            }
        }

        public IndicatorOrderState[] IndicatorOrders
        {
            get
            {
                return _indicatorOrders;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _indicatorOrders = value;
            }
        }

        public FrameState[] Frames 
        {
            get
            {
                return _frames;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _frames = value;
            }
        }

        public TradingSystemState[] TradingSystems 
        {
            get
            {
                return _tradingSystems;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _tradingSystems = value;
            }
        }

        #endregion
    }
}
