/*
 * Describes one selectable theme: a localization key for its display name, plus the Telerik theme
 * key, color variation and ThemeName that ThemeRegistry uses to find and load it. DisplayName is
 * resolved when the theme is built and again on every localization change.
 */
using System;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;

namespace GALVENO.UI.Themes
{
	public class Theme : LocalizableObject
	{
		public string ThemeKey { get; private set; }

		public string DisplayName { get; private set; }
		
		public string ThemeName { get; private set; }

		public string TelerikThemeKey { get; private set; }

		public bool IsDark { get; private set; }

		public string ColorVariation { get; private set; }

		public Theme(string themeKey, string telerikThemeKey, string themeName, string colorVariation, bool isDark, ILocalizationRegistry registry) : base(registry)
		{
			IsDark = isDark;
			TelerikThemeKey = telerikThemeKey;
			ThemeKey = themeKey;
			ThemeName = themeName;
			SetDisplayName();
			ColorVariation = colorVariation;
		}

		public override string ToString()
		{
			return ThemeName;
		}

		protected override void OnLocalizationChangedEvent(EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);
			SetDisplayName();
		}

		private void SetDisplayName()
		{
			// DisplayName is the registry's string for ThemeKey, such as "Theme_Dark". ToString
			// returns ThemeName instead of this localized text.
			DisplayName = GetString(ThemeKey);
		}
	}
}
