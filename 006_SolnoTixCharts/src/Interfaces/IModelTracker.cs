using SolnoTix.Charts.Layers.Drawing.Bars;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IModelTracker
    {
        /// <summary>
        /// Gets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        IInstrumentChartViewModel Model { get; }

        /// <summary>
        /// Initializes the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        void Initialize(IInstrumentChartViewModel model);

        /// <summary>
        /// Requests the bar history.
        /// </summary>
        /// <param name="requiredCount">The required count.</param>
        void RequestBarHistory(int requiredCount);

        /// <summary>
        /// Gets the bar shapes.
        /// </summary>
        /// <returns></returns>
        BarShape[] GetBarShapes();
    }
}
