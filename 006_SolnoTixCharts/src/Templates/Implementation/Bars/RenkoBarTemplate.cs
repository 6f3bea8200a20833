/*
 * Adds a box size to bordered bar settings; it starts at 0.
 */
using SolnoTix.Charts.Templates.Interfaces.Bars;

namespace SolnoTix.Charts.Templates.Implementation.Bars
{
    public class RenkoBarTemplate : ExtendedBarTemplate, IRenkoBarTemplate
    {
        public int BoxSize { get; set; }
    }
}
