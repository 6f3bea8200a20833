/*
 * Theme registry that loads the base theme and then merges an image dictionary chosen by the
 * theme's brightness.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Themes;
using Prism.Events;

namespace SolnoTix.UI.Business.Themes
{
	public class TradeThemeRegistry : ThemeRegistry
	{
		public TradeThemeRegistry(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, IApplication application)
            : base(eventAggregator, localizationRegistry, application)
		{
		}

		protected TradeThemeRegistry(IEventAggregator eventAggregator, string[] styleFiles, ILocalizationRegistry localizationRegistry, IApplication application)
			: base(eventAggregator, styleFiles, localizationRegistry, application)
		{
		}

		protected override void LoadTheme(string name, Collection<ResourceDictionary> dictionaries)
		{
			base.LoadTheme(name, dictionaries);

			MergeStyle(dictionaries, @"/SolnoTix.UI;component/Themes/" + GetImageFolder(name) + "Images.xaml");
		}

		private string GetImageFolder(string name)
		{
			var theme = AllThemes.FirstOrDefault(t => t.ThemeName == name);
			// Dark themes get the Light images and light themes the Dark ones, so a dark theme
			// merges /SolnoTix.UI;component/Themes/LightImages.xaml; a name missing from AllThemes
			// gives null, and the path becomes Themes/Images.xaml.
			return theme != null ? (theme.IsDark ? "Light" : "Dark") : null;
		}
	}
}
