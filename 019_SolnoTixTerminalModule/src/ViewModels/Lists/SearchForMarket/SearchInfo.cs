/*
 * Builds the localized summary line shown for a search from the mask, the tag searched in and the
 * result count. AutocompleteMarketViewModel.GetSearchInfo creates instances, while ItemCount is a
 * public field set separately. IsClear reports whether a tag is set, and Clear empties all three
 * values.
 */
using IxneDor.Interfaces.Localization;
using System.Text;

namespace SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket
{
    internal class SearchInfo
    {
        #region Constants

        private const string InKey = "SearchForMarket_In";
        private const string ResultStringMoreThanMaxKey = "SearchForMarket_ResultStringMoreThanMax";
        internal const string InAllMarketsKey = "SearchForMarket_InAllMarkets";
        internal const string ResultStringKey = "SearchForMarket_ResultString";

        #endregion

        public bool IsClear => _primaryTag == null;

        /// <summary>
        /// For a tag with an option filter, the parent tag's name comes first, so parent "X" and
        /// child "Y" give "X Y".
        /// </summary>
        private string TagText => !_primaryTag.OptionFilter.HasValue
            ? _primaryTag.Name
            : $"{_primaryTag.Parent.Name} {_primaryTag.Name}";

        private string _searchMask;
        private TagFilterMenuItemViewModel _primaryTag;
        public int ItemCount;

        public SearchInfo()
        {
        }

        public SearchInfo(string searchMask, TagFilterMenuItemViewModel primaryTag)
        {
            _searchMask = searchMask;
            _primaryTag = primaryTag;
        }

        public void Clear()
        {
            _primaryTag = null;
            ItemCount = 0;
            _searchMask = null;
        }

        public string BuildText(ILocalizationRegistry localizationRegistry)
        {
            // With no tag set, the result is an empty string whatever the mask and count.
            if (_primaryTag == null)
            {
                return string.Empty;
            }
            var sb = new StringBuilder("\"");
            if (!string.IsNullOrEmpty(_searchMask))
            {
                sb.Append(_searchMask + " ");
            }

            // Tag id 0 uses the all-markets text; any other tag uses the localized "in" word
            // followed by TagText.
            var searchText = _primaryTag.TagId == 0
                ? localizationRegistry.CurrentProvider.GetString(InAllMarketsKey)
                : $"{localizationRegistry.CurrentProvider.GetString(InKey)} {TagText}";

            sb.Append($"{searchText}\" ");

            // Counts above 100 use the more-than-max template, so 150 items are formatted into a
            // different result string from 100.
            sb.AppendFormat(ItemCount > 100
                    ? localizationRegistry.CurrentProvider.GetString(ResultStringMoreThanMaxKey)
                    : localizationRegistry.CurrentProvider.GetString(ResultStringKey),
                ItemCount);

            return sb.ToString();
        }
    }
}
