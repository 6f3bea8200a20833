/*
 * Quote response giving a quote id with integer status and status reason codes.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects
{
	using System.Runtime.Serialization;

	[DataContract]
	public class ApiQuoteResponseDTO
	{
		[DataMember]
		public int QuoteId { set; get; }
		[DataMember]
		public int Status { set; get; }
		[DataMember]
		public int StatusReason { set; get; }
	}
}
