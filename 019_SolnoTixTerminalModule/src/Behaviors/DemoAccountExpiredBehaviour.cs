/*
 * Shows a one-time warning dialog at each login when the active demo account is within the
 * server-configured number of days of expiring. The constructor subscribes to session status
 * changes, and the handler does all its filtering on each LoggedIn event. The dialog's title,
 * message format, button captions and target URL all come from the session manager's server
 * settings. Each path is recorded in analytics: the view when the dialog opens, and an applied or
 * rejected event depending on which of the two buttons closes it.
 */
using GALVENO.Services;
using GoogleAnalytics.Services;
using Microsoft.Practices.Prism.Events;
using SolnoTix.Controls.Commands;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.ClientMessages;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;

namespace SolnoTix.TerminalModule.Behaviors
{
    public class DemoAccountExpiredBehaviour : IBehavior
    {
        #region Constants

        internal const string WarningImageSource = "pack://application:,,,/SolnoTix.UI;component/Themes/Images/Dialog/Warning.png";

        #endregion

        #region Fields

        private readonly IInteractionService _interactionService;
        private readonly ISessionManager _sessionManager;
        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;

        #endregion

        public DemoAccountExpiredBehaviour(IEventAggregator eventAggregator, IInteractionService interactionService, 
            ISessionManager sessionManager, IGoogleAnalyticsFacade googleAnalyticsFacade)
        {
            _interactionService = interactionService;
            _sessionManager = sessionManager;
            _googleAnalyticsFacade = googleAnalyticsFacade;

            // The handler gets every status change and filters for LoggedIn itself, so the
            // dialog can appear again on each new session.
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
        }

        #region Private Methods

        /// <summary>
        /// On session status changed.
        /// </summary>
        /// <param name="obj">The <see cref="SessionStatusChangedEventArgs"/> instance containing the event data.</param>
        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs obj)
        {
            // Logouts and other transitions are ignored, so the settings and account are read only
            // once a session is established.
            if (obj.NewStatus != SessionStatus.LoggedIn)
            {
                return;
            }

            var serverSettings = _sessionManager.ServerSettings;

            // Starting at 0 means a demo account with no expiry value is treated like an expired
            // one and falls out at the range check below.
            decimal daysUntilExpiry = 0;

            if (_sessionManager.ActiveClientAccount.DaysUntilExpiryForDemo != null)
            {
                // Truncation drops the fraction toward zero. A value of 3.7 becomes 3 whole days,
                // and -0.5 becomes 0.
                daysUntilExpiry = System.Math.Truncate(_sessionManager.ActiveClientAccount.DaysUntilExpiryForDemo.Value);
            }

             // The dialog shows only when 1 <= daysUntilExpiry <= DemoAccountExpiryDays. With
             // DemoAccountExpiryDays = 7, values 3 and 7 show it, while 0 and 8 do not. A
             // non-positive setting turns the warning off entirely.
             if (daysUntilExpiry <= 0 || serverSettings.DemoAccountExpiryDays <= 0 || serverSettings.DemoAccountExpiryDays < daysUntilExpiry)
            {
                return;
            }

            // The view is tracked before the dialog is shown, so it is counted even if neither
            // button is pressed.
            _googleAnalyticsFacade.TrackView(new ViewType(DemoAccountMessage.DemoAccountExpiryId, DemoAccountMessage.DemoAccountExpiryName));

            // DemoAccountExpiryMessage is used as a format string with the truncated day count as
            // argument {0}. With 3 days, its "{0}" placeholder becomes "3".
            _interactionService.ShowMultiCommandDialog(string.Format(serverSettings.DemoAccountExpiryMessage, daysUntilExpiry), serverSettings.DemoAccountExpiryTitle,
                                                       WarningImageSource, false, true,
                                                       new ButtonCommand<IDialogViewModel>(serverSettings.DemoAccountExpiryButtonText, OnCreateLiveAccount, false, false),
                                                       new ButtonCommand<IDialogViewModel>(serverSettings.DemoAccountExpiryButtonLater, OnDemoAccountExpiryButtonLater, false, false));
        }
        /// <summary>
        /// Open CreateLiveAccountPage, track event, close dialog.
        /// </summary>
        /// <param name="dialog">The dialog.</param>
        private void OnCreateLiveAccount(IDialogViewModel dialog)
        {
            // The URL is read again from the current server settings at click time, not from the
            // ones captured when the dialog opened.
            _interactionService.ShowUrl(_sessionManager.ServerSettings.DemoAccountExpiryApply, _sessionManager.ServerSettings.DemoAccountExpiryButtonText);

            _googleAnalyticsFacade.TrackEvent(EventActions.DemoAccountExpiryApplied);

            // Setting DialogResult is what closes the dialog. True marks the live-account path, as
            // opposed to false from the later button.
            dialog.DialogResult = true;
        }
        /// <summary>
        /// Track event, close dialog.
        /// </summary>
        /// <param name="dialog">The dialog.</param>
        private void OnDemoAccountExpiryButtonLater(IDialogViewModel dialog)
        {
            // Closes the dialog with a false result before the rejection is tracked.
            dialog.DialogResult = false;

            _googleAnalyticsFacade.TrackEvent(EventActions.DemoAccountExpiryRejected);
        }

        #endregion
    }
}
