using GALVENO.UI.ViewModels;

namespace SolnoTix.Charts.Services.Interfaces
{
    /// <summary>
    /// Represents a data inspection properties of the <see cref="IDataInspectionPropertyView" />.
    /// </summary>
    public interface IDataInspectionProperties : ICommonGridPropertyViewModel
    {
        /// <summary>
        /// Gets or sets the value indicating whether whether colors should
        /// be used when displaying output variables.
        /// </summary>
        bool UseColorsForOutputVariables { get; set; }

        /// <summary>
        /// Gets or sets the value indicating whether whether data inspection chart cross
        /// cursor shoulld track on selected indicator data point or chart movement.
        /// </summary>
        bool TrackCursorMovements { get; set; }

        /// <summary>
        /// Gets or sets the data value decimal precision count.
        /// </summary>
        int DataValueDecimalPrecision { get; set; }
    }
}
