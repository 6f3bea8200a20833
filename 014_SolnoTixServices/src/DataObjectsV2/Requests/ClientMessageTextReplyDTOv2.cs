/*
 * Extends the text reply request with a client account id and an accepted flag.
 */
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.DataObjectsV2.Requests
{
	public class ClientMessageTextReplyDTOv2 : ClientMessageTextReplyDTO
	{
		public int ClientAccountId { get; set; }
		public bool Accepted { get; set; }
	}
}
