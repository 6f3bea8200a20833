// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the column width.
namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Width of a grid column.
    /// </summary>
    public struct GridViewLength
    {
        /// <summary>
        /// Creates a width in pixels.
        /// </summary>
        public GridViewLength(double value)
            : this(value, GridViewLengthUnitType.Pixel)
        {
        }

        /// <summary>
        /// Creates a width in the given unit.
        /// </summary>
        public GridViewLength(double value, GridViewLengthUnitType unitType)
            : this(value, unitType, value, value)
        {
        }

        /// <summary>
        /// Creates a width with its measured values.
        /// </summary>
        public GridViewLength(double value, GridViewLengthUnitType unitType, double desiredValue, double displayValue)
        {
            this.Value = value;
            this.UnitType = unitType;
            this.DesiredValue = desiredValue;
            this.DisplayValue = displayValue;
        }

        /// <summary>
        /// The width in its unit.
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// The unit.
        /// </summary>
        public GridViewLengthUnitType UnitType { get; }

        /// <summary>
        /// Whether the width follows the content.
        /// </summary>
        public bool IsAuto => this.UnitType == GridViewLengthUnitType.Auto;

        /// <summary>
        /// The width the content wants.
        /// </summary>
        public double DesiredValue { get; }

        /// <summary>
        /// The width shown.
        /// </summary>
        public double DisplayValue { get; }
    }
}
