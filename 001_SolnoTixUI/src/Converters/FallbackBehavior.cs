/*
 * Lists three choices of what a converter returns when falling back.
 */
namespace SolnoTix.UI.Converters
{
    public enum FallbackBehavior
    {
        ReturnUnsetValue,
        ReturnOriginalValue,
        ReturnFallbackValue
    }
}
