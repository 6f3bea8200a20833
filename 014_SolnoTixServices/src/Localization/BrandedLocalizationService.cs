/*
 * Localization service whose default language comes from a configured culture name rather than the
 * base class's choice.
 */
using System.Linq;
using IxneDor.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Execution;
using GALVENO.Services.Localization;
using Prism.Events;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.Services.Localization
{
	public class BrandedLocalizationService : LocalizationService
	{
		public BrandedLocalizationService(
			ISettingsService settingsService,
			IEventAggregator eventAggregator,
			ILogger logger,
			ITaskQueue taskQueue,
			IDispatcher dispatcher
		) : base(settingsService, eventAggregator, logger, taskQueue, dispatcher)
		{ }

		protected override LanguageInfo GetDefaultLanguage()
		{
			// A blank setting gives null. Otherwise this returns the first loaded language whose
			// culture name matches the setting case-insensitively, or null if none matches. For
			// example, "de-de" matches culture "de-DE".
			return string.IsNullOrWhiteSpace(Config.Default.DefaultLanguage) ? null : Languages.FirstOrDefault(i => string.Compare(i.Culture.Name, Config.Default.DefaultLanguage, System.StringComparison.OrdinalIgnoreCase) == 0);
		}
	}
}
