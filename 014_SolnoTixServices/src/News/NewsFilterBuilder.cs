/*
 * Builds news query filters. BuildNewsFilter fetches a filter XML fragment stored as a server
 * translation, under a key derived from region and language. It wraps the fragment in a namespaced
 * Filter root, deserializes it and adds a language constraint in the FX region only.
 * BuildMarketNewsFilters builds a constraint on one market's underlying code, adds the current
 * language, and pairs it with a fixed filter that excludes the TOP topic.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using IxneDor.Localization;
using SolnoTix.Services.DataObjects.Extensions;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using Calleria.Services;
using Calleria.Services.NewsServiceReference;

namespace SolnoTix.Services.News
{

	public class NewsFilterBuilder : INewsFilterBuilder
	{
		#region Fields

		private readonly ITradingApiService _tradingApiService;
		private readonly ISession _session;
		private readonly ILocalizationRegistry _localizationRegistry;
		private readonly IMarketsService _marketsService;
        /// <summary>
        /// Excludes items whose Topics value is TOP; it is sent alongside every market filter.
        /// </summary>
        private const string DefaultMarketFilterString = "<MetaDataConstraint class='Topics'><Value modifier='not'>TOP</Value></MetaDataConstraint>";

		#endregion

		#region Constructor

		public NewsFilterBuilder(ITradingApiService tradingApiService, ISession session,
			ILocalizationRegistry localizationRegistry, IMarketsService marketsService)
		{
			_tradingApiService = tradingApiService;
			_session = session;
			_localizationRegistry = localizationRegistry;
			_marketsService = marketsService;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns null when no response, key or fragment comes back; the empty-string default
		/// folds a missing key into that case.
		/// </summary>
		public async Task<Filter> BuildNewsFilter()
		{
			var filterKey = BuildFilterKey();

			var result = await _tradingApiService.GetServerSettings(new ApiClientApplicationMessageTranslationRequestDTO
				{
					InterestedTranslationKeys = new[]
					{
						filterKey
					},
					CultureId = _localizationRegistry.CurrentProvider.CultureId,
					AccountOperatorId = _session.ActiveClientAccount.AccountOperatorId
				});

			var filter = result?.TranslationKeyValuePairs.GetValue(filterKey, string.Empty);
			if(string.IsNullOrEmpty(filter))
			{
				return null;
			}

			var filterObj = XmlSerialaizerHelper.ToObject<Filter>(WrapFilter(filter));
			AddLanguageFilter(GetCultureId(), filterObj);
			return filterObj;
		}

		public async Task<Filter[]> BuildMarketNewsFilters(int marketId)
		{
			var marketInfo = await _marketsService.GetMarketAsync(marketId);

			var marketFilter = BuildMarketFilter(marketInfo.UnderlyingRicCode, marketInfo.NewsUnderlyingOverrideType,
				marketInfo.NewsUnderlyingOverrideCode);

			// Adds the current language code in every region, unlike BuildNewsFilter, which does
			// so only for FX.
			AddLanguageFilter(_localizationRegistry.CurrentProvider.Language.LanguageCode(), marketFilter);

			return new []
			{
				marketFilter,
				XmlSerialaizerHelper.ToObject<Filter>(WrapFilter(DefaultMarketFilterString))
			};
		}

		#endregion

		#region Internals

		/// <summary>
		/// Returns null outside FX, which turns AddLanguageFilter into a no-op. A Chinese culture
		/// maps to en, and any other culture to its two-letter ISO name.
		/// </summary>
		internal string GetCultureId()
		{
			const string custom = "FX";

			if (_session.ServerSettings.NewsRegion != custom)
			{
				return null;
			}

			return _localizationRegistry.CurrentProvider.CultureId != (int)Language.zh
				? _localizationRegistry.CurrentProvider.Culture.TwoLetterISOLanguageName
				: "en";
		}

		/// <summary>
		/// Example: region FX gives newsFilterQuery_FX. Otherwise the key is the region plus the
		/// language's integer value, and a Chinese UI or the AUS and SING regions are forced to
		/// Language.en, so AUS gives the same key in any language.
		/// </summary>
		internal string BuildFilterKey()
		{
			var region = _session.ServerSettings.NewsRegion;
			const string custom = "FX";

			if (region == custom)
			{
				return "newsFilterQuery_" + "FX";
			}

			var language = _localizationRegistry.CurrentProvider.Language;

			var marketLanguage =
				language == Language.zh
				|| region.In("AUS", "SING")
					? Language.en
					: language;

			return string.Format("newsFilterQuery_{0}_{1}", region, (int) marketLanguage);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Inserts the namespace attribute before the first '&gt;' of the fragment, that is, into
		/// its first opening tag, then wraps the result in a Filter root, so &lt;A&gt;x&lt;/A&gt;
		/// becomes &lt;Filter&gt;&lt;A xmlns='…'&gt;x&lt;/A&gt;&lt;/Filter&gt;. A fragment without
		/// '&gt;' makes IndexOf return -1 and Insert throw.
		/// </summary>
		private static string WrapFilter(string filter)
		{
			return "<Filter>" + filter.Insert(filter.IndexOf(">", StringComparison.Ordinal), " xmlns='http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter'") + "</Filter>";
		}

		/// <summary>
		/// Appends a Language constraint to the top-level And operator. A root that is not an And
		/// operator is first wrapped in one, so the language always restricts the results.
		/// </summary>
		private static void AddLanguageFilter(string cultureId, Filter filterObj)
		{
			if (string.IsNullOrEmpty(cultureId))
			{
				return;
			}

			var filterOperator = filterObj.Item as FilterOperator;
			// Example: a root MetaDataConstraint becomes an And whose one item is that constraint,
			// and the appended language then makes two items. Enum.Parse maps the element name
			// from one choice enum to the other by name and throws if that name is absent.
			if (filterObj.Item != null && (filterObj.ItemElementName != ItemChoiceType1.And || filterOperator == null))
			{
				filterOperator = new FilterOperator
				{
					ItemsElementName = new[] { (ItemsChoiceType1)Enum.Parse(typeof(ItemsChoiceType1), filterObj.ItemElementName.ToString()) },
					Items = new object[] { filterObj.Item }
				};
				filterObj.ItemElementName = ItemChoiceType1.And;
				filterObj.Item = filterOperator;
			}
			// Reached only when the filter has no root item; nothing is added then.
			if (filterOperator == null)
			{
				return;
			}

			var oldFilters = filterOperator.Items;
			var newFilters = new[]
			{
				new MetaDataConstraint
				{
					@class = "Language",
					ItemElementName = ItemChoiceType.Value,
					Item = new Value
					{
						Text = new[]
						{
							cultureId,
						}
					},
				},
			};

			// Items and ItemsElementName are parallel arrays, so each gets one entry at the same
			// index.
			filterOperator.Items = oldFilters.Concat(newFilters).ToArray();

			filterOperator.ItemsElementName = filterOperator.ItemsElementName
				.Concat(new[]
				{
					ItemsChoiceType1.MetaDataConstraint,
				})
				.ToArray();
		}

		#endregion

		#region Static Method

		/// <summary>
		/// Without both override values it constrains the companies class to the underlying code.
		/// With both, the override type becomes the class and the override code the value.
		/// </summary>
		private static Filter BuildMarketFilter(string underlyingRicCode, string newsUnderlyingOverrideType, string newsUnderlyingOverrideCode)
		{
			string type, code;

			if (string.IsNullOrEmpty(newsUnderlyingOverrideType) || string.IsNullOrEmpty(newsUnderlyingOverrideCode))
			{
				type = "companies";
				code = underlyingRicCode;
			}
			else
			{
				type = newsUnderlyingOverrideType;
				code = newsUnderlyingOverrideCode;
			}

			var filter = new Filter
			{
				ItemElementName = ItemChoiceType1.And,
				Item = new FilterOperator
				{
					ItemsElementName = new[]
					{
						ItemsChoiceType1.MetaDataConstraint,
					},
					Items = new object[]
					{
						new MetaDataConstraint
						{
							@class = type,
							ItemElementName = ItemChoiceType.Value,
							Item = new Value
							{
								Text = new[]
								{
									code
								},
							},
						}
					},
				},
			};

			return filter;
		}

		#endregion
	}
}
