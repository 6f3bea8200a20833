/*
 * Defines the serializable alert payload. Each enum-valued setting is stored in a private int or
 * int? field that the serializer reads and writes under the public name, and a public enum
 * property casts to and from that field. Because the casts do no checks, an int with no named enum
 * member passes through unchanged.
 */
using SolnoTix.Enums;
using SolnoTix.Services.Enums;
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Alerts
{
	/// <summary>
	/// Transfers alert object between the client and the server.  
	/// </summary>
	[DataContract]
	public class SaveAlertRequestDTO
	{
		[DataMember]
		public int AlertId { get; set; }

		[DataMember]
		public int MarketId { get; set; }

		/// <summary>
		/// The initial value 1 applies to instances built in code. On the wire this field carries
		/// the name Criterion.
		/// </summary>
		[DataMember(Name = "Criterion")]
		private int _criterion = 1;

		public AlertCriterion Criterion
		{
			get { return (AlertCriterion)_criterion; }
			set { _criterion = (int)value; }
		}

		[DataMember(Name = "Direction")]
		private int _direction = 1;

		public OrderDirection Direction
		{
			get { return (OrderDirection)_direction; }
			set { _direction = (int)value; }
		}

		[DataMember]
		public decimal FillRate { get; set; }

		[DataMember]
		public string EmailAddress { get; set; }

		/// <summary>
		/// Like Criterion and Direction, this starts at 1 and is exchanged under the public name,
		/// Expiry here, through the field rather than the property.
		/// </summary>
		[DataMember(Name = "Expiry")]
		private int _expiry = 1;

		public AlertExpiry Expiry
		{
			get { return (AlertExpiry)_expiry; }
			set { _expiry = (int)value; }
		}

        /// <summary>
        /// Has no DataMember attribute, so it is never serialized. The wire name ExpiryDate belongs
        /// to the string ExpiryDateTime below.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }

		[DataMember(Name = "ExpiryDate")]
		public string ExpiryDateTime { get; set; }


		[DataMember]
		public string Comment { get; set; }

		/// <summary>
		/// Nullable so that a null in the payload maps to NotificationMethod.Undefined in the
		/// getter instead of failing the cast. Instances built in code start at 0.
		/// </summary>
		[DataMember(Name = "NotificationMethod")]
		private int? _notificationMethod = 0;

		public NotificationMethod NotificationMethod
		{
			get
			{
				if (!_notificationMethod.HasValue)
					return NotificationMethod.Undefined;

				return (NotificationMethod)_notificationMethod.Value;
			}
			set { _notificationMethod = (int)value; }
		}
	}
}
