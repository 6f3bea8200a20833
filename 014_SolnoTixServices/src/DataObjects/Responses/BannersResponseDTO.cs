/*
 * Lists banners for display, each with an id, link, name, position and text.
 */
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Responses
{
    [DataContract]
    public class BannersResponseDTO
    {
        [DataMember]
        public BannerDTO[] Banners { get; set; }
    }

    [DataContract]
    public class BannerDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// A plain integer position; nothing here sorts the array by it.
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        [DataMember]
        public string Text { get; set; }
    }
}
