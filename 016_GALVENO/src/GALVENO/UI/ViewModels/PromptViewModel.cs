/*
 * Single-value prompt dialog. Value is checked by an optional Validate predicate to enable submit,
 * and submitting either hands Value to SubmitAction or closes with a true result.
 */
#region using

using System;
using IxneDor.Helpers;
using GALVENO.Services.Localization;
using GALVENO.UI.Interfaces;
using SolnoTix.UI.ViewModels;
using Microsoft.Practices.Prism.Events;

#endregion

namespace GALVENO.UI.ViewModels
{
    public class PromptViewModel : DialogViewModel
    {
        private static readonly string ValuePropertyName = PropertyName.For<PromptViewModel>(p => p.Value);

        private string _value;

        public string Value
        {
            get { return _value; }
            set
            {
                // Each change re-queries the inherited SubmitCommand, so CanSubmit is checked
                // against the new value; SubmitCommand must implement ICommandEx for the cast.
                Set(ref _value, value, ValuePropertyName);
                ((ICommandEx)SubmitCommand).RaiseCanExecuteChanged();
            }
        }

        public Predicate<string> Validate { get; set; }
        public Action<string> SubmitAction { get; set; }
        public string Text { get; set; }

        private static readonly string IsBusyPropertyName = PropertyName.For<PromptViewModel>(p => p.IsBusy);

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                Set(ref _isBusy, value, IsBusyPropertyName);
            }
        }

        private bool _isBusy;

        protected override bool CanSubmit()
        {
            // A null Validate accepts any value, but base.CanSubmit can still refuse.
            return base.CanSubmit() && (Validate == null || Validate(Value));
        }

        protected override void OnSubmit()
        {
            // With a SubmitAction set, DialogResult is left untouched and the action alone decides
            // what follows.
            if (SubmitAction != null)
            {
                SubmitAction(Value);
                return;
            }
            DialogResult = true;
        }

    }
}
