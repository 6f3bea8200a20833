namespace SolnoTix.Charts.Templates.Interfaces
{
    /// <summary>
    /// Callout that also chooses its placement on the Y axis or the chart.
    /// </summary>
    public interface IBaloonTemplateEx : IBaloonTemplate, IBaloonBaseTemplate
    {
        BaloonPlacement Placement { get; }
    }
}
