/*
 * Indicator is an empty base class that adds nothing to Algorithm's initialization and calculation
 * flow.
 */
namespace SolnoTix.Algo.Data
{
    public abstract class Indicator : Algorithm
    {
    }
}
