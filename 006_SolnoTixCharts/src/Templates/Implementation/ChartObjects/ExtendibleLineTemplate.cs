/*
 * Line template with an extension mode, which is None by default.
 */
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.ChartObjects;

namespace SolnoTix.Charts.Templates.Implementation.ChartObjects
{
    public class ExtendibleLineTemplate : ChartLineTemplate, IExtendibleLineTemplate
    {
        public LineExtendings LineExtending { get; set; }

        public ExtendibleLineTemplate()
        {
            LineExtending = LineExtendings.None;
        }
    }
}
