namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Creates the layers of a chart frame (bars, objects, cross-hair ...).
    /// </summary>
    public interface IChartLayerFactory : ILayerFactory
    {
    }
}
