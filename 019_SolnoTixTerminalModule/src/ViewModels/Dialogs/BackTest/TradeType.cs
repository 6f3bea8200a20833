/*
 * Direction of a trade: none, short or long; None is the default value 0.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public enum TradeType
    {
        None,
        Short,
        Long
    }
}
