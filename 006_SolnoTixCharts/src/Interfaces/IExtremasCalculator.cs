using System.Drawing;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the calculation of the extremas of the frame. 
    /// </summary>
    public interface IExtremasCalculator
    {
        /// <summary>
        /// Gets the minimum maximum value.
        /// </summary>
        /// <returns></returns>
        MinMax GetMinMax();

        /// <summary>
        /// Creates the areas.
        /// </summary>
        /// <param name="yTransformationService">The y transformation service.</param>
        /// <returns></returns>
        Rectangle[] CreateAreas(IYTransformationService yTransformationService);
    }
}
