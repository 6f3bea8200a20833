using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
	/// Represents the client account payload sent as part of logon or list accounts response.
	/// </summary>
	[DataContract]
	public class ClientAccountRestrictionsDTO
	{
		[DataMember(Name = "clientAccountId")]
		public int ClientAccountId { get; set; }

		[DataMember(Name = "closeOnly")]
		public bool CloseOnly { get; set; }
	}
}
