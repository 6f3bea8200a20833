namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Creates the layers of the chart's date ruler.
    /// </summary>
    public interface IDateLayerFactory : ILayerFactory
    {
    }
}
