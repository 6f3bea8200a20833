using System;
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Alerts
{
	/// <summary>
	/// Transfers price alert object between the client and the server.  
	/// </summary>
	[DataContract]
	public class PriceAlertDTO : AlertDTO
	{
		[DataMember]
		public string MarketName { get; set; }
		[DataMember]
		public int ClientAccountId { get; set; }

		/// <summary>
		/// Together with TriggeredDate, this is set once the alert fires; TriggeredDate stays null
		/// until then.
		/// </summary>
		[DataMember]
		public decimal TriggeredPrice { get; set; }

		[DataMember]
		public PriceAlertState AlertState { get; set; }

		[DataMember]
		public DateTime? TriggeredDate { get; set; }
	}
}
