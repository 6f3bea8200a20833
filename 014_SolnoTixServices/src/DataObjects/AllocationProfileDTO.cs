/*
 * Data contract for an allocation profile: its trading account, name, default flag and per-account
 * entries, with the profile type sent on the wire as an integer.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;
using SolnoTix.Services.TradingAdvisor;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class AllocationProfileDTO : IProfile
    {
        [DataMember(Name = "TypeId")]
        private int _typeId;

        [DataMember]
        public int? Id { get; set; }

        [DataMember]
        public int TradingAccountId { get; set; }

        [DataMember]
        public string TradingAccountCode { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Not serialized itself; it casts the serialized integer to and from ProfileType.
        /// </summary>
        public ProfileType ProfileType
        {
            get { return (ProfileType)_typeId; }
            set { _typeId = (int)value; }
        }

        [DataMember] public bool IsDefault { get; set; }

        [DataMember]
        public ProfileTradingAccountDTO[] Entries { get; set; }
    }
}
