/*
 * A serializable snapshot of one chart's settings, stored with XmlSerializer. Members marked
 * XmlIgnore, namely KpiTicket, IsInitial and Origin, are not written, so they come back at their
 * defaults after loading. The array properties reject null and start as empty arrays, except
 * Frames, which starts with a single Bars frame, so their getters never return null. There are
 * four ways to build a state: the parameterless constructor used by the serializer, a constructor
 * from a history item, a protected copy constructor that shares references, and the CreateState
 * factory for new charts.
 */
namespace SolnoTix.UI.Business.Workspace
{
    using System;
    using System.Xml.Serialization;
    using IxneDor.Algo;
    using SolnoTix.Enums;
    using IxneDor.Collections;
    using IxneDor.Logging;
    using GALVENO.Services;
    using SolnoTix.Algo;
    using SolnoTix.Algo.Core;
    using SolnoTix.Charts;
    using SolnoTix.Charts.ChartObjects;
    using SolnoTix.Charts.Enums;
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Services;
    using SolnoTix.Charts.Services.Indicators.DTO;
    using SolnoTix.Charts.Templates.Implementation;
    using SolnoTix.Services.Origins;
    using SolnoTix.UI.ViewModels;
    using PeriodType = SolnoTix.Charts.Services.Enums.PeriodType;
    using IntervalType = SolnoTix.Charts.Services.Enums.IntervalType;


    public class ChartState : IDisplaySettingsState
    {
        /// <summary>
        /// Guid.Empty when no ticket was supplied.
        /// </summary>
        [XmlIgnore]
        public Guid KpiTicket { get; private set; }

        /// <summary>
        /// True only for states built by CreateState. The private setter keeps it false for
        /// deserialized and copied states.
        /// </summary>
        [XmlIgnore]
        public bool IsInitial { get; private set; }

        /// <summary>
        /// Set to Unknown only by the parameterless constructor; the other constructors leave the
        /// enum's default value.
        /// </summary>
        [XmlIgnore]
        public Origin Origin { get; set; }

        public PriceType? PriceType { get; set; }

        public bool LinkedMode { get; set; }

        public bool ShowAmalgamatePositions { get; set; }

        public string MarketName { get; set; }

        public IntervalType Interval { get; set; }

        public int Span { get; set; }

        public int InstrumentId { get; set; }

        public PeriodType DomainPeriod { get; set; }

        public ChartType ChartType { get; set; }

        public decimal CenterOffsetY { get; set; }

        public decimal FrozenMinVisibleValue { get; set; }

        public decimal FrozenMaxVisibleValue { get; set; }

        public string TemplateName { get; set; }

        public ChartTemplate CustomTemplate { get; set; }

        public decimal ZoomX { get; set; }

        public decimal ZoomY { get; set; }

        /// <summary>
        /// Created empty only by the parameterless constructor. The history-item constructor leaves
        /// this and the other two dictionaries null.
        /// </summary>
        public SerializableDictionary<Guid, decimal> YZooms { get; set; }

        public SerializableDictionary<Guid, decimal> YCenterOffcets { get; set; }

        public SerializableDictionary<int, ChartObjectCollectionState> Objects { get; set; }

        /// <summary>
        /// The null check in this setter, like the ones on the other array properties, keeps the
        /// getter non-null. An XML document without the element leaves the empty default in place.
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

        private IndicatorState[] _indicators = new IndicatorState[0];

        private IndicatorOrderState[] _indicatorOrders = new IndicatorOrderState[0];

        /// <summary>
        /// A state that never receives frames still has exactly one frame, of type Bars.
        /// </summary>
        private FrameState[] _frames = new[] { new FrameState { Type = FrameType.Bars} };

        private TradingSystemState[] _tradingSystems = new TradingSystemState[0];

        /// <summary>
        /// This constructor does not chain to the parameterless one, so Objects, YZooms and
        /// YCenterOffcets stay null and Origin keeps the enum default.
        /// </summary>
        public ChartState(Charts.Services.ChartHistory.ChartHistoryItem item, Guid? kpiTicket = null)
        {
            this.MarketName = item.MarketName;
            this.InstrumentId = item.MarketId;
            this.PriceType = item.PriceType;
            DomainPeriod = item.PeriodType;
            Span = item.Span;
            Interval = item.Interval;
            KpiTicket = kpiTicket ?? Guid.Empty;
        }

        public ChartState()
        {
            this.Objects = new SerializableDictionary<int, ChartObjectCollectionState>();
            this.YCenterOffcets = new SerializableDictionary<Guid, decimal>();
            this.YZooms = new SerializableDictionary<Guid, decimal>();
            this.Origin = Origin.Unknown;
        }

        /// <summary>
        /// Dictionaries, arrays and the custom template are shared with the source rather than
        /// duplicated, so a change to one state is visible in the other. Members not assigned here
        /// keep their defaults, for example ZoomX, ZoomY, LinkedMode, ShowAmalgamatePositions and
        /// IndicatorOrders.
        /// </summary>
        protected ChartState(ChartState state)
        {
            YCenterOffcets = state.YCenterOffcets;
            YZooms = state.YZooms;
            CenterOffsetY = state.CenterOffsetY;
            ChartType = state.ChartType;
            CustomTemplate = state.CustomTemplate;
            DomainPeriod = state.DomainPeriod;
            // The source getters never return null, so these array setters do not throw here.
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
        /// Because the object initializer runs the parameterless constructor first, the
        /// dictionaries start empty and Origin is Unknown. DomainPeriod is forced to None and the
        /// state is flagged as initial.
        /// </summary>
        public static ChartState CreateState(int marketId, IntervalType interval, int span, ChartType chartType, PriceType priceType, Guid? kpiTicket)
        {
            return new ChartState
            {
                IsInitial = true,
                InstrumentId = marketId,
                Interval = interval,
                Span = span,
                ChartType = chartType,
                DomainPeriod = PeriodType.None,
                PriceType = priceType,
                KpiTicket = kpiTicket ?? Guid.Empty
            };
        }
    }
}
