/*
 * Chooses between printing in full color or in black and white.
 */
namespace SolnoTix.UI.ViewModels.Properties
{
    public enum PrintMode
    {
        FullColor,
        BlackAndWhite
    }
}
