/*
 * Lists themes, holds the current one and its palette, and takes a theme to initialize.
 */
namespace GALVENO.UI.Themes
{
	public interface IThemeRegistry
	{
		void Initialize(Theme theme);
		Theme[] AllThemes { get; }
		Theme CurrentTheme { get; set; }
		Palette Palette { get; }
	}
}
