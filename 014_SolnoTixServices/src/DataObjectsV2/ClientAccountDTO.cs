/*
 * Serializable client account record whose camel-case DataMember names set the wire format. The
 * client type travels as an int and is exposed as a ClientType enum.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.DataObjects.Responses;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
	/// Represents the client account data received from the platform.
	/// </summary>
	[DataContract]
	public class ClientAccountDTO
	{
		[DataMember(Name = "contractId")]
		public int ContractId { get; set; }

		[DataMember(Name = "clientAccountId")]
		public int ClientAccountId { get; set; }

		/// <summary>
		/// Serialized through this private field under clientTypeId. The ClientType property casts
		/// both ways without checks, so an unknown int passes through unchanged.
		/// </summary>
		[DataMember(Name = "clientTypeId")]
		private int _clientTypeId;

		public ClientType ClientType
		{
			get { return (ClientType)_clientTypeId; }
			set { _clientTypeId = (int)value; }
		}

		[DataMember(Name = "isMiFIDRegulator")]
		public bool IsMiFIDRegulator { get; set; }

		[DataMember(Name = "cultureId")]
		public int CultureId { get; set; }

		[DataMember(Name = "clientAccountCurrency")]
		public string ClientAccountCurrency { get; set; }

		[DataMember(Name = "accountOperatorId")]
		public int AccountOperatorId { get; set; }

		/// <summary>
		/// The creation date arrives as a seconds and nanos pair rather than a DateTime.
		/// </summary>
		[DataMember(Name = "clientAccountCreationDate")]
		public TimeStampDTO ClientAccountCreationDate { get; set; }

		[DataMember(Name = "isMetaTrader")]
		public bool IsMetaTrader { get; set; }

		[DataMember(Name = "brandParentId")]
		public int BrandParentId { get; set; }
	}
}
