/*
 * Holds the shared client setup and headline retrieval for the news requests. CalleriaRequestBase
 * fixes the client to one endpoint configuration. NewsRequestBase adds culture and count settings,
 * a default market filter, and helpers that build and extend Filter objects before GetNews sends
 * them with the shared Authorization.
 */
using System.Linq;
using IxneDor.Helpers;
using IxneDor.Logging;
using SolnoTix.Services;
using Calleria.Services.NewsServiceReference;

namespace Calleria.Services.Requests
{
    public abstract class CalleriaRequestBase<T> : ServerRequestBase<T, News_1Client>
    {
        protected CalleriaRequestBase(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        protected override News_1Client CreateClient()
        {
                return new News_1Client("HttpAndRKDToken_INews_1_HttpAndRKDToken");
        }

    }

    public abstract class NewsRequestBase : CalleriaRequestBase<HeadlineMLTypeHL[]>
    {
        private const string DefaultMarketFilterString = "<MetaDataConstraint class='Topics'><Value modifier='not'>TOP</Value></MetaDataConstraint>";

        public string CultureCode { get; set; }

        public int MaxCount { get; set; }

        /// <summary>
        /// As a field initializer, this runs per request instance, so each request deserializes its
        /// own copy of the constraint that puts a 'not' modifier on topic TOP.
        /// </summary>
        protected readonly Filter DefaultMarketFilter = XmlSerialaizerHelper.ToObject<Filter>(WrapFilter(DefaultMarketFilterString));

        protected NewsRequestBase(ILogger loggerFacade)
            : base(loggerFacade)
        {
        }

        protected HeadlineMLTypeHL[] GetNews(News_1Client client, int maxCount, params Filter[] filterObj)
        {
            RetrieveHeadlineML_Response_1 response;
            // Any exception from the call becomes an ErrorDTO sent to OnError, and an empty array
            // is returned instead of rethrowing. In an unchecked context a negative maxCount such
            // as -1 becomes 4294967295 after the uint cast.
            try
            {
                client.RetrieveHeadlineML_1(
                    new PassThroughCacheRequest(),
                    Authenticator.Authorization,
                    new RetrieveHeadlineML_Request_1
                    {
                        HeadlineMLRequest = new NewsRequest
                        {
                            Filter = filterObj,
                            MaxCount = (uint)maxCount
                        }
                    },
                    out response);
            }
            catch (System.Exception exception)
            {
                OnError(new SolnoTix.Services.DataObjects.ErrorDTO
                {
                    Exception = exception
                });

                response = null;
            }

            return response != null ?
                response.HeadlineMLResponse.HEADLINEML :
                new HeadlineMLTypeHL[0];
        }

        protected static Filter BuildMarketFilter(string underlyingRicCode, string newsUnderlyingOverrideType, string newsUnderlyingOverrideCode)
        {
            string classType;
            string code;
            // The override is used only when both its type and code are non-empty. For example,
            // type 'Topics' with an empty code falls back to class 'companies' with the RIC code.
            if (string.IsNullOrEmpty(newsUnderlyingOverrideType) || string.IsNullOrEmpty(newsUnderlyingOverrideCode))
            {
                classType = "companies";
                code = underlyingRicCode;
            }
            else
            {
                classType = newsUnderlyingOverrideType;
                code = newsUnderlyingOverrideCode;
            }

            // The result is an And operator holding one constraint, so AddLanguageFilter can
            // append to it without wrapping.
            return new Filter
            {
                ItemElementName = ItemChoiceType1.And,
                Item = new FilterOperator
                {
                    ItemsElementName = new[] { ItemsChoiceType1.MetaDataConstraint },
                    Items = new object[] 
                    {
                        new MetaDataConstraint
                        {
                            @class = classType,
                            ItemElementName = ItemChoiceType.Value,
                            Item = new Value
                            {
                                Text = new[] { code }
                            }
                        }
                    }
                }
            };
        }

        protected static void AddLanguageFilter(string cultureId, Filter filterObj)
        {
            // With no culture, the filter is left unchanged.
            if (string.IsNullOrEmpty(cultureId))
                return;
            
            var filterOperator = filterObj.Item as FilterOperator;
            // A filter whose root is not an And operator gets wrapped: its existing item becomes
            // the first element of a new And, filed under the ItemsChoiceType1 member named like
            // its old element name. Enum.Parse throws ArgumentException if no such member exists.
            if (filterObj.Item != null && (filterObj.ItemElementName != ItemChoiceType1.And || filterOperator == null))
            {
                filterOperator = new FilterOperator
                {
                    ItemsElementName = new[] { (ItemsChoiceType1)System.Enum.Parse(typeof(ItemsChoiceType1), filterObj.ItemElementName.ToString()) },
                    Items = new object[] { filterObj.Item }
                };
                filterObj.ItemElementName = ItemChoiceType1.And;
                filterObj.Item = filterOperator;
            }
            // A filter with a null Item gets no language constraint, because filterOperator stays
            // null.
            if (filterOperator != null)
            {
                filterOperator.Items = filterOperator.Items.Concat(
                    new[]
                    {
                        new MetaDataConstraint
                        {
                            @class = "Language",
                            ItemElementName = ItemChoiceType.Value,
                            Item = new Value
                            {
                                Text = new[] { cultureId }
                            }
                        }
                    }).ToArray();

                // Items and ItemsElementName are parallel arrays, so each appended item needs its
                // element name at the same index. Both arrays must be non-null for Concat.
                filterOperator.ItemsElementName = filterOperator.ItemsElementName.Concat(
                    new[]
                    {
                        ItemsChoiceType1.MetaDataConstraint
                    }).ToArray();
            }
                

        }
        
        /// <summary>
        /// Puts the news filter namespace attribute just before the first '&gt;' of the fragment,
        /// so '&lt;A x='1'&gt;..&lt;/A&gt;' gets it on tag A, and then wraps the result in a Filter
        /// element. A fragment without '&gt;' makes IndexOf return -1, and Insert then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected static string WrapFilter(string filter)
        {
            return string.Format("<Filter>{0}</Filter>", filter.Insert(filter.IndexOf(">", System.StringComparison.Ordinal), " xmlns='http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/filter'"));
        }
    }
}
