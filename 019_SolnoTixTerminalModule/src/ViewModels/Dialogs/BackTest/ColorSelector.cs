/*
 * Delegate that maps a nullable decimal to a text color, so each implementation must also handle
 * null.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public delegate TextColor ColorSelector(decimal? value);
}
