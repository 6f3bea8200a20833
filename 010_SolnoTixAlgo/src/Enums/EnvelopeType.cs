/*
 * Two ways to size an envelope: percentage-based or pips-based.
 */
namespace SolnoTix.Algo.Enums
{
    public enum EnvelopeType
    {
        PercentageBased,

        PipsBased
    }
}
