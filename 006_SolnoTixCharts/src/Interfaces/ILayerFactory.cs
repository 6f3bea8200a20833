using System.Collections.Generic;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface ILayerFactory
    {
        /// <summary>
        /// Lists the layers.
        /// </summary>
        /// <returns></returns>
        IEnumerable<ILayer> ListLayers();
    }
}
