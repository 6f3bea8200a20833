/*
 * Gann line: base scale and alerts plus an extendible line style.
 */
namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IGannLineTemplate : IGannObjectTemplate, IAlertHolderTemplate
    {
        IExtendibleLineTemplate Line
        {
            get;
        }
    }
}
