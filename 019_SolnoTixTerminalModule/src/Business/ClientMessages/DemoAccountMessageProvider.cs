/*
 * Builds a demo-expiry client message when the active account's remaining demo days fall within
 * the server's warning window. GetMessage returns the message for the caller to show, and
 * ShowMessage shows it directly. Both call IsDemoExpired first, which also stores the truncated
 * day count used to format the message text. When the window is not reached, GetMessage returns
 * null and ShowMessage does nothing.
 */
using System;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{

    public class DemoAccountMessageProvider : IDemoAccountMessageProvider
    {
        private readonly ISession _session;
        private readonly Func<DemoAccountMessage> _factoryDemoAccountMessage;

        /// <summary>
        /// Written by IsDemoExpired and read right after it when formatting the message, so it must
        /// be refreshed by that call before each use.
        /// </summary>
        private decimal _daysUntilExpiryForDemo;

        public DemoAccountMessageProvider(ISession session, Func<DemoAccountMessage> factoryDemoAccountMessage)
        {
            _session = session;
            _factoryDemoAccountMessage = factoryDemoAccountMessage;
        }

        public IClientMessage GetMessage()
        {
            var server = _session.ServerSettings;

            if (IsDemoExpired(server))
            {
                var message = _factoryDemoAccountMessage();

                // The server's expiry message is a format string, with {0} filled by the whole
                // number of days left.
                message.Initialize(server.DemoAccountExpiryTitle, String.Format(server.DemoAccountExpiryMessage, _daysUntilExpiryForDemo));

                return message;
            }

            return null;
        }

        public void ShowMessage()
        {
            var server = _session.ServerSettings;

            if (IsDemoExpired(server))
            {
                var message = _factoryDemoAccountMessage();

                message.Initialize(server.DemoAccountExpiryTitle, String.Format(server.DemoAccountExpiryMessage, _daysUntilExpiryForDemo));

                message.Show();
            }
        }

        private bool IsDemoExpired(SolnoTix.Services.Settings.IServerSettings settings)
        {
            // Fractional days are cut off, so 3.7 becomes 3, and a missing value becomes 0.
            _daysUntilExpiryForDemo = Math.Truncate(_session.ActiveClientAccount.DaysUntilExpiryForDemo.GetValueOrDefault());

            // With DemoAccountExpiryDays set to 5, 3 days left shows the message and 6 days does
            // not. A value of 0 on either side never shows it.
            return _daysUntilExpiryForDemo > 0 &&
                   settings.DemoAccountExpiryDays > 0 &&
                   settings.DemoAccountExpiryDays >= _daysUntilExpiryForDemo;
        }
    }
}
