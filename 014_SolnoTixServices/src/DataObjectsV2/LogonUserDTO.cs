using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
	/// Represents the logon user payload sent as part of account list and logon requests + responses.
	/// </summary>
	[DataContract]
	public class LogonUserDTO
	{
		/// <summary>
		/// Only the user name is carried in this payload.
		/// </summary>
		[DataMember(Name = "logonUserName")]
		public string LogonUserName { get; set; }
	}
}
