namespace SolnoTix.TerminalModule.Business.Notifications.Messages
{
    using IxneDor.Interfaces.Localization;
    using SolnoTix.Interfaces;

    using SolnoTix.Algo.Core.Interfaces;
    using SolnoTix.Charts.ViewModels;
    using SolnoTix.Services.Notifications.Messages;

    using Microsoft.Practices.ServiceLocation;

    /// <summary>
    /// Message for trading systems alerts.
    /// </summary>
    public class TradingSystemAlertMessage : AlertMessage
    {
        /// <summary>
        /// Gets or sets Interval. At which alert was triggered.
        /// </summary>
        public IntervalInfo Interval { get; set; }

        /// <summary>
        /// Gets or sets AlertText.
        /// </summary>
        public string AlertText { get; set; }

        /// <summary>
        /// Gets or sets Name. Name of adapter-generator of alert.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets AdapterName.
        /// </summary>
        public string AdapterName
        {
            get
            {
                // Name is used as a localization key; if the lookup returns null, the raw Name is
                // shown instead. This goes through the service locator, so it needs the container
                // to be set up.
                return ServiceLocator.Current.GetInstance<IChartLocalizationRegistry>().CurrentProvider.GetString(Name, true) ?? Name;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TradingSystemAlertMessage"/> class.
        /// </summary>
        /// <param name="alert">Alert.</param>
        /// <param name="adapter">Trading system adapter.</param>
        /// <param name="interval">Chart interval.</param>
        /// <param name="market">Market.</param>
        /// <param name="alertDate">Date of alert.</param>
        public TradingSystemAlertMessage(IAlert alert, ITradingSystemAdapter adapter, IntervalInfo interval, IMarket market, System.DateTime alertDate)
            : base(market.Name)
        {
            Interval = interval;
            AlertText = alert.Text;
            // The localizable key is preferred over the plain name so AdapterName can translate
            // it.
            Name = adapter.NameKey ?? adapter.Name;
            SoundFilePath = alert.Sound;
            // The date comes from the alert, not the time the notice was created.
            Date = alertDate;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TradingSystemAlertMessage"/> class.
        /// </summary>
        /// <param name="interval">Chart interval.</param>
        /// <param name="alertText">Alert text.</param>
        /// <param name="name">Name of the alert.</param>
        internal TradingSystemAlertMessage(IntervalInfo interval, string alertText, string name)
        {
            Interval = interval;
            AlertText = alertText;
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TradingSystemAlertMessage"/> class.
        /// </summary>
        public TradingSystemAlertMessage()
        {
        }

        /// <summary>
        /// Returns message text from visitor.
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        /// <returns>Message text from visitor.</returns>
        public override string Accept(IMessageVisitor visitor)
        {
            return ((ITerminalMessageVisitor)visitor).VisitTradingSystemAlertMessage(this);
        }
    }
}
