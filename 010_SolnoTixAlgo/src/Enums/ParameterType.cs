/*
 * Editor kinds for algorithm parameters: Integer, Double, Enumeration or BarsForward.
 */
namespace SolnoTix.Algo.Enums
{
    public enum ParameterType
    {
        Integer,

        Double,

        Enumeration,

        BarsForward
    }
}
