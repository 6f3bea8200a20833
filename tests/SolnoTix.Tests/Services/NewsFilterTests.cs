/*
 * Checks that a news query whose root is a single MetaDataConstraint, with no operator around it,
 * gets the user's Language constraint added by putting both under one And operator. The same
 * stored query is run through two paths. The first is NewsFilterBuilder, fed a region from the
 * session's server settings and a query from the trading API's translations. The second is
 * NewsRequestBase's static helpers, reached through a probe subclass. The fakes are Castle
 * DynamicProxy interfaces that answer members by name from a table and return defaults for
 * everything else.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Calleria.Services.NewsServiceReference;
using Calleria.Services.Requests;
using Castle.DynamicProxy;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.News;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Settings;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// The news filters sent to the news service: 014's NewsFilterBuilder (the terminal's news list)
    /// and 011's news requests add a Language constraint to the query for the user's language.
    /// </summary>
    public class NewsFilterTests
    {
        // The FX region's query as the server stores it: a single constraint without an operator.
        private const string TopicsQuery = "<MetaDataConstraint class='Topics'><Value modifier='not'>TOP</Value></MetaDataConstraint>";

        [Fact]
        public async Task LanguageRestrictsAQueryWhoseRootIsASingleConstraint()
        {
            // The NewsRegion value FX matches the suffix of the translation key
            // newsFilterQuery_FX, which carries the query below.
            var settings = new ServerSettings(new INameValuePair<string>[] { new NameStringValuePair("NewsRegion", "FX") });
            // Properties are faked under their get_ accessor names. ActiveClientAccount is an
            // empty account, because an unlisted reference-typed member would return null.
            var session = Fake<ISession>(("get_ServerSettings", settings), ("get_ActiveClientAccount", new AccountInformationResponseDTO()));
            // The de-DE culture is expected to reach the filter as the language code de.
            var provider = Fake<ILocalizationProvider>(("get_CultureId", 1031), ("get_Culture", CultureInfo.GetCultureInfo("de-DE")));
            var registry = Fake<ILocalizationRegistry>(("get_CurrentProvider", provider));
            var response = new ApiClientApplicationMessageTranslationResponseDTO
            {
                TranslationKeyValuePairs = new[] { new ApiClientApplicationMessageTranslationDTO { Key = "newsFilterQuery_FX", Value = TopicsQuery } }
            };
            // The translations are the answer of the method named GetServerSettings: an already
            // completed task holding the single key and the query.
            var tradingApi = Fake<ITradingApiService>(("GetServerSettings", Task.FromResult(response)));

            var built = await new NewsFilterBuilder(tradingApi, session, registry, null).BuildNewsFilter();
            AssertTopicsAndLanguage(built, "de");

            // This path parses the raw query itself and adds the language, with no session,
            // settings or translations involved.
            AssertTopicsAndLanguage(LanguageFilterProbe.WithLanguage(TopicsQuery, "de"), "de");
        }

        private static void AssertTopicsAndLanguage(Filter filter, string language)
        {
            // The root must now be And, with two constraint items: Topics first, then the added
            // Language, whose value holds exactly the given code.
            Assert.Equal(ItemChoiceType1.And, filter.ItemElementName);
            var and = Assert.IsType<FilterOperator>(filter.Item);
            Assert.Equal(new[] { ItemsChoiceType1.MetaDataConstraint, ItemsChoiceType1.MetaDataConstraint }, and.ItemsElementName);
            var constraints = and.Items.Cast<MetaDataConstraint>().ToArray();
            Assert.Equal(new[] { "Topics", "Language" }, constraints.Select(c => c.@class).ToArray());
            Assert.Equal(new[] { language }, ((Value)constraints[1].Item).Text);
        }

        /// <summary>
        /// Builds a proxy without a target, so every member goes to Results. A member name listed
        /// twice makes ToDictionary throw.
        /// </summary>
        private static T Fake<T>(params (string Member, object Result)[] results) where T : class
        {
            return new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new Results(results.ToDictionary(r => r.Member, r => r.Result)));
        }

        private sealed class Results : IInterceptor
        {
            private readonly Dictionary<string, object> _results;

            public Results(Dictionary<string, object> results)
            {
                _results = results;
            }

            public void Intercept(IInvocation invocation)
            {
                var type = invocation.Method.ReturnType;
                // A listed name returns its stored object, which must fit the member's return
                // type. An unlisted value type gets its default instance, and void or any
                // reference type gets null.
                invocation.ReturnValue = _results.TryGetValue(invocation.Method.Name, out var result)
                    ? result
                    : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }
        }

        /// <summary>
        /// Abstract and never created; it derives from NewsRequestBase only to call that class's
        /// static WrapFilter and AddLanguageFilter, and base(null) just satisfies the base
        /// constructor.
        /// </summary>
        private abstract class LanguageFilterProbe : NewsRequestBase
        {
            protected LanguageFilterProbe() : base(null)
            {
            }

            public static Filter WithLanguage(string query, string cultureCode)
            {
                // The bare query is wrapped so it deserializes as a Filter. AddLanguageFilter then
                // changes that object in place, which is why the same filter is returned.
                var filter = XmlSerialaizerHelper.ToObject<Filter>(WrapFilter(query));
                AddLanguageFilter(cultureCode, filter);
                return filter;
            }
        }
    }
}
