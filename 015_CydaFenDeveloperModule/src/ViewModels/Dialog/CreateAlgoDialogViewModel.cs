/*
 * Collects the text and code language for creating an algo. Submit is allowed only when the base
 * allows it and Text holds a non-whitespace character, and every change to Text re-queries it. The
 * language choices are built once from the values of CodeLanguage.
 */
using IxneDor.Core;
using IxneDor.Helpers;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.ViewModels.Dialog
{
    public class CreateAlgoDialogViewModel : DialogViewModel
    {
        #region Fields
        private string _text;
        private CodeLanguage _selectedLanguage;
        #endregion

        #region Properties
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                // The Set overload runs OnTextChanged after a change, so the submit button's state
                // follows the text.
                Set(ref _text, value, OnTextChanged);
            }
        }

        /// <summary>
        /// Plain auto-properties, unlike Text and SelectedLanguage, and they raise no change
        /// notification.
        /// </summary>
        public bool IsLanguagesEnabled { get; set; }

        public NameValuePair<CodeLanguage>[] Languages { get; }

        public string Prompt { get; set; }

        public CodeLanguage SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }

            set
            {
                Set(ref _selectedLanguage, value);
            }
        }
        #endregion

        #region Constructors
        public CreateAlgoDialogViewModel()
        {
            // SelectedLanguage is not set here, so it starts at the default value of CodeLanguage.
            Languages = EnumHelper.GetData<CodeLanguage>();
        }
        #endregion

        #region Overrides
        protected override bool CanSubmit()
        {
            // A whitespace-only entry such as "   " keeps Submit disabled, just as null or empty
            // does.
            return base.CanSubmit() && !string.IsNullOrWhiteSpace(Text);
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// Submit's enabled state depends on Text, so each change must re-query CanExecute.
        /// </summary>
        private void OnTextChanged()
        {
            SubmitCommand.RaiseCanExecuteChanged();
        }
        #endregion
    }
}
