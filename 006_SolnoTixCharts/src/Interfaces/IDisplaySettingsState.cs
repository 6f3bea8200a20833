/*
 * Holds the display values to be stored: global Y center offset and zoom, X zoom, the frozen
 * visible range, and per-frame Y zooms and center offsets keyed by frame Guid.
 */
using System;

using IxneDor.Collections;

namespace SolnoTix.Charts.Interfaces
{
    public interface IDisplaySettingsState
    {
        decimal CenterOffsetY { get; set; }
        decimal FrozenMinVisibleValue { get; set; }
        decimal FrozenMaxVisibleValue { get; set; }
        decimal ZoomX { get; set; }
        decimal ZoomY { get; set; }
        SerializableDictionary<Guid, decimal> YZooms { get; set; }
        SerializableDictionary<Guid, decimal> YCenterOffcets { get; set; }
    }
}
