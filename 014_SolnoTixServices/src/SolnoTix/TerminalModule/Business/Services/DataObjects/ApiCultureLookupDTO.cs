/*
 * Extends the shared lookup contract with a culture Code string.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;
	using SolnoTix.Services.DataObjects;

	[DataContract]
	public class ApiCultureLookupDTO : ApiLookupDTO
	{
		[DataMember]
		public string Code { get; set; }
	}
}
