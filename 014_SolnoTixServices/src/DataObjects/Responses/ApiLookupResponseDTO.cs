/*
 * Lookup results for one culture. The entity name is kept as a string on the wire and exposed as
 * SystemLookupType in code.
 */
using System.Runtime.Serialization;

using SolnoTix.Services.Enums;
using IxneDor.Helpers;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract()]
    public class ApiLookupResponseDTO
    {
        [DataMember()]
        public int CultureId { get; set; }

        [DataMember(Name = "LookupEntityName")]
        private string _lookupEntityName;

        /// <summary>
        /// The setter stores the enum's name via ToString, and the getter parses it back with
        /// EnumHelper.Parse on each read.
        /// </summary>
        public SystemLookupType LookupType
        {
            get { return EnumHelper.Parse<SystemLookupType>(_lookupEntityName); }
            set { _lookupEntityName = value.ToString(); }
        }

        [DataMember()]
        public ApiLookupDTO[] ApiLookupDTOList { get; set; }

        [DataMember()]
        public ApiCultureLookupDTO[] ApiCultureLookupDTOList { get; set; }
    }
}
