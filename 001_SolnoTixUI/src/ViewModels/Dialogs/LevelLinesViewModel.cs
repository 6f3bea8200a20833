/*
 * Edits a list of level lines in a dialog and offers Show and Hide choices for visibility.
 * Initialize fills LineModels with Clone() copies of the given models and stores a callback.
 * OnSubmit commits each model's colour item, runs the base submit, and then invokes the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Dialogs
{
	public class LevelLinesViewModel : DialogViewModel
	{
		private Action _onSubmit;

		public ObservableCollection<ExtendedLevelLineModel> LineModels { get; private set; }

		public ItemModel<bool?>[] VisibilityItems { get; private set; }

		public LevelLinesViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
			VisibilityItems = new[]
			{
				new ItemModel<bool?>(GetString("ChartPropertiesConstants_Common_Show"), true), 
				new ItemModel<bool?>(GetString("ChartPropertiesConstants_Common_Hide"), false), 
			};
		}

		public void Initialize(IEnumerable<ExtendedLevelLineModel> lineModels, Action onSubmit)
		{
			// Initialize must run before submit, because OnSubmit reads LineModels and calls
			// _onSubmit.
			LineModels = new ObservableCollection<ExtendedLevelLineModel>(lineModels.Select(e => (ExtendedLevelLineModel)e.Clone()));
			_onSubmit = onSubmit;
		}

		protected override void OnSubmit()
		{
			foreach (var model in LineModels)
				model.ColorPropertyItem.Update();
			base.OnSubmit();
			_onSubmit();
		}
	}
}
