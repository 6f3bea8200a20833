/*
 * Serializable party record. Each property maps to the camel-case wire name given in its
 * DataMember attribute, and none has custom logic.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
	/// Represents the party data received from the platform.
	/// </summary>
	[DataContract]
	public class PartyDTO
	{
		[DataMember(Name = "partyId")]
		public int PartyId { get; set; }

		[DataMember(Name = "personalEmailAddress")]
		public string PersonalEmailAddress { get; set; }

		[DataMember(Name = "hasMultipleEmailAddresses")]
		public bool HasMultipleEmailAddresses { get; set; }

		[DataMember(Name = "legalPartyUniqueReference")]
		public int LegalPartyUniqueReference { get; set; }

		[DataMember(Name = "isPiisProvided")]
		public bool IsPiisProvided { get; set; }
	}
}
