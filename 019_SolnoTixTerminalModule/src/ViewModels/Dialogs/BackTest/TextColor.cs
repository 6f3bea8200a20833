/*
 * Text colors for back-test values, normal, red or green, as returned by ColorSelector.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public enum TextColor
    {
        Normal,
        Red,
        Green
    }
}
