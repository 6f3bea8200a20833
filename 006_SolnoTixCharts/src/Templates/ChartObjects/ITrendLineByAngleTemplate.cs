/*
 * Trend line template plus a flag for showing the angle label.
 */
namespace SolnoTix.Charts.Templates.ChartObjects
{
    public interface ITrendLineByAngleTemplate : ITrendLineTemplate
    {
        bool AngleLabelVisibility
        {
            get;
        }
    }
}
