/*
 * Gann template with separate minor and major line styles, plus inherited base scale and alert
 * settings.
 */
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface IComplexGannObjectTemplate : IGannObjectTemplate, IAlertHolderTemplate
    {
        ILineTemplate MinorLine
        {
            get;
        }

        ILineTemplate MajorLine
        {
            get;
        }
    }
}
