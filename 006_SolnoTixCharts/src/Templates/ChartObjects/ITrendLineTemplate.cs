/*
 * Extendible line with alerts plus label settings: one font for three separately toggled labels
 * showing the start/end points, the absolute change and the percent change.
 */
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface ITrendLineTemplate : IExtendibleLineTemplate
    {
        IFontTemplate LabelFont
        {
            get;
        }

        bool StartEndLabelVisiblity
        {
            get;
        }

        bool AbsoluteChangeLabelVisiblity
        {
            get;
        }

        bool PercentChangeLabelVisiblity
        {
            get;
        }
    }
}
