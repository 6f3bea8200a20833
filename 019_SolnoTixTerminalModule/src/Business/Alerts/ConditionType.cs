/*
 * Lists the comparison and crossing kinds an alert condition can use.
 */
namespace SolnoTix.TerminalModule.Business.Alerts
{
    public enum ConditionType
    {
        Crosses,
        CrossesBelow,
        CrossesAbove,
        Higher,
        HigherOrEqual,
        Lower,
        LowerOrEqual
    }
}
