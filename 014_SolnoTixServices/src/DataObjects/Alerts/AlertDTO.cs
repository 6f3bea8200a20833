using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Alerts
{
	/// <summary>
	/// Base alert design to work with multiple alert types
	/// </summary>
	[DataContract]
	public class AlertDTO : SaveAlertRequestDTO
	{
		/// <summary>
		/// Adds the creation time to the save-request fields so that stored alerts can be listed.
		/// </summary>
		[DataMember]
		public DateTime CreateDate { get; set; }
	}
}
