namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Creates the layers of a frame's value (Y) ruler.
    /// </summary>
    public interface IValueRulerLayerFactory : ILayerFactory
    {
    }
}
