/*
 * Carries client version data: the minimum required and latest versions as integers, plus an
 * upgrade address.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class GetVersionInformationResponseDTO
    {
        #region Public Properties

        [DataMember]
        public int MinimumRequiredVersion { get; set; }

        [DataMember]
        public int LatestVersion { get; set; }

        [DataMember]
        public string UpgradeUrl { get; set; }

        #endregion
    }
}
