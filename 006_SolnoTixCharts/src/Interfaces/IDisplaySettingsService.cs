/*
 * Manages chart zoom, centering and Y-axis auto sizing. X is handled for the whole chart, and Y
 * both globally and per frame id, with the state kept through IStateManagementService of
 * IDisplaySettingsState.
 */
namespace SolnoTix.Charts.Interfaces
{
    public interface IDisplaySettingsService : IStateManagementService<IDisplaySettingsState>
    {
        /// <summary>
        /// The auto-size flag and the frozen min/max range are set together in one call.
        /// </summary>
        void SetAutoSizeYAxis( bool value, MinMax frozenMinMax );
        bool GetAutoSizeYAxis();
        MinMax GetFrozenMinMaxValue();
        void SetCenterOffsetY( decimal centerOffsetY );
        void SetCenterOffsetY( decimal centerOffsetY, System.Guid frameId );
        decimal GetCorrectCenterOffsetY();
        decimal GetCorrectCenterOffsetY( System.Guid frameId );
        decimal GetCenterOffsetY();
        /// <summary>
        /// isMainFrame defaults to true, so callers that omit it get the main-frame case.
        /// </summary>
        decimal GetCenterOffsetY( System.Guid frameId, bool isMainFrame = true );
        void SetZoomY( decimal zoomY );
        void SetZoomY( decimal zoomY, System.Guid frameId );
        decimal GetZoomY();
        decimal GetZoomY( System.Guid frameId );
        void SetCenterOffsetX( decimal centerOffsetX );
        decimal GetCenterOffsetX();
        void SetPosition( int centralCandleIndex );
        void SetZoomX( decimal zoomX );
        decimal GetZoomX();
        decimal GetItemWidth();
        int GetMaxCentralIndex();
        void ResetZoomY( System.Guid frameId );
        void ResetMinMax();
    }
}
