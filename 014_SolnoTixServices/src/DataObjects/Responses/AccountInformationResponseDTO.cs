/*
 * Builds a serializable account summary from an AccountResultDTO, taking most scalar fields from
 * the first entry of each nested array while keeping the full trading-account and account-holder
 * lists. When client accounts exist, SetClientAccounts adds one child summary per client account,
 * each holding only the trading accounts whose ClientAccountId matches. Linked accounts are mapped
 * recursively through the same constructor. The query members then read TradingAccounts to count
 * open accounts, find an account by product type or pick a default account for a user name.
 */
using IxneDor.Collections;
using SolnoTix.Services.DataObjectsV2.Responses;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using SolnoTix.Enums;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class AccountInformationResponseDTO : IAccountInformation
    {
        /// <summary>
        /// A null dto leaves every member at its default, including a null AccountResultDTO. Each
        /// non-null array is read at index 0, so it must then hold at least one element; an array
        /// left null keeps its fields at their defaults.
        /// </summary>
        public AccountInformationResponseDTO(AccountResultDTO dto)
        {
            if (dto == null)
            {
                return;
            }

            AccountResultDTO = dto;
            if (dto.AccountOperators != null)
            {
                AccountOperatorId = dto.AccountOperators[0].AccountOperatorId;
                DaysUntilExpiryForDemo = dto.AccountOperators[0].DaysUntilExpiryForDemo;
                Is2FaEnabledAo = dto.AccountOperators[0].Is2FAEnabledAO;
                IsDmaClient = dto.AccountOperators[0].IsDMAClient;
                IsNfaEnabledClient = dto.AccountOperators[0].IsNfaEnabledClient;
            }
            if (dto.ClientAccounts != null)
            {
                ClientAccountCurrency = dto.ClientAccounts[0].ClientAccountCurrency;
                ClientAccountId = dto.ClientAccounts[0].ClientAccountId;
                ClientType = dto.ClientAccounts[0].ClientType;
                CultureId = dto.ClientAccounts[0].CultureId;
                // Runs only inside the ClientAccounts check, so ClientAccounts stays null when the
                // dto has no client accounts.
                SetClientAccounts(dto);
            }
            if (dto.LegalParties != null)
            {
                PersonalEmailAddress = dto.LegalParties[0].PersonalEmailAddress;
                LegalPartyUniqueReference = dto.LegalParties[0].LegalPartyUniqueReference.ToString();
            }
            if (dto.TradingAccounts != null)
            {
                LogonUserName = dto.TradingAccounts[0].TradingAccountName;
                TradingAccounts = dto.TradingAccounts;
            }
            // Copied as is, whether or not AccountHolders is null.
            Accountholders = dto.AccountHolders;
            if (dto.Contracts != null)
            {
                AccountType = dto.Contracts[0].AccountType;
            }
            // Regulatory needs both the first client account and the first legal party, so it
            // stays null unless both arrays are present.
            if (dto.ClientAccounts != null && dto.LegalParties != null)
            {
                Regulatory = new RegulatoryDTO { ClientAccountCreationDate = dto.ClientAccounts[0].ClientAccountCreationDate.GetDateTime, IsMiFidRegulator = dto.ClientAccounts[0].IsMiFIDRegulator, IsPiisProvided = dto.LegalParties[0].IsPiisProvided };
            }
            // Each linked account becomes its own summary through this constructor, so its
            // children and linked accounts are built the same way; a null list stays null.
            LinkedClientAccounts = dto.LinkedClientAccounts?.Select(f => new AccountInformationResponseDTO(f)).ToArray();
        }
        /// <summary>
        /// Reads every nested array at index 0 and LogonUser without checks, so all of them must be
        /// present and non-empty. The user name comes from LogonUser here, not from the first
        /// trading account.
        /// </summary>
        private AccountInformationResponseDTO(AccountResult dto)
        {
            AccountOperatorId = dto.AccountOperators[0].AccountOperatorId;
            Accountholders = dto.AccountHolders;
            ClientAccountCurrency = dto.ClientAccounts[0].ClientAccountCurrency;
            ClientAccountId = dto.ClientAccounts[0].ClientAccountId;
            ClientType = (ClientType)dto.ClientAccounts[0].ClientType;
            CultureId = dto.ClientAccounts[0].CultureId;
            DaysUntilExpiryForDemo = dto.AccountOperators[0].DaysUntilExpiryForDemo;
        Is2FaEnabledAo = dto.AccountOperators[0].Is2FAEnabledAO;
            IsDmaClient = dto.AccountOperators[0].IsDMAClient;
            IsNfaEnabledClient = dto.AccountOperators[0].IsNfaEnabledClient;
            LegalPartyUniqueReference = dto.LegalParties[0].LegalPartyUniqueReference.ToString();
            LogonUserName = dto.LogonUser.LogonUserName;
            AccountType = dto.Contracts[0].AccountType;
            PersonalEmailAddress = dto.LegalParties[0].PersonalEmailAddress;
            Regulatory = new RegulatoryDTO { ClientAccountCreationDate = dto.ClientAccounts[0].ClientAccountCreationDate.GetDateTime, IsMiFidRegulator = dto.ClientAccounts[0].IsMiFIDRegulator, IsPiisProvided = dto.LegalParties[0].IsPiisProvided };
            TradingAccounts = dto.TradingAccounts;
        }

    /// <summary>
    /// Leaves every member at its default; SetClientAccounts creates children this way and then
    /// fills them field by field.
    /// </summary>
    public AccountInformationResponseDTO() { }

        /// <summary>
        /// Creates one child per client account, in the same order. Per-account fields come from
        /// entry i, but operator, legal-party and contract fields come from entry 0 for every
        /// child. AccountOperators, LegalParties, Contracts and TradingAccounts must be non-null
        /// whenever ClientAccounts is, and the first three non-empty.
        /// </summary>
        private void SetClientAccounts(AccountResultDTO dto)
        {
            var num = dto.ClientAccounts.Length;
            ClientAccounts = new AccountInformationResponseDTO[num];
            for (var i = 0; i < num; i++)
            {
                ClientAccounts[i] = new AccountInformationResponseDTO();
                ClientAccounts[i].AccountOperatorId = dto.ClientAccounts[i].AccountOperatorId;
                ClientAccounts[i].Accountholders = dto.AccountHolders;
                ClientAccounts[i].ClientAccountCurrency = dto.ClientAccounts[i].ClientAccountCurrency;
                ClientAccounts[i].ClientAccountId = dto.ClientAccounts[i].ClientAccountId;
                ClientAccounts[i].ClientType = dto.ClientAccounts[i].ClientType;
                ClientAccounts[i].CultureId = dto.ClientAccounts[i].CultureId;
                ClientAccounts[i].DaysUntilExpiryForDemo = dto.AccountOperators[0].DaysUntilExpiryForDemo;
                ClientAccounts[i].Is2FaEnabledAo = dto.AccountOperators[0].Is2FAEnabledAO;
                ClientAccounts[i].IsDmaClient = dto.AccountOperators[0].IsDMAClient;
                ClientAccounts[i].IsNfaEnabledClient = dto.AccountOperators[0].IsNfaEnabledClient;
            ClientAccounts[i].LegalPartyUniqueReference = dto.LegalParties[0].LegalPartyUniqueReference.ToString();
                ClientAccounts[i].LogonUserName = dto.LogonUser?.LogonUserName;
                ClientAccounts[i].AccountType = dto.Contracts[0].AccountType;
                ClientAccounts[i].PersonalEmailAddress = dto.LegalParties[0].PersonalEmailAddress;
                ClientAccounts[i].Regulatory = new RegulatoryDTO { ClientAccountCreationDate = dto.ClientAccounts[i].ClientAccountCreationDate.GetDateTime, IsMiFidRegulator = dto.ClientAccounts[i].IsMiFIDRegulator, IsPiisProvided = dto.LegalParties[0].IsPiisProvided };
                // Example: trading accounts for client accounts 10, 10 and 20 give the child for
                // 10 two entries and the child for 20 one; a client account with no match gets an
                // empty array.
                ClientAccounts[i].TradingAccounts = dto.TradingAccounts.Where(f => f.ClientAccountId == dto.ClientAccounts[i].ClientAccountId).ToArray();
            }
        }

        /// <summary>
        /// Not a DataMember, so it is not serialized; null when the instance came from a null dto
        /// or the default constructor.
        /// </summary>
        public AccountResultDTO AccountResultDTO { get; }

        [DataMember]
        public decimal? DaysUntilExpiryForDemo { get; set; }

        /// <summary>
        /// Settable only inside this class and not a DataMember, so it is not serialized.
        /// </summary>
        public AuthenticationUserType AccountType { get; private set; }

        [DataMember]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "Logon")]
        public string LogonUserName { get; set; }

        [DataMember]
        public string PersonalEmailAddress { get; set; }

        [DataMember]
        public int ClientAccountId { get; set; }

        [DataMember]
        public int CultureId { get; set; }

        [DataMember]
        public int AccountOperatorId { get; set; }

        [DataMember]
        public string ClientAccountCurrency { get; set; }

        [DataMember]
        public bool IsNfaEnabledClient { get; set; }

        /// <summary>
        /// The Name keeps the wire spelling IsDMAClient; Is2FAEnabledAO and AccountHolders below do
        /// the same for their properties.
        /// </summary>
        [DataMember(Name = "IsDMAClient")]
        public bool IsDmaClient { get; set; }

        /// <summary>
        /// Only the integer in _clientTypeId is serialized, under ClientTypeId. The getter casts it
        /// back, so an integer with no matching enum member still round-trips unchanged.
        /// </summary>
        public ClientType ClientType
        {
            get { return (ClientType)_clientTypeId; }
            set { _clientTypeId = (int)value; }
        }
        [DataMember(Name = "ClientTypeId")]
        private int _clientTypeId;

        [DataMember]
        public TradingAccountDTO[] TradingAccounts { get; set; }

        [DataMember]
        public AccountInformationResponseDTO[] LinkedClientAccounts { get; set; }

        /// <summary>
        /// Children built by SetClientAccounts; not a DataMember, so they are not serialized.
        /// </summary>
        public AccountInformationResponseDTO[] ClientAccounts { get; set; }

        [DataMember]
        public string LegalPartyUniqueReference { get; set; }

        [DataMember(Name = "Is2FAEnabledAO")]
        public bool? Is2FaEnabledAo { get; set; }

        [DataMember(Name = "AccountHolders")]
        public AccountHolderDTO[] Accountholders { get; set; }

        /// <summary>
        /// True if there is at least one linked account, or else more than one trading account; null
        /// lists count as empty.
        /// </summary>
        public bool IsMultipleClientAccount
        {
            get
            {
                // The lifted comparison is false for a null array, so null and empty linked lists
                // both fall through to the trading-account check.
                if (!(LinkedClientAccounts?.Length > 0))
                {
                    // Example: no linked accounts and two trading accounts gives true; one trading
                    // account or a null list gives false.
                    return TradingAccounts?.Length > 1;
                }

                return true;
            }
        }

        /// <summary>
        /// Counts the trading accounts whose status is Open, and returns 0 when IsEmpty reports no
        /// entries.
        /// </summary>
        public int ActiveAccountsCount => TradingAccounts.IsEmpty()
            ? 0 :
            TradingAccounts.Count(e => e.TradingAccountStatus == TradingAccountStatus.Open);

        [DataMember]
        public RegulatoryDTO Regulatory { get; set; }

        /// <summary>
        /// Returns the id of the first trading account with the given product type, or 0 when none
        /// matches; TradingAccounts must be set.
        /// </summary>
        public int GetTradingAccountId(ProductType productType)
        {
            return TradingAccounts.FirstOrDefault(p => p.AccountType == productType)?.TradingAccountId ?? 0;
        }

        /// <summary>
        /// Tries, in order: a code matching userName ignoring case, the first open
        /// ContractForDifference account, the first open account, then the first account. Example:
        /// a closed account whose code matches userName wins over an open CFD account. Returns null
        /// only when the list is empty.
        /// </summary>
        public TradingAccountDTO GetDefaultTradingAccount(string userName)
        {
            var tradingAccount = TradingAccounts.FirstOrDefault(e => string.Equals(e.TradingAccountCode, userName, System.StringComparison.OrdinalIgnoreCase))
                                  ?? TradingAccounts.FirstOrDefault(e => e.TradingAccountStatus == TradingAccountStatus.Open && e.AccountType == ProductType.ContractForDifference)
                                  ?? TradingAccounts.FirstOrDefault(e => e.TradingAccountStatus == TradingAccountStatus.Open)
                                  ?? TradingAccounts.FirstOrDefault();

            return tradingAccount;
        }

        public bool IsCashEquitiesAccount(TradingAccountDTO tradingAccount)
        {
            // The comparison is exact and case-sensitive; a null account gives false.
            return tradingAccount != null && tradingAccount.TradingAccountType == "Cash Equity";
        }
    }
}
