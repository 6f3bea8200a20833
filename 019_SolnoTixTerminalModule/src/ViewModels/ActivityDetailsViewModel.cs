/*
 * Holds one user activity event for a details dialog: its message, message type name and time.
 * Setting EventDate also stores a display string produced by the injected formatter, and
 * EventDateValue exposes that string read-only. The dialog size is fixed in the constructor.
 */
using System;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Core;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Модель форми Деталей по активності Користувча
    /// </summary>
    public class ActivityDetailsViewModel : DialogViewModel
    {
        private readonly IDataFormatter _dataFormatter;
        private string _message;
        private DateTime _eventDate;
        private string _eventDateValue;
        private string _messageTypeName;

        /// <summary>
        /// Повідомлення події
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { Set(ref _message, value); }
        }

        /// <summary>
        /// Дата час події
        /// </summary>
        public DateTime EventDate
        {
            get { return _eventDate; }
            set
            {
                // Both fields change on every set, so EventDateValue follows the last EventDate
                // assigned; until the first assignment it stays null.
                Set(ref _eventDate, value);
                Set(ref _eventDateValue, _dataFormatter.FormatDate(value));
            }
        }

        /// <summary>
        /// Дата час події, відформатована для відображення
        /// </summary>
        public string EventDateValue
        {
            get { return _eventDateValue; }
        }

        /// <summary>
        /// Назва типу повідомлення
        /// </summary>
        public string MessageTypeName
        {
            get { return _messageTypeName; }
            set { Set(ref _messageTypeName, value); }
        }

        protected override string KeyTitle => "ActivityDetailsView_Title";

        public override ViewType ViewType => TerminalDialogViews.ActivityDetails;

        public ActivityDetailsViewModel(IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            _dataFormatter = dataFormatter;
            // The dialog opens at 700 by 400, and its width is not allowed to go below 400.
            DialogMinWidth = 400;
            DialogHeight = 400;
            DialogWidth = 700;
        }
    }
}
