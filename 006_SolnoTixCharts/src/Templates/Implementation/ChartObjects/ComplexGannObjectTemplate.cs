/*
 * Template for multi-line Gann objects, holding one major line, one minor line and a base scale.
 * Both lines are forest green. Only the major line gets width 2, so the minor one keeps
 * ChartLineTemplate's default width. The interface exposes both lines as ILineTemplate.
 */
using System;
using System.Drawing;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ComplexGannObjectTemplate : AlertHolderTemplate, IComplexGannObjectTemplate
    {
        public ChartLineTemplate MajorLine { get; set; }

        public ChartLineTemplate MinorLine { get; set; }

        public decimal BaseScale { get; set; }

        ILineTemplate IComplexGannObjectTemplate.MajorLine => MajorLine;

        ILineTemplate IComplexGannObjectTemplate.MinorLine => MinorLine;

        public ComplexGannObjectTemplate()
        {
            MajorLine = new ChartLineTemplate
            {
                Color = Color.ForestGreen,
                Width = 2
            };
            MinorLine = new ChartLineTemplate
            {
                Color = Color.ForestGreen
            };
            // A base scale of one is the default.
            BaseScale = Decimal.One;
        }
    }
}
