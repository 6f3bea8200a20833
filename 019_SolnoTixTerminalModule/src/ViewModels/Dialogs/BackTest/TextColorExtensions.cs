/*
 * Maps a TextColor to a WPF color: Red and Green to their named colors, and every other value,
 * Normal included, to black.
 */
using System.Windows.Media;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.BackTest
{
    public static class TextColorExtensions
    {
        public static Color ToColor(this TextColor textColor)
        {
            switch (textColor)
            {
                case TextColor.Red:
                    return Colors.Red;
                case TextColor.Green:
                    return Colors.Green;
                default:
                    return Colors.Black;
            }
        }
    }
}
