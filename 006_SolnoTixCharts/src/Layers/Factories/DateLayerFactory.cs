/*
 * Supplies the layers for the date ruler: the ruler itself, then a crosshair layer that is
 * included only while the visibility service reports the crosshair as visible, then the balloon
 * layer.
 */
namespace SolnoTix.Charts.Layers.Factories
{
    using SolnoTix.Charts.Interfaces;
    using SolnoTix.Charts.Layers.DateRuler;
    using System.Collections.Generic;

    public class DateLayerFactory : IDateLayerFactory
    {
        private readonly DateBalloonLayer _dateBalloonLayer;
        private readonly DateCrossHairLayer _dateCrossHairLayer;
        private readonly DateRulerLayer _dateRulerLayer;
        private readonly ILayerVisibilityService _layerVisibilityService;

        public DateLayerFactory(
            DateCrossHairLayer dateCrossHairLayer,
            DateRulerLayer dateRulerLayer,
            ILayerVisibilityService layerVisibilityService,
            DateBalloonLayer dateBalloonLayer)
        {
            _dateCrossHairLayer = dateCrossHairLayer;
            _dateRulerLayer = dateRulerLayer;
            _layerVisibilityService = layerVisibilityService;
            _dateBalloonLayer = dateBalloonLayer;
        }

        /// <summary>
        /// Because this is an iterator, the crosshair check runs when enumeration reaches it, not
        /// when the method is called. Each enumeration therefore reflects the visibility at that
        /// moment.
        /// </summary>
        public IEnumerable<ILayer> ListLayers()
        {
            yield return _dateRulerLayer;
            if (_layerVisibilityService.IsCrossHairVisible())
            {
                yield return _dateCrossHairLayer;
            }
            yield return _dateBalloonLayer;
        }
    }
}
