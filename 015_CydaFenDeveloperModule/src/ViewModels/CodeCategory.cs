/*
 * Separates standard code from user-defined code.
 */
namespace CydaFen.DeveloperModule.ViewModels
{
    public enum CodeCategory
    {
        Standard,
        UserDefined
    }
}
