/*
 * A mandatory list entry that prompts the user about personal data, with a localized headline and
 * message. Initialize stores the localization keys and can withdraw the Later option. Both buttons
 * store the current UTC time for the active account in the client preferences and publish
 * RemoveClientMessageEvent; OK first opens the account PII page when a URL is available.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Time;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.ClientMessages;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;
using System;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{
    public class PiiMessage : ViewModelBase, IClientMessage
    {
        private string _keyHeadline;
        private string _keyMessage;
        private readonly IUrlService _urlService;
        private readonly ISession _session;
        private readonly ITimeService _timeService;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IInteractionService _interactionService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Looked up on every read, so a change of language shows the new text once the change
        /// notification below fires.
        /// </summary>
        public string Headline => GetString(_keyHeadline);

        public string Message => GetString(_keyMessage);

        public bool IsMandatory => true;

        public ClientMessageImageType ImageType => ClientMessageImageType.BigAccount;

        public IDelegateCommand OkCommand { get; }

        public IDelegateCommand LaterCommand { get; private set; }

        public PiiMessage(ILocalizationRegistry localizationRegistry, IUrlService urlService, ISession session, IPropertyRegistry propertyRegistry, 
            ITimeService timeService, IInteractionService interactionService, IEventAggregator eventAggregator) : base(localizationRegistry)
        {
            _urlService = urlService;
            _session = session;
            _propertyRegistry = propertyRegistry;
            _timeService = timeService;
            _interactionService = interactionService;
            _eventAggregator = eventAggregator;

            OkCommand = new DelegateCommandEx(OnOkCommand);
            LaterCommand = new DelegateCommandEx(OnLaterCommand);
        }

        /// <summary>
        /// Call this before the entry is shown, because until then the keys are null; with
        /// isLaterAvailable false, LaterCommand becomes null and only OK remains.
        /// </summary>
        public void Initialize(string keyHeadline, string keyMessage, bool isLaterAvailable)
        {
            _keyHeadline = keyHeadline;
            _keyMessage = keyMessage;
            if (!isLaterAvailable)
            {
                LaterCommand = null;
            }
        }

        private void OnOkCommand()
        {
            var clientAccount = _urlService.GetMyAccountPiiUrl();
            // A blank URL skips opening the page, but the date is still saved and the message
            // removed.
            if (!string.IsNullOrWhiteSpace(clientAccount.Url))
            {
                _interactionService.ShowUrl(clientAccount.Url, true);
            }
            SaveLastMessageDate();
        }

        private void OnLaterCommand()
        {
            SaveLastMessageDate();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Raises change notifications for both computed properties, since they have no backing
            // field to set.
            OnPropertyChanged(nameof(Message), nameof(Headline));
        }

        private void SaveLastMessageDate()
        {
            // Overwrites any earlier date stored for this account; the date is saved before the
            // removal is published.
            _propertyRegistry.Properties.ClientPreference.PiiMessages[_session.ActiveClientAccount.ClientAccountId] = _timeService.UtcNow;
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Publish(this);
        }
    }
}
