/*
 * Holds one indicator-triggered order: the fixed order data (amount, side, trigger value,
 * indicator id, output property name) plus runtime links to the indicator adapter and its chosen
 * output, the last recorded output value and whether the trigger has been crossed. The state
 * constructor rebuilds an order from a saved IndicatorOrderState, and BuildState writes one back.
 * Only the fixed fields go into the state, so Indicator, Output, PrevValue and
 * IsConditionSatisfied must be set again after a restore.
 */
#region Directives

using SolnoTix.Charts.Interfaces;
using SolnoTix.UI.Business.Workspace;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SolnoTix.Algo.Core.Interfaces;

#endregion



namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class IndicatorOrder : IIndicatorOrder
    {
        #region Properties

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public decimal TriggerValue { get; set; }

        public bool IsBuy { get; set; }

        public string OutputPropertyName { get; set; }

        public decimal Amount { get; set; }

        public string OutputName
        {
            // Gives an empty string instead of null when no output is linked, for example after a
            // restore whose property name matched no output.
            get { return Output != null ? Output.Name : string.Empty; }
        }

        public IOutput Output { get; set; }

        public IIndicatorAdapter Indicator { get; set; }

        public Guid IndicatorId { get; set; }

        /// <summary>
        /// Null means the next valid reading is only recorded, not compared against the trigger.
        /// </summary>
        public double? PrevValue { get; set; }

        public bool IsConditionSatisfied { get; set; }

        #endregion



        #region Fields

        /// <summary>
        /// Every new order gets a fresh id; the state constructor overwrites it with the saved
        /// OrderId, so a restored order keeps its identity.
        /// </summary>
        private Guid _id = Guid.NewGuid();

        #endregion



        #region Constructor

        public IndicatorOrder()
        {
        }

        public IndicatorOrder(IndicatorOrderState state, IIndicatorAdapter indicator)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            Amount = state.Amount;
            IsBuy = state.IsBuy;
            TriggerValue = state.TriggerValue;
            IndicatorId = state.IndicatorId;
            Id = state.OrderId;
            OutputPropertyName = state.OutputPropertyName;
            Indicator = indicator;

            if (indicator != null)
            {
                // Output stays null when no output has the saved property name, or when no
                // indicator was passed.
                Output = Indicator.Outputs.FirstOrDefault(p => p.PropertyName == state.OutputPropertyName);
            }
        }

        #endregion



        #region Methods

        public IndicatorOrderState BuildState()
        {
            return new IndicatorOrderState
            {
                Amount = Amount,
                IsBuy = IsBuy,
                TriggerValue = TriggerValue,
                IndicatorId = IndicatorId,
                OrderId = Id,
                OutputPropertyName = OutputPropertyName
            };
        }

        #endregion
    }
}
