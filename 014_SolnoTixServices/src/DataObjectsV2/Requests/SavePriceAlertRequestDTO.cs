/*
 * Alert save request extended with a client account id, serialized under its property name.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.DataObjects.Alerts;

namespace SolnoTix.Services.DataObjectsV2.Requests
{
	[DataContract]
	public class SavePriceAlertRequestDTO : SaveAlertRequestDTO
	{
		[DataMember]
		public int ClientAccountId { get; set; }
	}
}
