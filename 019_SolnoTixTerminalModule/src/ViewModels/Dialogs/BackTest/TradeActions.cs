/*
 * Bit flags, so one value can combine several actions, for example OpenBuy | CloseSell gives 1 + 8
 * = 9.
 */
using System;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    [Flags]
    public enum TradeActions
    {
        None = 0,
        OpenBuy = 1,
        OpenSell = 2,
        CloseBuy = 4,
        CloseSell = 8
    }
}
