/*
 * Rate display styles: default, round brackets or square brackets.
 */
namespace SolnoTix.TerminalModule.ViewModels.Properties.Helpers
{
    public enum RateFormats
    {
        Default,

        RoundBrackets,

        SquareBrackets
    }
}
