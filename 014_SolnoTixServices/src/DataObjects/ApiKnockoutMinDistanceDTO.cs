/*
 * Data contract for a knockout minimum distance and the unit it is measured in.
 */
using System.Runtime.Serialization;
using SolnoTix.Enums;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class ApiKnockoutMinDistanceDTO
    {
        [DataMember(Name = "KnockoutMinDistance")]
        public decimal KnockoutMinDistance { get; set; }

        /// <summary>
        /// The unit goes on the wire as an integer under the property's name; the public property
        /// is not serialized and only casts to and from KnockoutDistanceUnit.
        /// </summary>
        [DataMember(Name = "KnockoutMinDistanceUnits")]
        private int _knockoutMinDistanceUnits;

        public KnockoutDistanceUnit KnockoutMinDistanceUnits
        {
            get { return (KnockoutDistanceUnit) _knockoutMinDistanceUnits; }
            set { _knockoutMinDistanceUnits = (int) value; }
        }
    }
}
