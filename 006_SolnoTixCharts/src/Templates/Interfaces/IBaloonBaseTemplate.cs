/*
 * Common balloon settings that derived balloon templates inherit: a line template and a font.
 */
namespace SolnoTix.Charts.Templates.Interfaces
{
    public interface IBaloonBaseTemplate
    {
        ILineTemplate Line { get; }

        IFontTemplate Font { get; }
    }
}
