/*
 * Shows a call-to-trade panel for markets that can only be traded by phone, with an image and a
 * localized prompt that carries the customer-service phone number. Initialize sets the number text
 * only when the market is phone-only and the server settings hold a non-blank phone number;
 * otherwise it clears it. It runs again whenever the language changes or a server-settings-changed
 * event arrives, so the text follows both. Setting IsPhoneOnlyMarket does not refresh the text by
 * itself, so callers must call Initialize afterwards.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Settings;
using JetBrains.Annotations;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class PhoneOnlyViewModel : ViewModelBase
    {
        private readonly ISession _session;

        private string _customerServicePhoneNumber;
        private bool _isPhoneOnlyMarket;

        public string PhoneOnlyImagePath
        {
            get
            {
                // A WPF pack URI into the shared UI assembly's theme images.
                string path = "pack://application:,,,/SolnoTix.UI;component/Themes/Images/Common/calltotrade.png";

                return path;
            }
        }

        public string CustomerServicePhoneNumber
        {
            get
            {
                return _customerServicePhoneNumber;
            }
            private set
            {
                Set(ref _customerServicePhoneNumber, value);
            }
        }

        public bool IsPhoneOnlyMarket
        {
            get
            {
                return _isPhoneOnlyMarket;
            }
            // Stored only; Initialize reads it, so set it before calling Initialize.
            set
            {
                Set(ref _isPhoneOnlyMarket, value);
            }
        }

        private const string CallToContactPhoneKey = "CallToContactPhone";

        public PhoneOnlyViewModel(
            ISession session, 
            ILocalizationRegistry localizationRegistry, 
            IEventAggregator eventAggregator)
            :
            base(localizationRegistry, eventAggregator)
        {
            _session = session;

            // Subscribing in the constructor keeps the number text current if the server's phone
            // setting changes while the form is open.
            eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
        }

        public void Initialize()
        {
            if (IsPhoneOnlyMarket && !string.IsNullOrWhiteSpace(_session.ServerSettings.CustomerServicePhone))
            {
                // The phone number is passed as an argument for the localized text, so
                // translations can place it anywhere in the sentence.
                CustomerServicePhoneNumber = GetString(CallToContactPhoneKey, _session.ServerSettings.CustomerServicePhone);
            }
            else
            {
                CustomerServicePhoneNumber = null;
            }
        }

        protected override void OnLocalizationChangedEvent(System.EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            Initialize();
        }

        private void OnServerSettingsChanged(IServerSettings obj)
        {
            Initialize();
        }
    }
}
