/*
 * Extends SessionManager so that switching the trading or client account first asks listeners of
 * BeforeTradingAccountChangingEvent, through CanChangeSession, whether the change may go ahead.
 * Changes made during login and changes to a null account skip that check. When the check refuses,
 * the base setter is not called and the active account stays as it was.
 */
using System;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using static SolnoTix.Services.SessionManagement.Session;
using SolnoTix.TerminalModule.Business.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Services.SessionManagement
{
    public class TerminalSessionManager : SessionManager
    {
        public TerminalSessionManager(
            IEventAggregator eventAggregator, 
            IInteractionService interactionService, 
            ILogger logger,
            ISettingsService settingsService, 
            Func<IChangeClientAccountFlowManager> getIChangeClientAccountFlowManager,
            ISession session,
            ITradingApiService tradingApiService, 
            ILocalizationRegistry localizationRegistry,
            IServerRegistry serverRegistry)
            : base(
                eventAggregator, 
                logger, 
                interactionService,
                getIChangeClientAccountFlowManager, 
                session, 
                settingsService, 
                tradingApiService, 
                localizationRegistry,
                serverRegistry)
        {
        }

        protected override void SetActiveTradingAccount(TradingAccountDTO account, bool onLogin)
        {
            if (CanChangeAccount(account, onLogin))
            {
                base.SetActiveTradingAccount(account, onLogin);
            }
        }

        public override void SetActiveClientAccount(TradingAccountDTO tradingAccount)
        {
            // Client account changes never pass onLogin, so for them only a null account skips the
            // check.
            if (CanChangeAccount(tradingAccount))
            {
                base.SetActiveClientAccount(tradingAccount);
            }
        }

        private bool CanChangeAccount(TradingAccountDTO account, bool onLogin = false)
        {
            // Example: SetActiveClientAccount(null) gets true here and goes straight to the base
            // setter without any dialog.
            if (onLogin || account == null)
            {
                return true;
            }

            return InteractionService.CanChangeSession(EventAggregator.GetEvent<BeforeTradingAccountChangingEvent>());
        }
    }
}
