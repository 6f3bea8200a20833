/*
 * Trend line by angle: adds an angle label shown by default, and a string key named after that
 * setting.
 */
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class TrendLineByAngleTemplate : TrendLineTemplate, ITrendLineByAngleTemplate
    {
        public const string AngleLabelVisibilityKey = "TrendLineByAngleTemplate_AngleLabelVisibility";

        public bool AngleLabelVisibility { get; set; }

        public TrendLineByAngleTemplate()
        {
            AngleLabelVisibility = true;
        }
    }
}
