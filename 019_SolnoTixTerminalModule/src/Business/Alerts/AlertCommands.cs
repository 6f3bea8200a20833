/*
 * Builds the alert commands that views bind to and sends each one either to IAlertService or to
 * the alert dialog. Delete asks for confirmation and then calls the service, DeleteAll goes
 * straight to the service, and Add, Edit and ChangePrice open AlertDialogView with differently
 * initialized view models. A SessionStatusChangedEvent subscription made in the constructor
 * re-raises CanExecuteChanged for Edit, Delete and DeleteAll, so bound controls follow login and
 * logout.
 */
using System;
using System.Threading.Tasks;
using IxneDor.Tasks;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using Prism.Events;
using GALVENO.UI.Commands;

namespace SolnoTix.TerminalModule.Business.Alerts
{
   
    public class AlertCommands :
        IAlertCommands
    {
        /// <summary>
        /// Localization key for the confirmation prompt shown before a single alert is deleted.
        /// </summary>
        private const string DeleteAlertQuestionKey = "DeleteAlert_Question";

        private readonly IInteractionService _interactionService;
        private readonly IAlertService _alertService;
        private readonly ISession _session;

        public AlertCommands(IInteractionService interactionService,
                                   IAlertService alertService,
                                   ISession session,
                                   IEventAggregator   eventAggregator)
        {
            _interactionService = interactionService;
            _alertService = alertService;
            _session = session;
            DeleteCommand = new AsyncCommand<Alert>(OnDeleteCommand, CanDeleteCommand);
            DeleteAllCommand = new AsyncCommand(OnDeleteAllCommand, CanDeleteAllCommand);
            EditCommand = new DelegateCommandEx<IUpdateAlertParameters>(OnEditCommand, CanEditCommand);
            // AddCommand has no can-execute predicate, so it stays enabled whatever the session
            // status; its only guard is the limit check when it runs.
            AddCommand = new DelegateCommandEx<IAlertParameters>(OnAddCommand);
            ChangePriceCommand =
                new DelegateCommandEx<ChangePriceParams>(OnChangePriceCommand, CanChangePriceCommand);
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
        }
       
        public bool CanShowAlerts
        {
            // False while server settings are still null, so callers get false rather than an
            // exception before settings arrive.
            get { return _session.ServerSettings != null && _session.ServerSettings.ShowPriceAlerts; }
        }

        public IAsyncCommand<Alert> DeleteCommand { get; }

        public IAsyncCommand DeleteAllCommand { get; }

        public IDelegateCommand<IUpdateAlertParameters> EditCommand { get; }

        public IDelegateCommand<ChangePriceParams> ChangePriceCommand { get; }

        public IDelegateCommand<IAlertParameters> AddCommand { get; }
        
        private void OnChangePriceCommand(ChangePriceParams parameters)
        {
            // The alert is looked up by id in the service's cached list, and an unknown id or null
            // parameters does nothing; the dialog gets the cached alert with the new price and
            // origin.
            if (parameters == null) return;

            var alert = _alertService.GetById(parameters.AlertId);
            if (alert == null) return;
            _interactionService.ShowAsyncDialog<AlertDialogView, AlertDialogViewModel>(
               e => e.Initialize(alert, parameters.Price, parameters.Origin));
        }

        private bool CanChangePriceCommand(ChangePriceParams arg)
        {

            // Checks only login and that parameters exist; whether the alert id is known is
            // settled when the command runs.
            return _session.Status == SessionStatus.LoggedIn && arg != null;
        }

        private void OnAddCommand(IAlertParameters parameters)
        {
            // CheckAlertLimitReached shows the limit dialog itself when it returns true, so at 20
            // or more cached alerts this just stops before the new-alert dialog.
            if (_alertService.CheckAlertLimitReached())
                return;

            _interactionService.ShowAsyncDialog<AlertDialogView, AlertDialogViewModel>(
                e => e.Initialize(parameters));
        }

        private bool CanDeleteAllCommand()
        {
            return _session.Status == SessionStatus.LoggedIn;
        }

        private Task OnDeleteAllCommand()
        {
            return _alertService.DeleteAll();
        }
        private void OnSessionStatusChanged(SessionStatusChangedEventArgs obj)
        {
            // ChangePriceCommand is not re-raised here, so its enabled state does not refresh on
            // these events.
            EditCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            DeleteAllCommand.RaiseCanExecuteChanged();
        }
        private Task OnDeleteCommand(Alert alert)
        {
            // Declining returns an already completed task and deletes nothing; accepting returns
            // the service's API call, and the alert leaves the cached list only when the service
            // later handles a streamed Deleted event.
            return !_interactionService.ShowConfirmationBoxForKey(DeleteAlertQuestionKey)
                ? TaskHelper.CompletedTask
                : _alertService.Delete(alert);
        }

        private void OnEditCommand(IUpdateAlertParameters parameters)
        {
            _interactionService.ShowAsyncDialog<AlertDialogView, AlertDialogViewModel>(
              e => e.Initialize(parameters.Alert, parameters.Origin));
        }

        private bool CanEditCommand(IUpdateAlertParameters arg)
        {
            // A null arg yields a null Alert, and a null Alert is handled by CanDeleteCommand.
            return CanDeleteCommand(arg?.Alert);
        }

        private bool CanDeleteCommand(Alert arg)
        {
            return _session.Status == SessionStatus.LoggedIn && arg != null;
        }

    }
}
