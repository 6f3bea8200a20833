namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The size of the Y ruler.
    /// </summary>
    public interface IYRulerSizeService : ISizeService
    {
    }
}
