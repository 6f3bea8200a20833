/*
 * Builds a selection item listing the signal sources that the alert runtime returns for the given
 * frame, each shown by its DisplayName. The list is turned into an array at construction, so later
 * source changes are not picked up.
 */
using System;
using System.Linq;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
	public class AlertSignalSourcePropertyItem : SelectionPropertyItem<SignalSourceInfo>
	{
		public AlertSignalSourcePropertyItem(ILocalizationRegistry localizationRegistry, Guid frameId, IAlertRuntime runtime, Func<SignalSourceInfo> getter, Action<SignalSourceInfo> setter, string name)
			: base(localizationRegistry, getter, setter, name, SelectSources(frameId, runtime))
		{ }

		private static IxneDor.Core.ItemModel<SignalSourceInfo>[] SelectSources(Guid frameId, IAlertRuntime runtime)
		{
			return runtime.GetSources(frameId).Select(item => new IxneDor.Core.ItemModel<SignalSourceInfo>(item.DisplayName, item)).ToArray();
		}
	}
}
