/*
 * Trend line template with a label font and three label toggles, all on by default. Each toggle
 * has a public string key constant named after it. The line inherits LineExtending None from
 * ExtendibleLineTemplate.
 */
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class TrendLineTemplate : ExtendibleLineTemplate, ITrendLineTemplate
    {
        /// <summary>
        /// The constants keep the LabelVisiblity spelling of the property names they follow.
        /// </summary>
        public const string StartEndLabelVisiblityKey = "TrendLineTemplate_StartEndLabelVisiblity";
        public const string AbsoluteChangeLabelVisiblityKey = "TrendLineTemplate_AbsoluteChangeLabelVisiblity";
        public const string PercentChangeLabelVisiblityKey = "TrendLineTemplate_PercentChangeLabelVisiblity";

        public FontTemplate LabelFont { get; set; }

        public bool StartEndLabelVisiblity { get; set; }

        public bool AbsoluteChangeLabelVisiblity { get; set; }

        public bool PercentChangeLabelVisiblity { get; set; }

        IFontTemplate ITrendLineTemplate.LabelFont => LabelFont;

        public TrendLineTemplate()
        {
            StartEndLabelVisiblity = true;
            AbsoluteChangeLabelVisiblity = true;
            PercentChangeLabelVisiblity = true;
            // The label font takes FontTemplate's own defaults rather than the Arial 8 used by the
            // shape templates.
            LabelFont = new FontTemplate();
        }
    }
}
