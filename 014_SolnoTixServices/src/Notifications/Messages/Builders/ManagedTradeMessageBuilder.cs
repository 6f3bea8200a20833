/*
 * Puts a trading-account header line above the inherited open-message text, so a managed-trade
 * message reads like a normal open message under its account.
 */
using SolnoTix.Services.Localization;
using GALVENO.Services.Localization;

using SolnoTix.Interfaces;

using System;

namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public class ManagedTradeMessageBuilder : OpenMessageBuilder, IManagedTradeMessageBuilder
    {
        public ManagedTradeMessageBuilder(ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter)
            : base(localizationRegistry, dataFormatter)
        {
        }

        public string Build(ManagedTradeMessage message)
        {
            // For account name Alpha and code A1, the result begins with "Alpha - A1" and a
            // newline, followed by the text from OpenMessageBuilder's Build.
            return message.TradingAccountName + " - " + message.TradingAccountCode + Environment.NewLine + base.Build(message);
        }
    }
}
