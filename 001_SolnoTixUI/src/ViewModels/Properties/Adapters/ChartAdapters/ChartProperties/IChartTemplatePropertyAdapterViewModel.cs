namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    using GALVENO.UI.Interfaces;
    using Charts.Templates.Implementation;

    /// <summary>
    /// The properties dialog that edits a chart template.
    /// </summary>
    public interface IChartTemplatePropertyAdapterViewModel : IModelPropertyAdapter<ChartTemplate>
    {
    }
}
