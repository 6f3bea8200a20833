using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
	/// Represents the account operator payload sent as part of account list and logon requests + responses.
	/// </summary>
	[DataContract]
	public class AccountOperatorDTO
	{
		/// <summary>
		/// The JSON names are camel case and must match the platform payload exactly.
		/// </summary>
		[DataMember(Name = "accountOperatorId")]
		public int AccountOperatorId { get; set; }

		[DataMember(Name = "is2FAEnabledAO")]
		public bool Is2FAEnabledAO { get; set; }

		[DataMember(Name = "isNfaEnabledClient")]
		public bool IsNfaEnabledClient { get; set; }

		[DataMember(Name = "isFifo")]
		public bool IsFifo { get; set; }

		[DataMember(Name = "daysUntilExpiryForDemo")]
		public int DaysUntilExpiryForDemo { get; set; }

		[DataMember(Name = "isDMAClient")]
		public bool IsDMAClient { get; set; }
	}
}
