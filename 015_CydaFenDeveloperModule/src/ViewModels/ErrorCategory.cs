/*
 * Distinguishes errors from warnings.
 */
namespace CydaFen.DeveloperModule.ViewModels
{
    public enum ErrorCategory
    {
        Error,
        Warning
    }
}
