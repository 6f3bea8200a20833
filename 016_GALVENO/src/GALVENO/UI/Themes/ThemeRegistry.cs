/*
 * Owns the application's three themes and applies one in four steps: it rebuilds the application's
 * merged resource dictionaries, loads the matching Telerik palette preset, sets fonts for the
 * current culture and copies palette colors into Palette. Setting CurrentTheme publishes
 * BeforeThemeChangedEvent, applies the theme through Initialize, then publishes
 * AfterThemeChangedEvent. Calling Initialize directly applies a theme without those events. The
 * registry also listens for LocalizationChangingEvent, so fonts follow a language switch once a
 * theme has been applied.
 */
using System;
using IxneDor.Helpers;
using GALVENO.UI.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.Events;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels;
using Prism.Events;
using Telerik.Windows.Controls;

namespace GALVENO.UI.Themes
{
	public class ThemeRegistry : ViewModels.ViewModelBase, IThemeRegistry
	{
		#region Fields

		private static readonly string CurrentThemePropertyName = PropertyName.For<ThemeRegistry>(p => p.CurrentTheme);
		private const int DefaultFontSize = 12;
		private const string VisualStudio2013Key = "VisualStudio2013";
		private const string Office2013Key = "Office2013";
		private const string VisualStudio2013BluePalette = "Blue";
		private const string VisualStudio2013DarkPalette = "Dark";
		private const string Office2013WhitePalette = "White";
		/// <summary>
		/// Static snapshot of the Source of every dictionary merged into the application before the
		/// first theme load. It is taken once per process and merged again after the Telerik styles
		/// on every load.
		/// </summary>
		private static string[] _defaultStyles;
		/// <summary>
		/// Style file names that are appended to the Telerik theme assembly path. The public
		/// constructor uses GetCommonStyleFiles; subclasses may pass their own list.
		/// </summary>
		private readonly string[] _styleFiles;
		private readonly IApplication _application;
		private readonly ILocalizationRegistry _localizationRegistry;
		private readonly FontFamily _chineseFontFamily = FontHelper.CreateFontFamily("Microsoft Yahei");
		private readonly FontFamily _defaultFontFamily = FontHelper.CreateFontFamily("Segoe UI");
		private Theme _currentTheme;

		#endregion

		protected static string[] GetCommonStyleFiles()
		{
			return new[]
			{
				"System.Windows",
				"Telerik.Windows.Controls",
				"Telerik.Windows.Controls.Data",
				"Telerik.Windows.Controls.Docking",
				"Telerik.Windows.Controls.GridView",
				"Telerik.Windows.Controls.Input",
				"Telerik.Windows.Controls.Navigation"
			};
		}
		
		#region Properties
		/// <summary>
		/// Gets or sets the current theme
		/// </summary>
		public Theme CurrentTheme
		{
			get { return _currentTheme; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				// If the same instance is already applied, no events are published and nothing is
				// reloaded.
				if (_currentTheme == value)
				{
					return;
				}

				EventAggregator.GetEvent<BeforeThemeChangedEvent>().Publish(null);

				Initialize(value);

				EventAggregator.GetEvent<AfterThemeChangedEvent>().Publish(null);
			}
		}

		public void Initialize(Theme theme)
		{
			// The field is set before LoadTheme because SetFonts reads
			// CurrentTheme.TelerikThemeKey. Setting it afterwards would apply fonts for the
			// previous theme, or dereference null on the first call.
			_currentTheme = theme;

			LoadTheme(theme.ThemeName, _application.Resources.MergedDictionaries);

			Logger.Info("Theme changed {0}({1})", theme.TelerikThemeKey, theme.ColorVariation);
			OnPropertyChanged(CurrentThemePropertyName);
		}

		public Theme[] AllThemes { get; }

		public Palette Palette { get; }
		#endregion

		#region Ctor
		public ThemeRegistry(
			IEventAggregator eventAggregator,
			ILocalizationRegistry localizationRegistry,
			IApplication application)
			: this(eventAggregator, GetCommonStyleFiles(), localizationRegistry, application)
		{
		}
			
		protected ThemeRegistry(IEventAggregator eventAggregator, string[] styleFiles, 
			ILocalizationRegistry localizationRegistry, IApplication application)
			: base(localizationRegistry, eventAggregator)
		{
			_styleFiles = styleFiles;
			_localizationRegistry = localizationRegistry;
			_application = application;
			Palette = new Palette();

			eventAggregator.GetEvent<LocalizationChangingEvent>().Subscribe(OnLocalizationChangingEvent);
			
			AllThemes = new[]
			{
				CreateTheme("Theme_Light", VisualStudio2013Key, ThemeNameMapper.LightThemeName, VisualStudio2013BluePalette, false),
				CreateTheme("Theme_Dark", VisualStudio2013Key, ThemeNameMapper.DarkThemeName, VisualStudio2013DarkPalette, true),
				CreateTheme("Theme_White", Office2013Key, ThemeNameMapper.WhiteThemeName, Office2013WhitePalette, false)
			};
			AddChild(AllThemes);
		}
		#endregion
		#region Private Methods

		private void OnLocalizationChangingEvent(LocalizationChangingEventArgs args)
		{
			// Before any theme is applied, CurrentTheme is null and SetFonts would dereference it,
			// so the event is ignored. The culture id comes from the event arguments, not from the
			// current provider.
			if (args == null || CurrentTheme == null)
			{
				return;
			}
			SetFonts(args.LanguageInfo.CultureId);
		}

		private Theme CreateTheme(string key, string telerikThemeKey, string themeName, string colorVariation, bool isDark)
		{
			return new Theme(key, telerikThemeKey, themeName, colorVariation, isDark, _localizationRegistry);
		}

		protected virtual void LoadTheme(string name, Collection<ResourceDictionary> dictionaries)
		{
			// A name not found in AllThemes leaves theme and telerikKey null. No preset or palette
			// case then matches, so LoadThemePreset and SetPaletteResources do nothing.
			var theme = AllThemes.FirstOrDefault(e => e.ThemeName == name);

			var telerikKey = theme?.TelerikThemeKey;
			MergeStyles(dictionaries, telerikKey);
			// The preset must load before SetPaletteResources, which reads the Telerik palette
			// colors that the preset has just set.
			LoadThemePreset(telerikKey, theme?.ColorVariation);
			SetFonts(_localizationRegistry.CurrentProvider.CultureId);
			SetPaletteResources(telerikKey);
		}

		private void MergeStyles(Collection<ResourceDictionary> dictionaries, string key)
		{
			// The snapshot is taken only while the field is null, so later loads reuse it instead
			// of reading back the Telerik dictionaries this method merged itself.
			if (_defaultStyles == null)
			{
				_defaultStyles = dictionaries.Select(e => e.Source.ToString())
					.ToArray();
			}

			dictionaries.Clear();

			foreach (var file in _styleFiles)
			{
				// With key "VisualStudio2013" and file "Telerik.Windows.Controls", this gives
				// "/Telerik.Windows.Themes.VisualStudio2013;component/Themes/Telerik.Windows.Controls.xaml".
				MergeStyle(dictionaries, "/Telerik.Windows.Themes." + key + ";component/Themes/" + file + ".xaml");
			}

			// Application dictionaries are merged after the theme files, so when a key appears in
			// both, WPF resolves it to the application's resource.
			foreach (var styleFileExtension in _defaultStyles)
			{
				MergeStyle(dictionaries, styleFileExtension);
			}
		}

		protected static void MergeStyle(Collection<ResourceDictionary> dictionaries, string path)
		{
			dictionaries.Add(new ResourceDictionary { Source = new Uri(path, UriKind.RelativeOrAbsolute) });
		}

		private static void LoadThemePreset(string telerikKey, string colorVariation)
		{
			switch (telerikKey)
			{
				case VisualStudio2013Key:

					// A variation that matches neither constant, or a key other than the two
					// constants, loads no preset and leaves the Telerik palette as it was.
					if (colorVariation == VisualStudio2013BluePalette)
					{
						VisualStudio2013Palette.LoadPreset(VisualStudio2013Palette.ColorVariation.Blue);
					}
					if (colorVariation == VisualStudio2013DarkPalette)
					{
						VisualStudio2013Palette.LoadPreset(VisualStudio2013Palette.ColorVariation.Dark);
					}

					break;

				case Office2013Key:
					if (colorVariation == Office2013WhitePalette)
					{
						Office2013Palette.LoadPreset(Office2013Palette.ColorVariation.White);
					}
					break;
			}
		}

		private void SetFonts(int cultureId)
		{
			// Culture id 161 selects _chineseFontFamily; every other id uses _defaultFontFamily.
			var fontFamily = cultureId == 161 ? _chineseFontFamily : _defaultFontFamily;

			switch (CurrentTheme.TelerikThemeKey)
			{
					case VisualStudio2013Key:
					VisualStudio2013Palette.Palette.FontFamily = fontFamily;
					break;
					case Office2013Key:
					// With DefaultFontSize 12, the Office2013 sizes become XXS 9, XS 11, S 12,
					// FontSize 13, L 12 and XL 15. VisualStudio2013 only gets the font family.
					Office2013Palette.Palette.FontSizeXXS = DefaultFontSize - 3;
					Office2013Palette.Palette.FontSizeXS = DefaultFontSize - 1;
					Office2013Palette.Palette.FontSizeS = DefaultFontSize;
					Office2013Palette.Palette.FontSize = DefaultFontSize + 1;
					Office2013Palette.Palette.FontSizeL = DefaultFontSize;
					Office2013Palette.Palette.FontSizeXL = DefaultFontSize + 3;

					Office2013Palette.Palette.FontFamily = fontFamily;
					break;
			}
		}

		private void SetPaletteResources(string telerikKey)
		{
			switch (telerikKey)
			{
					case VisualStudio2013Key:
					// New brushes are created on every load from the colors the preset just set.
					// The two themes feed each role from different colors; for example,
					// BorderBrush comes from BasicColor here and from HighDarkColor for
					// Office2013.
					Palette.InvertedBrush = new SolidColorBrush(VisualStudio2013Palette.Palette.MarkerColor);
					Palette.MainBrush = new SolidColorBrush(VisualStudio2013Palette.Palette.MainColor);
					Palette.BorderBrush = new SolidColorBrush(VisualStudio2013Palette.Palette.BasicColor);
					Palette.DisabledBorderBrush = new SolidColorBrush(VisualStudio2013Palette.Palette.ComplementaryColor);
					Palette.AccentBrush = new SolidColorBrush(VisualStudio2013Palette.Palette.AccentColor);
					Palette.AccentMainBrush = new SolidColorBrush(VisualStudio2013Palette.Palette.AccentMainColor);
					break;
				case Office2013Key:
					Palette.InvertedBrush = new SolidColorBrush(Office2013Palette.Palette.InvertedColor);
					Palette.MainBrush = new SolidColorBrush(Office2013Palette.Palette.MainColor);
					Palette.BorderBrush = new SolidColorBrush(Office2013Palette.Palette.HighDarkColor);
					Palette.DisabledBorderBrush = new SolidColorBrush(Office2013Palette.Palette.MediumDarkColor);
					Palette.AccentBrush = new SolidColorBrush(Office2013Palette.Palette.AccentColor);
					Palette.AccentMainBrush = new SolidColorBrush(Office2013Palette.Palette.AccentMainColor);
					break;
			}
		}
		#endregion
	}
}
