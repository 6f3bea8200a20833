using System;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.TerminalModule.Business.Notifications.Messages;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    /// <summary>
    /// Alert signal that was triggered
    /// </summary>
    public class AlertSignal : Alert
    {
        /// <summary>
        /// When this alert was triggered - date
        /// </summary>
        public DateTime TriggeredDate { get; set; }

        /// <summary>
        /// When this alert was triggered - price
        /// </summary>
        public decimal TriggeredPrice { get; set; }

        /// <summary>
        /// Only alerts that have actually fired can become signals. A DTO without TriggeredDate
        /// throws ArgumentException.
        /// </summary>
        public AlertSignal(PriceAlertDTO dto)
            : base(dto)
        {
            if (!dto.TriggeredDate.HasValue)
                throw new ArgumentException("TriggeredDate");

            TriggeredDate = dto.TriggeredDate.Value;
            TriggeredPrice = dto.TriggeredPrice;
        }

        /// <summary>
        /// Always produces a TickAlertMessage for this signal. The service publishes it on
        /// AlertActivityChangedEvent.
        /// </summary>
        public AlertMessage  BuildMessage()
        {
           return new TickAlertMessage(this);
        }
    }
}
