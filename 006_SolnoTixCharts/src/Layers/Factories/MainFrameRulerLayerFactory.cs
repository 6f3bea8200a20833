/*
 * Supplies the value ruler layers for the main frame. Price marks, extremum balloons and value
 * ruler balloons are always included. The horizontal line balloon layer and the value crosshair
 * layer follow only when their visibility settings are on. The collaborators are injected once,
 * and the settings are read lazily while the sequence is enumerated.
 */
namespace SolnoTix.Charts.Layers.Factories
{
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.ValueRuler;
    using System.Collections.Generic;

    public class MainFrameRulerLayerFactory : IValueRulerLayerFactory
    {
        private readonly MarksLayer _marksLayer;
        private readonly ExtremasBaloonsLayer _extremasBaloonsLayer;
        private readonly ValueRulerBalloonLayer _valueRulerBalloonLayer;
        private readonly HorizontalLineBalloonLayer _horizontalLineBalloonLayer;
        private readonly ValueCrossHairLayer _valueCrossHairLayer;
        private readonly ILayerVisibilityService _layerVisibilityService;

        public MainFrameRulerLayerFactory(
            MarksLayer marksLayer,
            ExtremasBaloonsLayer extremasBaloonsLayer,
            ValueRulerBalloonLayer valueRulerBalloonLayer,
            ValueCrossHairLayer valueCrossHairLayer,
            ILayerVisibilityService layerVisibilityService,
            HorizontalLineBalloonLayer horizontalLineBalloonLayer)
        {
            _marksLayer = marksLayer;
            _extremasBaloonsLayer = extremasBaloonsLayer;
            _valueRulerBalloonLayer = valueRulerBalloonLayer;
            _valueCrossHairLayer = valueCrossHairLayer;
            _layerVisibilityService = layerVisibilityService;
            _horizontalLineBalloonLayer = horizontalLineBalloonLayer;
        }

        public IEnumerable<ILayer> ListLayers()
        {
            yield return _marksLayer;
            yield return _extremasBaloonsLayer;
            yield return _valueRulerBalloonLayer;
            // The horizontal line setting is a property while the crosshair setting is a method.
            // Both are read each time enumeration reaches them, so a later enumeration can return
            // a different set of layers.
            if (_layerVisibilityService.IsHorizontalLinePriceLevelVisible)
            {
                yield return _horizontalLineBalloonLayer;
            }
            if (_layerVisibilityService.IsCrossHairVisible())
            {
                yield return _valueCrossHairLayer;
            }
        }
    }
}
