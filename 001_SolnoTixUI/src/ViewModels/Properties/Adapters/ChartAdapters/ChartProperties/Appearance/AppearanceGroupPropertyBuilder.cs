/*
 * Builds the appearance group of chart properties by handing out sub-group builders, each bound to
 * one part of an appearance template. The constructor rejects null arguments and keeps both.
 * GetBuilders yields five builders in a fixed order: chart, show/hide, miscellaneous, high/low
 * zones and cross hair. Only the high/low zones builder also receives the list item factory.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.PropertyBuilders;
using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;
using System;
using System.Collections.Generic;
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance
{
	public class AppearanceGroupPropertyBuilder : GroupPropertyBuilderBase
	{
		private readonly AppearanceTemplates _templates;

		private readonly IListItemFactory _listItemFactory;

		public AppearanceGroupPropertyBuilder(AppearanceTemplates templates, IListItemFactory listItemFactory)
		{
			if (templates == null)
			{
				throw new ArgumentNullException("templates");
			}
			if (listItemFactory == null)
			{
				throw new ArgumentNullException("listItemFactory");
			}
			this._templates = templates;
			this._listItemFactory = listItemFactory;
		}

		/// <summary>
		/// This is an iterator, so no builder is created until the sequence is enumerated, and each
		/// enumeration creates fresh builders.
		/// </summary>
		protected override IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry)
		{
			// Unlike the others, this builder gets the whole templates object rather than one
			// section of it.
			yield return new ChartPropertyBuilder(localizationRegistry, this._templates);
			yield return new ShowHidePropertyBuilder(localizationRegistry, this._templates.ShowHide);
			yield return new MiscellaneousPropertyBuilder(localizationRegistry, this._templates.Miscellaneous);
			// The factory is passed on because this builder draws its interval choices from it.
			yield return new HighLowZonesPropertyBuilder(localizationRegistry, this._templates.HighLowZones, this._listItemFactory);
			yield return new CrossHairPropertyBuilder(localizationRegistry, this._templates.CrossHair);
			yield break;
		}
	}
}
