/*
 * Names the units a distance can be measured in, with Undefined as zero.
 */
namespace SolnoTix.Enums
{
    public enum DistanceUnits
    {
        Undefined = 0,
        Percentage = 26,
        Points = 27
    }

}
