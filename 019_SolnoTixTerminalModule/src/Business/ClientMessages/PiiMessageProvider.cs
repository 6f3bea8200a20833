/*
 * Decides whether to prompt a client to confirm their identity, and with how much urgency.
 * GetDaysPassed returns null unless the server enables the prompt, the account is under a MiFID
 * regulator, has not provided PIIs and the user is not a web user, and also returns null within 24
 * hours of the last recorded prompt for that account. Otherwise the account's age in days picks
 * one of three message and header key pairs, and the message from the injected factory is
 * initialized with those keys.
 */
using System;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using GALVENO.Services.Time;

namespace SolnoTix.TerminalModule.Business.ClientMessages
{

    public class PiiMessageProvider : IPiiMessageProvider
    {
        internal const string ImportantHeaderKey = "PIIMessages_Important";
        internal const string ActionRequiredHeaderKey = "PIIMessages_ActionRequired";
        internal const string PropositionMessageKey = "PIIMessages_ConfirmIdentity_Proposition";
        internal const string ImportantPropositionMessageKey = "PIIMessages_ConfirmIdentity_ImportantProposition";
        internal const string RequirementMessageKey = "PIIMessages_ConfirmIdentity_Requirement";
        /// <summary>
        /// Quiet period measured from the last date stored in the property registry for this
        /// account.
        /// </summary>
        internal static readonly TimeSpan NoMessagePeriod = TimeSpan.FromHours(24);

        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ISession _session;
        private readonly ITimeService _timeService;

        private readonly Func<PiiMessage> _factorPiiMessage;

        public PiiMessageProvider(IPropertyRegistry propertyRegistry, ISession session, ITimeService timeService, Func<PiiMessage> factorPiiMessage)
        {
            _propertyRegistry = propertyRegistry;
            _session = session;
            _timeService = timeService;

            _factorPiiMessage = factorPiiMessage;
        }

        /// <summary>
        /// An account 45 days old is past 30 but under 60, so it gets the important proposition
        /// with "later" allowed. At 75 days it gets the requirement under the action-required
        /// header, and "later" is not allowed.
        /// </summary>
        public IClientMessage GetMessage()
        {
            var daysPassed = GetDaysPassed();
            if (daysPassed == null)
            {
                return null;
            }

            if (daysPassed < 30)
            {
                return CreateMessage(PropositionMessageKey, ImportantHeaderKey, true);
            }

            if (daysPassed < 60)
            {
                return CreateMessage(ImportantPropositionMessageKey, ImportantHeaderKey, true);
            }
            
            return CreateMessage(RequirementMessageKey, ActionRequiredHeaderKey, false);
        }

        private PiiMessage CreateMessage(string messageKey, string headerKey, bool isLaterAvailable)
        {
            var message = _factorPiiMessage();
            // The message receives localization keys, not translated text.
            message.Initialize(headerKey, messageKey, isLaterAvailable);
            return message;
        }

        private double? GetDaysPassed()
        {
            // Any one of these conditions suppresses the prompt entirely, before any date is
            // checked.
            if (!(_session?.ServerSettings.ShowPlatformPiiMessage ?? false) || !_session.ActiveClientAccount.Regulatory.IsMiFidRegulator || _session.ActiveClientAccount.Regulatory.IsPiisProvided || _session.UserType == AuthenticationUserType.Web)
            {
                return null;
            }

            var lastMessageDate = GetLastMessageDate();
            if (lastMessageDate != null)
            {
                // A prompt last recorded at 10:00 suppresses further prompts until 10:00 the next
                // day (UTC).
                if (lastMessageDate.Value.Add(NoMessagePeriod) > _timeService.UtcNow)
                {
                    return null;
                }
            }

            // TotalDays is fractional, so an account 29.9 days old still falls under the 30-day
            // threshold.
            return (_timeService.UtcNow - _session.ActiveClientAccount.Regulatory.ClientAccountCreationDate).TotalDays;
        }

        private DateTime? GetLastMessageDate()
        {
            DateTime? lastMessageDate;
            // The value stored against the active client account ID. A null result means no
            // earlier prompt is known, so no quiet period applies.
            _propertyRegistry.Properties.ClientPreference.PiiMessages.TryGetValue(_session.ActiveClientAccount.ClientAccountId, out lastMessageDate);

            return lastMessageDate;
        }
    }
}
