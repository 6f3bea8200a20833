/*
 * Response with the id of the saved alert, read from alertId.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjectsV2.Responses
{
	[DataContract]
	public class SavePriceAlertResponseDTO
	{
		[DataMember(Name = "alertId")]
		public int AlertId { get; set; }
	}
}
