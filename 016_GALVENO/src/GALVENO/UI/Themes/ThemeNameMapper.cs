/*
 * Translates older theme names to the three current ThemeName values; for example,
 * "Office_BlackTheme" becomes "LightTheme". Any other name, null included, comes back unchanged.
 */
namespace GALVENO.UI.Themes
{
	public static class ThemeNameMapper
	{
		public const string LightThemeName = "LightTheme";
		public const string DarkThemeName = "DarkTheme";
		public const string WhiteThemeName = "WhiteTheme";
		
		public static string Map(string themeName)
		{
			switch (themeName)
			{
					case "Windows8Theme":
					return WhiteThemeName;
					case "VistaTheme":
					return LightThemeName;
					case "Expression_DarkTheme":
					return DarkThemeName;
					case "Office_BlackTheme":
					return LightThemeName;
					case "Office_SilverTheme":
					return LightThemeName;
					case "Office_BlueTheme":
					return WhiteThemeName;
			}

			return themeName;
		}
	}
}
