using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The interface of the view-model for the trading systems view.
    /// </summary>
    public interface ITradingSystemsViewModel
    {
        /// <summary>
        /// Gets the command to add a trading system to a frame.
        /// </summary>
        IDelegateCommand AddTradingSystemCommand
        {
            // Takes no parameter; the target frame comes from the view-model's context.
            get;
        }

        /// <summary>
        /// Gets the command to display attached to a frame trading systems view.
        /// </summary>
        IDelegateCommand AttachedTradingSystemsCommand
        {
            get;
        }

        /// <summary>
        /// Gets the command to delete a <see cref="ITradingSystemAdapter">trading system</see>.
        /// </summary>
        IDelegateCommand<ITradingSystemAdapter> DeleteTradingSystemCommand
        {
            get;
        }

        /// <summary>
        /// Gets the command to edit a <see cref="ITradingSystemObject">trading system</see> properties.
        /// </summary>
        IDelegateCommand<ITradingSystemObject> EditTradingSystemPropertiesCommand
        {
            get;
        }

        /// <summary>
        /// Gets the command to show/hide <see cref="ITradingSystemAdapter">trading system</see> events.
        /// </summary>
        IDelegateCommand<ITradingSystemAdapter> ShowTradingSystemEventsCommand
        {
            // One command toggles showing and hiding, depending on the current state.
            get;
        }

        /// <summary>
        /// Gets the command to start/stop selected adapter in the Attached trading systems view.
        /// </summary>
        IDelegateCommand<ITradingSystemAdapter> StartStopTradingSystemCommand
        {
            // One command toggles starting and stopping, depending on the adapter's current state.
            get;
        }

        /// <summary>
        /// Gets the command to add selected indicator to the specified trading system
        /// </summary>
        IDelegateCommand<ITradingSystemAdapter> AddSelectedIndicatorCommand
        {
            get;
        }
    }
}
