/*
 * Shows the one-click-order disclaimer. Its agreement text is localized with the application's
 * configured title inserted. Choosing not to show it again clears the IsOcoDisclaimer global
 * setting. For users whose server settings mark them as PRIIPs users, the constructor builds a
 * list of key information documents. That list is filtered by the product types of the active
 * client's trading accounts, always includes the PRIIP type, and is ordered by document type.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels.Dialogs;
using Prism.Events;
using System.Linq;
using Enums = SolnoTix.Enums;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using IxneDor.Collections;
    using GALVENO.UI.Core;
    using SolnoTix.TerminalModule.Business.Services.DataObjects;

    public class OneClickOrderDisclaimerViewModel : DisclaimerViewModel
    {
        internal const string AgreementKeyValue = "OneClickOrder_DisclaimerDialog_AgreementText";
        internal const string CheckKeyValue = "OneClickOrder_DisclaimerDialog_CheckText";

        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IBrandedApplication _application;

        public override string AgreementText
        {
            // The configured application title is passed as a format argument to the localized
            // agreement text.
            get { return GetString(AgreementKeyValue, _application.Configuration.Title); }
        }

        protected override string CheckTextKey
        {
            get { return CheckKeyValue; }
        }

        public override ViewType ViewType
        {
            get { return TerminalDialogViews.OneClickOrderDisclaimer; }
        }

        /// <summary>
        /// Stays null unless the server settings mark a PRIIPs user, and also when the active
        /// account has no trading accounts.
        /// </summary>
        public KeyInformationDocument[] Kids { get; }

        public OneClickOrderDisclaimerViewModel(
            IOneClickOrderDisclaimerLocalization localization, IPropertyRegistry propertyRegistry, IEventAggregator eventAggregator, IBrandedApplication application, ISession session)
            : base(localization.Service, eventAggregator)
        {
            _propertyRegistry = propertyRegistry;
            _application = application;
            var settings = session.ServerSettings;
            // Comparing with true treats missing server settings the same as a non-PRIIPs user.
            if (settings?.IsPRIIPsUser == true)
            {
                Kids = GetKids(settings.Urls.Kids, session.ActiveClientAccount?.TradingAccounts);
            }
        }

        protected override void OnDontShowNextTime()
        {
            // Writes the global setting directly, so the disclaimer is turned off for every later
            // one-click order, not just this session.
            _propertyRegistry.Properties.GlobalSettings.IsOcoDisclaimer = false;
        }

        /// <summary>
        /// Builds the set of allowed document types from the accounts, then keeps only the matching
        /// documents. For example, accounts typed CFD, CFD and SpreadBetting give types {CFD,
        /// Spread, PRIIP}, so only documents of those types survive, ordered by type.
        /// </summary>
        private static KeyInformationDocument[] GetKids(KeyInformationDocument[] kids, TradingAccountDTO[] tradingAccounts)
        {
            if (tradingAccounts == null)
            {
                return null;
            }
            // Account types that Convert maps to null are dropped, duplicates are collapsed, and
            // PRIIP is appended whatever the accounts are.
            var types =
                tradingAccounts
                .Select(e => Convert(e.AccountType))
                .Where(e => e.HasValue)
                .Distinct()
                .Concat(KeyInformationDocumentType.PRIIP)
                .ToArray();

            return
                kids
                .Where(e => types.Contains(e.Type))
                .OrderBy(e => e.Type)
                .ToArray();
        }

        /// <summary>
        /// Only CFD and spread-betting accounts map to a document type; every other product type
        /// yields null and is filtered out.
        /// </summary>
        private static KeyInformationDocumentType? Convert(SolnoTix.Enums.ProductType type)
        {
            switch (type)
            {
                case SolnoTix.Enums.ProductType.ContractForDifference:
                    return KeyInformationDocumentType.CFD;
                case SolnoTix.Enums.ProductType.SpreadBetting:
                    return KeyInformationDocumentType.Spread;
                default:
                    return null;
            }
        }
    }
}
