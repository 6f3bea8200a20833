/*
 * Trading account contract whose status is serialized as a string and whose product type is
 * derived from the free-text account type.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
    using System.Runtime.Serialization;

    using IxneDor.Helpers;
    using SolnoTix.Enums;
    using SolnoTix.Services.DataObjects;

    [DataContract]
    public class TradingAccountDTO
    {
        /// <summary>
        /// AccountType compares TradingAccountType against these two strings exactly, case
        /// included.
        /// </summary>
        internal const string ContractForDifferenceAccountType = "CFD";
        internal const string SpreadBettingAccountType = "Spread Betting";

        [DataMember]
        public int TradingAccountId { get; set; }

        [DataMember]
        public string TradingAccountCode { get; set; }

        /// <summary>
        /// Holds the enum name produced by ToString; the getter parses it back with EnumHelper on
        /// each read.
        /// </summary>
        [DataMember(Name = "TradingAccountStatus")]
        private string _tradingAccountStatus;
        public TradingAccountStatus TradingAccountStatus
        {
            get { return EnumHelper.Parse<TradingAccountStatus>(_tradingAccountStatus); }
            set { _tradingAccountStatus = value.ToString(); }
        }

        [DataMember]
        public string TradingAccountType { get; set; }

        public ProductType AccountType
        {
            get
            {
                // Example: "CFD" yields ContractForDifference and "Spread Betting" yields
                // SpreadBetting, while anything else, including null or differently cased text,
                // yields Unknown.
                if (TradingAccountType == ContractForDifferenceAccountType)
                {
                    return ProductType.ContractForDifference;
                }

                if (TradingAccountType == SpreadBettingAccountType)
                {
                    return ProductType.SpreadBetting;
                }

                return ProductType.Unknown;
            }
        }
    }
}
