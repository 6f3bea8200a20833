/*
 * Gann line template: one extendible forest green line with LineExtending None from its base, and
 * a base scale of one. The interface exposes the line as IExtendibleLineTemplate.
 */
using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class GannLineTemplate : AlertHolderTemplate, IGannLineTemplate
    {
        public ExtendibleLineTemplate Line { get; set; }

        public decimal BaseScale { get; set; }

        IExtendibleLineTemplate IGannLineTemplate.Line => Line;

        public GannLineTemplate()
        {
            Line = new ExtendibleLineTemplate
            {
                Color = Color.ForestGreen,
            };
            BaseScale = decimal.One;
        }
    }
}
