/*
 * Renko bar template that adds an integer box size to the extended bar colors.
 */
namespace SolnoTix.Charts.Templates
{
    public interface IRenkoBarTemplate : IExtendedBarTemplate, IBarTemplate
    {
        int BoxSize { get; }
    }
}
