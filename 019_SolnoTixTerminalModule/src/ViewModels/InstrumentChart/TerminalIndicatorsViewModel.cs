using System;
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using SolnoTix.UI.Views.Dialogs;
using SolnoTix.Services.Info;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
	/// <summary>
	/// The Model For Terminal Indicators.
	/// </summary>
	internal class TerminalIndicatorsViewModel : IndicatorsViewModel
	{
		private readonly IIndicatorInfoProvider _infoProvider;
		private readonly IPerformanceService _performanceService;

		/// <summary>
		/// Gets QuickListConfigureCommand
		/// </summary>
		public IDelegateCommand QuickListConfigureCommand { get; private set; }

		/// <summary>
		/// Initialize TerminalIndicatorsViewModel
		/// </summary>
		/// <param name="interactionService">A InteractionService</param>
		/// <param name="localizationRegistry">A LocalizationRegistry</param>
		/// <param name="parentModel">A ParentModel</param>
		/// <param name="eventAggregator">A EventAggregator</param>
		/// <param name="indicatorInfoProvider">A IndicatorInfoProvider</param>
		/// <param name="performanceService">A PerformanceService</param>
		public TerminalIndicatorsViewModel(IInteractionService interactionService, ILocalizationRegistry localizationRegistry, InstrumentChartViewModelBase parentModel, IEventAggregator eventAggregator, IIndicatorInfoProvider indicatorInfoProvider, IPerformanceService performanceService)
			: base(interactionService, localizationRegistry, parentModel, eventAggregator)
		{
			// Only the performance service is null-checked; a null info provider is accepted here
			// and fails later, on the first added indicator.
			if (performanceService == null)
				throw new ArgumentNullException("performanceService");

			_infoProvider = indicatorInfoProvider;
			_performanceService = performanceService;
			QuickListConfigureCommand = new DelegateCommandEx(OnQuickListConfigureExecuted);
		}

		private void OnQuickListConfigureExecuted()
		{
			// No result is read back, so closing the quick-list dialog by any means leaves this
			// panel unchanged.
			InteractionService.ShowDialog<SelectedItemsView, IndicatorQuickListViewModel>();
		}
		/// <summary>
		/// Occurs when indicator was added
		/// </summary>
		/// <param name="adapter">The IndicatorAdapter</param>
		protected override void OnIndicatorAdded(IIndicatorAdapter adapter)
		{
			base.OnIndicatorAdded(adapter);
			// Counted after the base call, so the count is not raised if the base handler throws;
			// the info provider must return an entry for every TypeId that can be added.
			_infoProvider.GetInfo(adapter.TypeId).AddedCount++;
		}
		/// <summary>
		/// Occurs when OnIndicatorPropertiesSubmit
		/// </summary>
		/// <param name="settings">A settings</param>
		/// <param name="namedLines">A namedLines</param>
		/// <param name="valuedLines">A valuedLines</param>
		/// <param name="adapter">A adapter</param>
		protected override void OnIndicatorPropertiesSubmit(IDictionary<string, object> settings, NamedLineTemplate[] namedLines, ValuedLineTemplate[] valuedLines, IAlgorithmAdapter adapter)
		{
			// The timer starts before the base applies the settings so that the measured span
			// covers the submit itself; nothing here stops it, and this class never closes the
			// span.
			_performanceService.Start(PerformanceCounterType.Chart, ChartEventActions.AddIndicator, ParentModel.Id);
			base.OnIndicatorPropertiesSubmit(settings, namedLines, valuedLines, adapter);
		}
	}
}
