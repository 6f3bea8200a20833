namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using IxneDor.Collections;
    using SolnoTix.Interfaces;

    using SolnoTix.Charts.Alerts;
    using SolnoTix.Charts.ChartObjects;
    using SolnoTix.Charts.ChartObjects.Implementations;
    using SolnoTix.Charts.Services.Enums;
    using SolnoTix.Charts.ViewModels;
    using SolnoTix.Services.Notifications.Messages;
    using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters;

    /// <summary>
    /// Message for chart alerts.
    /// </summary>
    public class ChartAlertMessage : AlertMessage
    {
        #region Static members

        internal const string ObjectKey = "Alert_Message_Chart_Object", ChartKey = "Alert_Message_Chart";

        #endregion

        #region Props and fields

        /// <summary>
        /// Not serialized, so after a reload this is null and Build uses the saved PriceLevels
        /// string.
        /// </summary>
        [XmlIgnore]
        public decimal[] DecimalPriceLevels { get; }

        [XmlIgnore]
        public IMarket Market { get; }

        /// <summary>
        /// Gets or sets PriceLevels.
        /// </summary>
        public string PriceLevels { get; set; }

        /// <summary>
        /// Gets or sets IntervalSpan.
        /// </summary>
        public int IntervalSpan { get; set; }

        /// <summary>
        /// Gets or sets IntervalType.
        /// </summary>
        public IntervalType IntervalType { get; set; }

        /// <summary>
        /// Gets or sets AlertCondition.
        /// </summary>
        public AlertCondition AlertCondition { get; set; }

        /// <summary>
        /// Gets or sets ObjectTypeKey.
        /// </summary>
        public string ObjectTypeKey { get; set; }

        /// <summary>
        /// Gets or sets AlertComment.
        /// </summary>
        public string AlertComment { get; set; }
        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartAlertMessage"/> class.
        /// </summary>
        public ChartAlertMessage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartAlertMessage"/> class.
        /// </summary>
        public ChartAlertMessage(IMarket market, IntervalInfo interval, ChartObjectBase chartObject, decimal[] priceLevels)
            : base(market.Name)
        {
            // Market and the decimal levels are kept only in memory; Build turns them into the
            // PriceLevels text that gets saved.
            DecimalPriceLevels = priceLevels;
            Market = market;
            MarketName = market.Name;
            IntervalSpan = interval.Span;
            IntervalType = interval.Interval;
            // Throws KeyNotFoundException for a chart object type not in ObjectKeyMap.
            ObjectTypeKey = ObjectKeyMap[chartObject.GetType()];
            // ReSharper disable once PossibleInvalidCastException
            var alert = ((IAlertHolder)chartObject).Alert;
            SoundFilePath = alert.SoundName;
            AlertCondition = alert.Condition;
            AlertComment = alert.Comment;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns message text from visitor.
        /// </summary>
        /// <param name="visitor">Visitor for alert notifications.</param>
        /// <returns>Visitor.</returns>
        public override string Accept(IMessageVisitor visitor)
        {
            return ((ITerminalMessageVisitor)visitor).VisitChartAlertMessage(this);
        }
        #endregion  
        
        #region Private

        /// <summary>
        /// Only these chart object types get a key. FibonacciRetracement appears three times in the
        /// list.
        /// </summary>
        private static readonly Dictionary<Type, string> ObjectKeyMap = ChartPropertiesConstants.ChartObjects.ChartObjectKeys.Clone(
            typeof(HorizontalLine),
            typeof(TrendLineByAngle),
            typeof(TrendLine),
            typeof(GannLine),
            typeof(GannFan),
            typeof(FibonacciRetracement),
            typeof(FibonacciRetracement),
            typeof(FibonacciExpansion),
            typeof(FibonacciChannel),
            typeof(FibonacciFan),
            typeof(FibonacciArc),
            typeof(StandardDeviationChannel),
            typeof(RaffRegressionChannel),
            typeof(FibonacciRetracement),
            typeof(EquidistantChannel));

        #endregion
    }
}
