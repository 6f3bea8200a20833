/*
 * Describes a trading account using lowercase member names on the wire. The status travels as a
 * string; EnumHelper parses it into TradingAccountStatus on every read, and the setter writes back
 * the enum's name. AccountType maps the raw account type string to a ProductType.
 */
using IxneDor.Helpers;
using SolnoTix.Enums;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class TradingAccountDTO
    {
        [DataMember(Name = "tradingAccountId")]
        public int TradingAccountId { get; set; }

        [DataMember(Name = "tradingAccountCode")]
        public string TradingAccountCode { get; set; }

        [DataMember(Name = "tradingAccountStatus")]
        private string _tradingAccountStatus;
        public TradingAccountStatus TradingAccountStatus
        {
            get { return EnumHelper.Parse<TradingAccountStatus>(_tradingAccountStatus); }
            set { _tradingAccountStatus = value.ToString(); }
        }

        [DataMember(Name = "tradingAccountType")]
        public string TradingAccountType { get; set; }

        internal const string ContractForDifferenceAccountType = "CFD";
        internal const string SpreadBettingAccountType = "Spread Betting";

        public ProductType AccountType
        {
            get 
            {
                // Exact, case-sensitive match: "CFD" gives ContractForDifference, "Spread Betting"
                // gives SpreadBetting, and anything else, including null or "cfd", gives Unknown.
                if (TradingAccountType == TradingAccountDTO.ContractForDifferenceAccountType)
                {
                    return ProductType.ContractForDifference;
                }
                else if (TradingAccountType == TradingAccountDTO.SpreadBettingAccountType)
                {
                    return ProductType.SpreadBetting;
                }
                else
                {
                    return ProductType.Unknown;
                }
            }
        }
    }
}
