/*
 * Collects a feedback type and a comment in a dialog and sends them through the feedback service.
 * Validation goes through IDataErrorInfo: the indexer returns a localized message for a missing
 * type or a blank comment. The same checks decide whether the submit command can run, and this is
 * re-checked after every property change. On success the dialog result is set to true and a
 * confirmation box is shown. On failure the busy flag is cleared and the exception message is
 * shown as the dialog error.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Feedback;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class SubmitFeedbackViewModel : AdvancedAsyncDialogViewModel, IDataErrorInfo
    {
        #region Definitions

        internal const string SuccessMessageKey = "Feedback_SuccessText";

        internal const string TypeIsEmptyMessageKey = "Feedback_TypeIsEmpty";

        internal const string CommentsIsEmptyMessageKey = "Feedback_CommentsIsEmpty";

        #endregion

        #region Data members

        private readonly IInteractionService _interactionService;

        private readonly IFeedbackService _feedbackService;

        private FeedbackType? _feedbackType;
        private string _comments;

        #endregion

        #region Properties

        protected override string KeyTitle => "Menu_Feedback";

        public FeedbackType? FeedbackType
        {
            get { return _feedbackType;}
            set { Set(ref _feedbackType, value); }
        }

        public string Comments
        {
            get {return _comments ; }
            set { Set(ref _comments, value);}
        }

        /// <summary>
        /// Fetched fresh from the current localization provider on each read.
        /// OnLocalizationChangedEvent raises a change for it, so the list is relabelled after a
        /// language switch.
        /// </summary>
        public NameValuePair<FeedbackType>[] Types => LocalizationRegistry.CurrentProvider.GetTranslation<FeedbackType>();

        private bool IsTypeValid => FeedbackType.HasValue;

        private bool IsCommentsValid => !string.IsNullOrWhiteSpace(Comments);

        #endregion

        #region Construction

        public SubmitFeedbackViewModel(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IInteractionService interactionService,
            IFeedbackService feedbackService) : base(localizationRegistry, eventAggregator)
        {
            _interactionService = interactionService;
            _feedbackService = feedbackService;
        }
        #endregion

        #region Overrides of AdvancedDialogViewModelBase
        
        public override ViewType ViewType => TerminalDialogViews.SubmitFeedback;

        protected override string ErrorTitleKey => "GlobalSettingsProperty_Sounds_Error";

        #endregion

        #region Validation
        /// <summary>
        /// Because the class lists IDataErrorInfo itself, the interface maps to this new indexer
        /// rather than the hidden base one. Bindings that go through the interface therefore get
        /// this validation.
        /// </summary>
        public new string this[string columnName]
        {
            get
            {
                if (columnName == nameof(FeedbackType))
                {
                    if (!IsTypeValid)
                    {
                        return GetString(TypeIsEmptyMessageKey);
                    }
                }
                else if (columnName == nameof(Comments))
                {
                    if (!IsCommentsValid)
                    {
                        return GetString(CommentsIsEmptyMessageKey);
                    }
                }
                // An empty string means the property has no error, and any other property name
                // always passes.
                return string.Empty;
            }
        }

        /// <summary>
        /// Null means there is no object-level error; each field reports its problem through the
        /// indexer instead.
        /// </summary>
        public new string Error => null;
        #endregion
        #region Overrides of ViewModelBase
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            OnPropertyChanged(nameof(Types));
        }
        #endregion

        #region Overrides of AdvancedDialogViewModel

        /// <summary>
        /// For example, a chosen type with comments made only of spaces fails IsCommentsValid, so
        /// submit stays disabled.
        /// </summary>
        protected override bool CanSubmitCommand() => base.CanSubmitCommand() && IsTypeValid && IsCommentsValid;

        protected override async Task OnSubmitCommand()
        {
            // Protects the .Value read below. CanSubmitCommand also requires a type, so this
            // matters only if the command runs without that check.
            if (!FeedbackType.HasValue) return;

            IsBusy = true;
            try
            {
                await _feedbackService.Submit(FeedbackType.Value, Comments);
                // On success IsBusy is not reset; the dialog result is set and the success message
                // is shown instead.
                DialogResult = true;
                _interactionService.ShowMessageBox(GetString(SuccessMessageKey), MessageBoxImage.Asterisk);
            }
            catch (Exception exception)
            {
                // Only the failure path clears the busy flag, so the form can be used again for
                // another attempt.
                IsBusy = false;
                ShowError(exception.Message);
            }
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            // Raised after every property change, so edits to FeedbackType or Comments enable or
            // disable submit straight away.
            SubmitCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
