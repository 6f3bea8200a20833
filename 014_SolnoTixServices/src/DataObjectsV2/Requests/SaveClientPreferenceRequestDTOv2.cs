/*
 * Adds a client account id, serialized under its property name, to the preference save request.
 * The two-argument constructor passes type and value to the base.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjectsV2.Requests
{
	[DataContract]
	public class SaveClientPreferenceRequestDTOv2 : SaveClientPreferenceRequestDTO
	{
		[DataMember]
		public int ClientAccountId { get; set; }

		public SaveClientPreferenceRequestDTOv2()
		{
		}

		public SaveClientPreferenceRequestDTOv2(ClientPreferenceType type, object value)
			: base(type, value)
		{
		}
	}
}
