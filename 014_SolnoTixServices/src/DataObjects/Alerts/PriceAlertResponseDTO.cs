/*
 * Wraps a serializable array of AlertDTO items under the PriceAlerts member.
 */
using System.Runtime.Serialization;
namespace SolnoTix.Services.DataObjects.Alerts
{
	[DataContract]
	public class PriceAlertResponseDTO
	{
		[DataMember]
		public AlertDTO[] PriceAlerts { get; set; }
	}
}
