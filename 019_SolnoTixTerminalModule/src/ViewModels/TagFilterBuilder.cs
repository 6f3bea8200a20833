/*
 * Turns market tag data into a tree of tag filter menu items and relocalizes that tree.
 * CreateTopLevelTagItem gives a top-level tag an "All" group entry, a separator and one item per
 * child, ordered by descending weighting. BuildChildFilter adds option filter entries under
 * children named in the option market lists. UpdateFilterLocalization later walks the same tree
 * and rewrites names from the localization registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels
{
	public class TagFilterBuilder : LocalizableObject, ITagFilterBuilder
	{
		private const string AllKey = "SearchForMarket_All";
		private const int PopularMarketId = 146;

		private readonly string[] _monthlyOptionMarkets = new[] { "Options UK 100", "Options Germany 30", "Options US SP 500", "Options Wall Street", "Options Australia 200", "Options US Crude Oil", "Options GBP/USD", "Options EUR/USD", "Options Gold" };
		private readonly string[] _dailyOptionMarkets = new[] { "Options UK 100", "Options Wall Street" };

		public TagFilterBuilder(ILocalizationRegistry localizationRegistry)
			: base(localizationRegistry)
		{
		}

		public void UpdateFilterLocalization(TagFilterMenuItemViewModel tag)
		{
			// The item is renamed before its children, so the "All" entry below picks up the new
			// name.
			if (tag.OptionFilter != null)
				tag.Name = GetString(tag.OptionFilter);

			if (!tag.Children.Any())
				return;

			// Relies on the first child being the "All" group entry, which both builders insert at
			// index 0.
			tag.Children.First().Name = GetString(AllKey) + " " + tag.Name;
			tag.Children.OfType<TagFilterMenuItemViewModel>().Foreach(UpdateFilterLocalization);
		}

		public TagFilterMenuItemViewModel CreateTopLevelTagItem(TagFilterMenuItemViewModel tagRoot, ApiPrimaryMarketTagDTO tag, int? popularMarketTag = null)
		{
			// A childless tag becomes a leaf with its own id; otherwise the id stays -1 unless a
			// popular-tag path below sets it.
			if (tag.Children.IsEmpty())
				return new TagFilterMenuItemViewModel(tag.Name, tag.MarketTagId, tagRoot);

			var result = new TagFilterMenuItemViewModel(tag.Name, -1, tagRoot);
			List<FilterMenuItemViewModel> allChildren;
			// Popular-tag paths return the item without children. The PopularMarketId tag keeps
			// its own id when popularMarketTag equals it. For example, popularMarketTag 5 with
			// child ids 5 and 7 gives TagId 5. Otherwise the PopularMarketId tag takes its
			// highest-weighting child's id.
			if (popularMarketTag != null)
			{
				if (tag.MarketTagId == PopularMarketId && popularMarketTag == PopularMarketId)
				{
					result.TagId = tag.MarketTagId;
					return result;
				}

				if (tag.Children.FirstOrDefault(t => t.MarketTagId == popularMarketTag) != null)
				{
					result.TagId = popularMarketTag.Value;
					return result;
				}

				if (tag.MarketTagId == PopularMarketId)
				{
					result.TagId = tag
						.Children
						.OrderByDescending(c => c.Weighting)
						.Select(f => f.MarketTagId)
						.FirstOrDefault();
					return result;
				}
			}

			allChildren = tag
				.Children
				.OrderByDescending(e => e.Weighting)
				.Select(childTag => BuildChildFilter(childTag, result))
				.ToList();

			// Inserting the separator and then the group entry at index 0 yields this order: group
			// entry, separator, weighted children.
			allChildren.Insert(0, BuildSeparatorFilter());
			allChildren.Insert(0, BuildTagGroupFilter(tag.Name, tag.MarketTagId, tagRoot));

			result.Children = allChildren;
			return result;
		}

		private FilterMenuItemViewModel BuildChildFilter(ApiMarketTagDTO tag, FilterMenuItemViewModel parentTag)
		{
			var result = new TagFilterMenuItemViewModel(tag.Name, tag.MarketTagId, parentTag);

			// A name in both lists gets Daily followed by every other OptionFilter value in enum
			// order.
			var hasDailyOptions = StringUtility.ContainsText(_dailyOptionMarkets, tag.Name, StringComparison.OrdinalIgnoreCase);
			var hasMonthlyOptions = StringUtility.ContainsText(_monthlyOptionMarkets, tag.Name, StringComparison.OrdinalIgnoreCase);
			if (!hasMonthlyOptions && !hasDailyOptions)
				return result;

			var children = new List<FilterMenuItemViewModel>
			{
				BuildTagGroupFilter(result.Name, result.TagId, result),
				BuildSeparatorFilter()
			};

			if (hasDailyOptions)
				children.Add(BuildTagOptionFilter(result, OptionFilter.Daily));

			if (hasMonthlyOptions)
				children.AddRange(Enum.GetValues(typeof(OptionFilter)).Cast<OptionFilter>().Where(filter => filter != OptionFilter.Daily).Select(filter => BuildTagOptionFilter(result, filter)));

			result.Children = children;
			return result;
		}

		private TagFilterMenuItemViewModel BuildTagGroupFilter(string name, int id, TagFilterMenuItemViewModel parentTag)
		{
			// The automation id keeps the raw key, so it stays the same whatever the language.
			var result = new TagFilterMenuItemViewModel(GetString(AllKey) + " " + name, id, parentTag)
			{
				MenuItemAutomationId = AllKey + " " + name
			};
			return result;
		}

		private TagFilterMenuItemViewModel BuildTagOptionFilter(TagFilterMenuItemViewModel parent, OptionFilter filter)
		{
			// Option entries share the parent's TagId and differ only by OptionFilter, which
			// FindTagById also matches.
			var filterResult = new TagFilterMenuItemViewModel(GetString(filter), parent.TagId, parent)
			{
				OptionFilter = filter,
				MenuItemAutomationId = $"{parent.Name} {filter}"
			};
			return filterResult;
		}

		private static TagFilterMenuItemViewModel BuildSeparatorFilter()
		{
			return new TagFilterMenuItemViewModel
			{
				IsSeparator = true
			};
		}
	}
}
