/*
 * Checks that UrlService builds its links from the session's server settings only after Start. Two
 * patterns are supplied, an account page and a Recognia entry, along with a session holding id,
 * user name and email, and a real EventAggregator. TestUrlService makes the Recognia send-email
 * flag settable from the test, and the Recognia link is rebuilt each time its factory is called.
 */
using System;
using System.Linq;
using GALVENO.Services;
using GALVENO.Services.Logging;
using GALVENO.Services.Time;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using Prism.Events;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// 014's UrlService: the links are built from the server settings' URL patterns, filled with the
    /// session id, the user name and each link's own arguments.
    /// </summary>
    public class UrlServiceTests
    {
        [Fact]
        public void StartTakesTheSessionPatternsAndFillsAccountPagesAndResearchLinks()
        {
            // In the account pattern, {0} takes the session id, {1} the user name and {2} the
            // link's own argument; the Recognia value holds a title part and a link part.
            var settings = new ServerSettings(new INameValuePair<string>[]
            {
                new NameStringValuePair("HTML_Account_Page", "https://example.org/acc/{2}?s={0}&u={1}"),
                new NameStringValuePair("Recognia_1", "{title:Ideas},{link:https://example.org/r?e={2}&id={3}}"),
            });
            var session = new FakeSession { SessionId = "S1", LogOnUserName = "bob", ServerSettings = settings,
                LogonClientAccount = new AccountInformationResponseDTO { PersonalEmailAddress = "bob@example.org" } };
            var events = new EventAggregator();
            var changed = 0;
            // The true argument keeps the lambda subscriber alive, so the count isn't lost to
            // collection.
            events.GetEvent<UrlsChangedEvent>().Subscribe(e => changed++, true);
            var service = new TestUrlService(session, events) { SendEmail = false };

            // Before Start no patterns have been read, so no URL can be created.
            Assert.False(service.CanCreateUrl(UrlType.Funding));
            service.Start();

            // Start announces the new links exactly once.
            Assert.Equal(1, changed);
            Assert.True(service.CanCreateUrl(UrlType.Withdrawal));
            // The account page pattern serves Withdrawal and Funding but not TradeHistory.
            Assert.False(service.CanCreateUrl(UrlType.TradeHistory));
            // {2} is filled with the URL type's name, Funding.
            Assert.Equal("https://example.org/acc/Funding?s=S1&u=bob", service.CreateUrl(UrlType.Funding).Url);

            // One Recognia_ setting gives one link factory.
            var recognia = service.GetRecogniaUrls().Single();
            Assert.Equal("Ideas", recognia().Title);
            // With SendEmail false the e argument is empty.
            Assert.Equal("https://example.org/r?e=&id=9f9d51bc70ef21ca5c14f307980a29d8", recognia().Url);
            service.SendEmail = true;
            // The same factory, called after the flag changes, now fills e with
            // PersonalEmailAddress.
            Assert.StartsWith("https://example.org/r?e=bob@example.org&", recognia().Url);
        }

        /// <summary>
        /// Two base dependencies are passed as null; RecogniaSendEmail reads and writes SendEmail.
        /// </summary>
        private sealed class TestUrlService : UrlService
        {
            public TestUrlService(ISession session, IEventAggregator events)
                : base(session, events, new NoLocalization(), null, new NullLogger(), null, new TimeService(events), new SecurityService())
            {
            }

            public bool? SendEmail { get; set; }

            protected override bool? RecogniaSendEmail
            {
                get => SendEmail;
                set => SendEmail = value;
            }
        }

        private sealed class NoLocalization : ILocalizationRegistry
        {
            public ILocalizationProvider CurrentProvider => null;
        }

        /// <summary>
        /// UserName mirrors LogOnUserName, and ActiveClientAccount returns the logon account, which
        /// is where the email comes from.
        /// </summary>
        private sealed class FakeSession : ISession
        {
            public string SessionId { get; set; }
            public string LogOnUserName { get; set; }
            public string UserName => LogOnUserName;
            public AuthenticationUserType UserType => default;
            public AccountInformationResponseDTO ActiveClientAccount => LogonClientAccount;
            public TradingAccountDTO ActiveTradingAccount => null;
            public AccountInformationResponseDTO LogonClientAccount { get; set; }
            public SessionStatus Status => default;
            public IServerSettings ServerSettings { get; set; }
            public bool IsTradingAdvisorAccount => false;
            public bool IsNfaEnabledClient => false;
            public bool IsDmaClient => false;
            public int? TradingAccountId => null;
            public int GetAccountId(IMarket market) => 0;
            public int ClientAccountId { get; set; }
        }
    }
}
