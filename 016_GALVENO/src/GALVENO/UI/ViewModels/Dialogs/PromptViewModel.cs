using System;
using System.Diagnostics.CodeAnalysis;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.ViewModels.Dialogs
{
	/// <summary>
	/// Represents a view model for string input dialog
	/// </summary>
	public class PromptViewModel : DialogViewModel
	{
		#region Fields

		private string _value;
		private bool _isBusy;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the value
		/// </summary>
		public string Value
		{
			get { return _value; }
			set
			{
				Set(ref _value, value);
				// Re-evaluates the validator on every edit so the submit button enables and
				// disables as the user types.
				SubmitCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Gets or sets the validator
		/// </summary>
		public Predicate<string> Validate { get; set; }

		/// <summary>
		/// Gets or sets the submit action
		/// </summary>
		public Action<string> SubmitAction { get; set; }

		/// <summary>
		/// Gets / Sets text
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Gets or sets busy indicator
		/// </summary>
		public bool IsBusy
		{
			get { return _isBusy; }
			set { Set(ref _isBusy, value); }
		}
		#endregion

		#region Protected Methods

		protected override bool CanSubmit()
		{
			// A null validator accepts any value, including null.
			return base.CanSubmit() && (Validate == null || Validate(Value));
		}

		/// <summary>
		/// On submit event handler which closes view with true <see cref="WindowBase.DialogResult"/>
		/// </summary>
		protected override void OnSubmit()
		{
			// With a submit action set, the dialog is not closed here; the action must close it or
			// set IsBusy.
			if (SubmitAction != null)
			{
				SubmitAction(Value);
				return;
			}

			DialogResult = true;
		}
		#endregion

		#region Ctor
		public PromptViewModel()
		{
		}

		#endregion
	}
}
