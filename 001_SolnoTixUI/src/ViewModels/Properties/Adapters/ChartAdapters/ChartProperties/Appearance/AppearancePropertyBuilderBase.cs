/*
 * Base for appearance sub-group builders: it fixes the group key to the appearance key, so derived
 * builders supply only their sub-group key and their items.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance
{
	public abstract class AppearancePropertyBuilderBase : SubGroupPropertyBuilderBase
	{
		/// <summary>
		/// Holds the same text as the literal that GroupKey returns, so change both together.
		/// </summary>
		internal const string AppearanceGroupKey = "ChartTemplateProperty_Appearance";

		protected override string GroupKey
		{
			get
			{
				return "ChartTemplateProperty_Appearance";
			}
		}

		protected AppearancePropertyBuilderBase(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
		{
		}
	}
}
