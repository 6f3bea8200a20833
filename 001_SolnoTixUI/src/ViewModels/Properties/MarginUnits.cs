/*
 * Units in which print margins are expressed: centimeters or inches.
 */
namespace SolnoTix.UI.ViewModels.Properties
{
    public enum MarginUnits
    {
        Centimeters,
        Inches
    }
}
