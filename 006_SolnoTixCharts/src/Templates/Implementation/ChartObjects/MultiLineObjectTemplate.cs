/*
 * Holds a label font, one major line and an array of level lines. It has no constructor, so all
 * three are null until set; FibonacciObjectTemplate fills them.
 */
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class MultiLineObjectTemplate : AlertHolderTemplate, IFibonacciObjectTemplate
    {
        public FontTemplate LabelFont { get; set; }

        public ChartLineTemplate MajorLine { get; set; }

        public ExtendedLevelLineTemplate[] MinorLines { get; set; }

        ILineTemplate IFibonacciObjectTemplate.MajorLine => MajorLine;

        /// <summary>
        /// Returns the same array through array covariance, so storing a
        /// non-ExtendedLevelLineTemplate element through the interface throws
        /// ArrayTypeMismatchException.
        /// </summary>
        IExtendedLevelLineTemplate[] IFibonacciObjectTemplate.MinorLines => MinorLines;
    }
}
