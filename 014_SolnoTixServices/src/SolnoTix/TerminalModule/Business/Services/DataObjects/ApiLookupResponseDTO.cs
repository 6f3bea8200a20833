/*
 * Lookup response carrying a culture id, the looked-up entity name, and two arrays: generic lookup
 * entries and culture lookup entries with codes.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;
	using SolnoTix.Services.DataObjects;

	[DataContract]
	public class ApiLookupResponseDTO
	{
		[DataMember]
		public int CultureId { set; get; }
		
		[DataMember]
		public string LookupEntityName { get; set; }
		
		[DataMember]
		public ApiLookupDTO[] ApiLookupDTOList { get; set; }

		[DataMember]
		public ApiCultureLookupDTO[] ApiCultureLookupDTOList { get; set; }
	}
}
