/*
 * Presents the demo-account expiry warning in two ways. As a list entry, it uses the texts passed
 * to Initialize and the button captions from the server. Its commands open the apply URL or skip
 * it, record the choice in analytics and publish RemoveClientMessageEvent. Show instead opens its
 * own dialog when the demo is close to expiry, and that dialog's button handlers set the dialog
 * result rather than publishing a removal.
 */
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.ClientMessages;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using GoogleAnalytics.Services;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class DemoAccountMessage : IClientMessage, IClientMessageViewer
    {
        internal const int DemoAccountExpiryId = 0;
        internal const string DemoAccountExpiryName = "DemoAccountExpiry";
        internal const string WarningImageSource = "pack://application:,,,/SolnoTix.UI;component/Themes/Images/Dialog/Warning.png";

        private readonly IInteractionService _interactionService;
        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;
        private readonly IEventAggregator _eventAggregator;
        private readonly ISession _session;

        public string Headline { get; private set; }

        public string Message { get; private set; }

        public bool IsMandatory => true;

        public ClientMessageImageType ImageType => ClientMessageImageType.Mandatory;

        public IDelegateCommand OkCommand { get; }

        public IDelegateCommand LaterCommand { get; }

        public DemoAccountMessage(IInteractionService interactionService, ISession session, IGoogleAnalyticsFacade googleAnalyticsFacade, IEventAggregator eventAggregator)
        {
            _interactionService = interactionService;
            _session = session;
            _googleAnalyticsFacade = googleAnalyticsFacade;
            _eventAggregator = eventAggregator;

            // A view is tracked at construction, and Show tracks it again each time it opens the
            // dialog.
            _googleAnalyticsFacade.TrackView(new ViewType(DemoAccountExpiryId, DemoAccountExpiryName));

            OkCommand = new ButtonCommand(_session.ServerSettings.DemoAccountExpiryButtonText, OnCreateLiveAccount);
            LaterCommand = new ButtonCommand(_session.ServerSettings.DemoAccountExpiryButtonLater, OnDemoAccountExpiryButtonLater);
        }

        public void Show()
        {
            var settings = _session.ServerSettings;
            // Fractional days are cut off and a missing value counts as zero: e.g. 2.7 becomes 2,
            // and null becomes 0, which suppresses the dialog.
            var daysLeft = decimal.Truncate(_session.ActiveClientAccount.DaysUntilExpiryForDemo ?? 0);

            // Shows only when 0 < daysLeft <= DemoAccountExpiryDays: with a threshold of 5, 3 days
            // left shows the dialog and 7 do not; a threshold of 0 disables it.
            if (daysLeft > 0 &&
                settings.DemoAccountExpiryDays > 0 && settings.DemoAccountExpiryDays >= daysLeft)
            {
                _googleAnalyticsFacade.TrackView(new ViewType(DemoAccountExpiryId, DemoAccountExpiryName));

                // daysLeft is the single format argument applied to the server message text.
                _interactionService.ShowMultiCommandDialog(string.Format(settings.DemoAccountExpiryMessage, daysLeft), settings.DemoAccountExpiryTitle, WarningImageSource, false,
                    true, new ButtonCommand<IDialogViewModel>(settings.DemoAccountExpiryButtonText, OnCreateLiveAccount),
                    new ButtonCommand<IDialogViewModel>(settings.DemoAccountExpiryButtonLater, OnDemoAccountExpiryButtonLater));
            }
        }

        /// <summary>
        /// Handler for the dialog path: it sets the dialog result to true, while the list path uses
        /// the parameterless overload below.
        /// </summary>
        private void OnCreateLiveAccount(IDialogViewModel dialog)
        {
            _interactionService.ShowUrl(_session.ServerSettings.DemoAccountExpiryApply, _session.ServerSettings.DemoAccountExpiryButtonText);
            _googleAnalyticsFacade.TrackEvent(EventActions.DemoAccountExpiryApplied);
            dialog.DialogResult = true;
        }

        private void OnDemoAccountExpiryButtonLater(IDialogViewModel dialog)
        {
            dialog.DialogResult = false;
            _googleAnalyticsFacade.TrackEvent(EventActions.DemoAccountExpiryRejected);
        }

        /// <summary>
        /// Supplies the list texts; Headline and Message stay null until this runs.
        /// </summary>
        public void Initialize(string headline, string message)
        {
            Headline = headline;
            Message = message;
        }

        private void OnCreateLiveAccount()
        {
            _interactionService.ShowUrl(_session.ServerSettings.DemoAccountExpiryApply, _session.ServerSettings.DemoAccountExpiryButtonText);

            CloseMessage(EventActions.DemoAccountExpiryApplied);
        }

        private void OnDemoAccountExpiryButtonLater()
        {
            CloseMessage(EventActions.DemoAccountExpiryRejected);
        }

        /// <summary>
        /// Both list buttons end here, so each choice is tracked before the entry is removed from
        /// the list.
        /// </summary>
        private void CloseMessage(EventActions action)
        {
            _googleAnalyticsFacade.TrackEvent(action);
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }
    }
}
