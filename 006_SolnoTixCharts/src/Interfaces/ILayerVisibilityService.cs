using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface ILayerVisibilityService
    {
        /// <summary>
        /// Updates the is grid lines visible.
        /// </summary>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        void UpdateIsGridLinesVisible(bool isVisible);

        /// <summary>
        /// Determines whether this instance is grid lines visible.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is grid lines visible; otherwise, <c>false</c>.
        /// </returns>
        bool IsGridLinesVisible();

        /// <summary>
        /// Updates the is horizontal line price level visible.
        /// </summary>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        void UpdateIsHorizontalLinePriceLevelVisible(bool isVisible);

        /// <summary>
        /// Gets a value indicating whether this instance is horizontal line price level visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is horizontal line price level visible; otherwise, <c>false</c>.
        /// </value>
        bool IsHorizontalLinePriceLevelVisible { get; }

        /// <summary>
        /// Updates the cross hair visiblity.
        /// </summary>
        /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
        void UpdateIsCrossHairVisible(bool isVisible);

        /// <summary>
        /// Determines whether this instance is cross hair visible.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is cross hair visible; otherwise, <c>false</c>.
        /// </returns>
        bool IsCrossHairVisible();

        /// <summary>
        /// Determines whether the layer is visible.
        /// </summary>
        /// <param name="layer">The layer.</param>
        /// <returns>
        ///   <c>true</c> if [is layer visible] [the specified layer]; otherwise, <c>false</c>.
        /// </returns>
        bool IsLayerVisible(ChartLayerType layer);

        /// <summary>
        /// Updates the visible layers.
        /// </summary>
        /// <param name="visibleLayers">The visible layers.</param>
        void UpdateVisibleLayers(ChartLayerType[] visibleLayers);
        /// <summary>
        /// Shows or hides the high and low zone, in the same way as the other Update methods here.
        /// </summary>
        void UpdateIsHighLowZoneVisible(bool isVisible);
        /// <summary>
        /// Returns the value last set by UpdateIsHighLowZoneVisible.
        /// </summary>
        bool IsHighLowZoneVisible();
    }
}
