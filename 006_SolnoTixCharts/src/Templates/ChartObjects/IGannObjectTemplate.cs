/*
 * Base for Gann templates: alert settings plus a decimal base scale.
 */
namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IGannObjectTemplate : IAlertHolderTemplate
    {
        decimal BaseScale
        {
            get;
        }
    }
}
