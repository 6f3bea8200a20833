/*
 * Implements the value ruler factory contract with an enumeration that yields no layers at all.
 */
namespace SolnoTix.Charts.Layers.Factories
{
    using SolnoTix.Charts.Interfaces;
    using System.Collections.Generic;

    public class NullLayerFactory : IValueRulerLayerFactory
    {
        public IEnumerable<ILayer> ListLayers()
        {
            yield break;
        }
    }
}
