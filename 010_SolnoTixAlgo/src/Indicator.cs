/*
 * Empty abstract base that the concrete indicators derive from in place of Algorithm.
 */
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo
{
    public abstract class Indicator : Algorithm
    {

    }
}
