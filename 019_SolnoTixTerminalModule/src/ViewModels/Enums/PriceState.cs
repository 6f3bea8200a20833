/*
 * Direction of a price change: up, unchanged or down. MovedUp is the default value 0.
 */
namespace SolnoTix.TerminalModule.ViewModels.Enums
{
    public enum PriceState
    {
        MovedUp,
        Unchanged,
        MovedDown
    }
}
