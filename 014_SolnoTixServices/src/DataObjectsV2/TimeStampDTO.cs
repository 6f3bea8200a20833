using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjectsV2
{
	/// <summary>
	/// Represents the timestamp payload sent as part of logon or list accounts response.
	/// </summary>
	[DataContract]
	public class TimeStampDTO
	{
		[DataMember(Name = "seconds")]
		public int Seconds { get; set; }

		[DataMember(Name = "nanos")]
		public int Nanos { get; set; }

		/// <summary>
		/// Only Seconds is used, so Nanos is ignored; for example, Seconds 86400 gives 1970-01-02
		/// 00:00. The resulting Kind is Unspecified, even though the base is the Unix epoch.
		/// </summary>
		public DateTime GetDateTime
		{
			get { return new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(Seconds); }
		}
	}
}
