/*
 * Exposes the move-right and move-left commands of a generic dialog that splits items into
 * selected and non-selected lists, passing both commands through from a
 * SelectedItemsButtonsController that Init builds from the two item sets and an item factory.
 */
using System;
using System.Collections.Generic;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.UI.ViewModels
{
	public class SelectedItemsViewModel<T> : DialogViewModel, ISelectedItemsViewModel
	{
		public SelectedItemsButtonsController<T> ButtonsController { get; private set; }

		public SelectedItemsViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
		{

		}

		/// <summary>
		/// Subclasses must call Init before either command property is read, because both getters
		/// dereference ButtonsController, which stays null until then.
		/// </summary>
		protected void Init(IEnumerable<T> selected, IEnumerable<T> nonSelected, Func<T, CheckableItemModel<T>> buildItem)
		{
			ButtonsController = new SelectedItemsButtonsController<T>(selected, nonSelected, buildItem);
		}

		public IDelegateCommand MoveRightSelectedCommand
		{
			get { return ButtonsController.MoveRightSelectedCommand; }
		}

		public IDelegateCommand MoveLeftSelectedCommand
		{
			get { return ButtonsController.MoveLeftSelectedCommand; }
		}
	}
}
