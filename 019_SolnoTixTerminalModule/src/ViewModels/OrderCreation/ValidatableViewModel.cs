/*
 * Base view model whose validity combines that of its validatable children. Children added or
 * removed through the base class are subscribed to or detached from their ValidityChanged event. A
 * child's change is passed up as this model's own ValidityChanged plus a PropertyChanged for
 * IsValid, and OnClose detaches from all remaining children.
 */
using IxneDor.Collections;
using IxneDor.Helpers;
using System;
using System.ComponentModel;
using System.Linq;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
	public class ValidatableViewModel : ViewModelBase, IDataErrorInfo
	{
		protected static readonly string IsValidPropertyName = PropertyName.For<ValidatableViewModel>(p => p.IsValid);

		public virtual bool IsValid
		{
			// True when every validatable child is valid, including when there are none.
			get { return GetChild<ValidatableViewModel>().All(p => p.IsValid); }
		}

		public event EventHandler ValidityChanged;

		public ValidatableViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
		}

		public virtual string this[string columnName]
		{
			// An empty string tells data binding that the column has no error; subclasses override
			// this to report errors.
			get { return string.Empty; }
		}

		public string Error
		{
			get { return string.Empty; }
		}

		protected override void OnModelAdded(GALVENO.UI.Interfaces.IViewModelBase model)
		{
			base.OnModelAdded(model);

			var validatable = model as ValidatableViewModel;
			if (validatable != null)
			{
				validatable.ValidityChanged += OnChildModelValidityChanged;
			}
		}

		protected override void OnModelRemoved(GALVENO.UI.Interfaces.IViewModelBase model)
		{
			base.OnModelRemoved(model);

			var validatable = model as ValidatableViewModel;
			if (validatable != null)
			{
				validatable.ValidityChanged -= OnChildModelValidityChanged;
			}
		}

		public override void OnClose()
		{
			GetChild<ValidatableViewModel>().ForEach(e => e.ValidityChanged -= OnChildModelValidityChanged);

			base.OnClose();
		}

		protected void RaiseValidityChanged()
		{
			ValidityChanged?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void OnChildModelValidityChanged(object sender, EventArgs e)
		{
			// Re-raising lets a validity change climb through nested models up to the top one.
			RaiseValidityChanged();
			OnPropertyChanged(IsValidPropertyName);
		}
	}
}
