/*
 * Data contract pairing a client account id with an optional time that is serialized as a nullable
 * Unix timestamp under the name EPOCHTime.
 */
using System;
using System.Runtime.Serialization;
using IxneDor.Helpers;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class PiiMessageDTO
    {
        [DataMember(Name = "EPOCHTime")]
        private long? _epochTime;

        [DataMember] public int ClientAccountId { get; set; }

        /// <summary>
        /// Converts through the timestamp field in both directions, so a null time stays null.
        /// </summary>
        public DateTime? EpochTime
        {
            get => _epochTime?.FromUnixTimestamp();
            set => _epochTime = value?.ToUnixTimestamp();
        }
    }
}
