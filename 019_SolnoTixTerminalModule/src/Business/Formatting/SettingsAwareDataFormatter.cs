/*
 * Gives the base data formatter its rate wrap characters and its time zone. These are read from
 * the global settings in the property registry on each access, so a settings change takes effect
 * on the next formatting call without recreating the formatter.
 */
namespace SolnoTix.TerminalModule.Business.Formatting
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
	using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
	using SolnoTix.TerminalModule.ViewModels.Properties.ViewModels;
	using GALVENO.Services.Localization;

	public class SettingsAwareDataFormatter : SolnoTix.DataFormatter
	{
		private readonly IPropertyRegistry _propertyRegistry;

		/// <summary>
		/// Not cached, so every wrap-symbol and time-zone lookup sees the current settings object.
		/// </summary>
		private GlobalSettingsPropertyViewModel Settings
		{
			get
			{
				return _propertyRegistry.Properties.GlobalSettings;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Out of standard. This rule is incompatible with Prism.")]
		protected override char LeftWrapSymbol
		{
			get
			{
				switch (this.Settings.RateFormat)
				{
					case RateFormats.RoundBrackets:
						return '(';
					case RateFormats.SquareBrackets:
						return '[';
					// Any other rate format yields the null character as the wrap symbol, and
					// RightWrapSymbol mirrors this.
					default:
						return '\0';
				}
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Out of standard. This rule is incompatible with Prism.")]
		protected override char RightWrapSymbol
		{
			get
			{
				switch (this.Settings.RateFormat)
				{
					case RateFormats.RoundBrackets:
						return ')';
					case RateFormats.SquareBrackets:
						return ']';
					default:
						return '\0';
				}
			}
		}

		protected override TimeZoneInfo SelectedTimeZone
		{
			get
			{
				// Whatever time zone the settings hold, including null, is passed to the base
				// class as is.
				return Settings.TimeZone;
			}
		}

		public SettingsAwareDataFormatter(IPropertyRegistry propertyRegistry, ILocalizationService localizationService)
			: base(localizationService)
		{
			this._propertyRegistry = propertyRegistry;
		}
	}
}
