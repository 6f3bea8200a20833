/*
 * Lists layer visibility entries and accepts the visible layer types in one call.
 */
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Layers;
using System.Collections.Generic;

namespace SolnoTix.Charts.Interfaces
{
    public interface ILayersCollection : IList<LayerVisibilityInfo>
    {
        void SetVisibleLayers(IList<ChartLayerType> visibleLayers);
    }
}
