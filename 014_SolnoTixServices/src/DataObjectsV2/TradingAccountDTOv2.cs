using System.Runtime.Serialization;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
    /// Represents the trading account data received from the platform.
    /// </summary>
	[DataContract]
	public class TradingAccountDTOv2 : TradingAccountDTO
	{
		/// <summary>
		/// Adds the camel-case account id and name on top of the base trading account fields.
		/// </summary>
		[DataMember(Name = "clientAccountId")]
		public int ClientAccountId { get; set; }

		[DataMember(Name = "tradingAccountName")]
		public string TradingAccountName { get; set; }
	}
}
