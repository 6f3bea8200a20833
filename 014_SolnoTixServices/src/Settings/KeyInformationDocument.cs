/*
 * Pairs a UrlInfo with a document type: the public constructor picks the type by key prefix, and
 * the internal one sets it directly with an empty url and title.
 */
using System.Linq;
using IxneDor.Core;
using IxneDor.Helpers;

namespace SolnoTix.Services.Settings
{
    public class KeyInformationDocument : UrlInfo
    {
        private static readonly NameValuePair<KeyInformationDocumentType>[] Map = EnumHelper.GetData<KeyInformationDocumentType>();
        public KeyInformationDocumentType Type { get; }

        public KeyInformationDocument(string url, string title, string key) : base(url, title)
        {
            // The earliest entry in Map whose name prefixes the key wins; if none matches, First
            // throws InvalidOperationException.
            Type = Map.First(e => key.StartsWith(e.Name)).Value;
        }

        internal KeyInformationDocument(KeyInformationDocumentType type) : base(string.Empty, string.Empty)
        {
            Type = type;
        }
    }
}
