/*
 * Serializable contract record. AccountType reinterprets the numeric contractType as an
 * AuthenticationUserType.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.DataObjectsV2;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
	/// Represents the client / contract data received from the platform
	/// </summary>
	[DataContract]
	public class ContractDTO
	{
		[DataMember(Name = "contractId")]
		public int ContractId { get; set; }

		[DataMember(Name = "isNIGO")]
		public bool IsNIGO { get; set; }

		[DataMember(Name = "contractType")]
		public int ContractType { get; set; }

		/// <summary>
		/// Read-only and not a data member, so it is computed on each read and never serialized.
		/// </summary>
		public AuthenticationUserType AccountType
		{
			get { return (AuthenticationUserType)ContractType; }
		}

	}
}
