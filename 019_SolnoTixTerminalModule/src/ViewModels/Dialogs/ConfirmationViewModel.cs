/*
 * Abstract base for yes/no trade confirmations. It fixes the header key and shares the Yes/No
 * keys. Subclasses supply the Question text, and Question is re-announced whenever the language
 * changes so a localized question refreshes.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using Prism.Events;
    using SolnoTix.TerminalModule.Business.Notifications;
    using System;
    using IxneDor.Interfaces.Localization;

    public abstract class ConfirmationViewModel : TradeDialogViewModel
    {
        private const string HeaderKey = "Confirmation_Header";

        /// <summary>
        /// Shared with subclasses for their button captions; only the header key stays private.
        /// </summary>
        protected const string YesKey = "Confirmation_Yes";

        protected const string NoKey = "Confirmation_No";

        public abstract string Question { get; }

        protected override string KeyTitle
        {
            get { return HeaderKey; }
        }

        protected ConfirmationViewModel(ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor)
            : base(localizationRegistry, eventAggregator, terminalMessageVisitor)
        {
            
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Question is computed by subclasses, so it is re-raised here to make the view fetch
            // it again in the new language.
            OnPropertyChanged(() => Question);
        }
    }
}
