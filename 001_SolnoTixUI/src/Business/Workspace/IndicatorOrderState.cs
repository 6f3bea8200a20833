/*
 * Serializable record of an order tied to an indicator output: its amount, trigger value and side,
 * keyed by order and indicator ids.
 */
namespace SolnoTix.UI.Business.Workspace
{
    using System;

    public class IndicatorOrderState
    {
        public Guid OrderId { get; set; }

        public decimal Amount { get; set; }

        public decimal TriggerValue { get; set; }

        public bool IsBuy { get; set; }

        public Guid IndicatorId { get; set; }

        public string OutputPropertyName { get; set; }
    }
}
