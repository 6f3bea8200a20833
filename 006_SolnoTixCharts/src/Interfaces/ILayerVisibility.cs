using SolnoTix.Charts.Enums;
using System.ComponentModel;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    /// <seealso cref="INotifyPropertyChanged" />
    public interface ILayerVisibility : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the visible layers.
        /// </summary>
        /// <value>  
        /// The visible layers.
        /// </value>
        ChartLayerType Layer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        bool IsVisible { get; set; }
    }
}
