using SolnoTix.Enums;
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Models
{
    [DataContract]
    public class KnockoutInfoDto
    {
        /// <summary>
        /// Kept as text in the serialized form and parsed case-insensitively on read. Unparseable
        /// text reads as Bull, the enum default.
        /// </summary>
        [DataMember(Name = "BullBear")]
        string _bullBear;

        /// <summary> If this is a BULL long position or a BEAR short position </summary>
        public BullBear BullBear
        {
            get
            {
                BullBear result;
                Enum.TryParse(this._bullBear, true, out result);
                return result;
            }
            set
            {
                this._bullBear = value.ToString();
            }
        }

        /// <summary> An amount to offset the spread i.e. if you want the knockout level to be 3 points removed </summary>
        [DataMember(Name = "KnockoutIncrement")]
        public decimal KnockoutIncrement { get; set;  }

        /// <summary> Association to DistanceUnit i.e. Percentage or Points</summary>
        [DataMember(Name = "KnockoutIncrementUnits")]
        public int KnockoutIncrementUnits { get; set; }

        /// <summary> The number of knockout levels that can be applied </summary>
        [DataMember(Name = "KnockoutLevels")]
        public int KnockoutLevels { get; set; }

        /// <summary> The distance in points which an order needs to be away from the market </summary>
        [DataMember(Name = "KnockoutMinDistance")]
        public decimal KnockoutMinDistance { get; set; }

        /// <summary>
        /// Serialized as an int and exposed as a KnockoutDistanceUnit.
        /// </summary>
        [DataMember(Name = "KnockoutMinDistanceUnits")]
        int _knockoutMinDistanceUnits;

        public KnockoutDistanceUnit KnockoutMinDistanceUnits
        {
            get { return (KnockoutDistanceUnit) this._knockoutMinDistanceUnits; }
            set { this._knockoutMinDistanceUnits = (int) value; }
        }

        /// <summary> The paired markets id, Bull and Bear KO markets are linked </summary>
        [DataMember(Name = "PairedMarket")]
        public int PairedMarketId { get; set; }

        public override string ToString()
        {
            return "";
        }
    }
}
