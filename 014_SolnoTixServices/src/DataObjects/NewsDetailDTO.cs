/*
 * Data contract for a full news story: story id, headline, publish date and the story text.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class NewsDetailDTO
    {
        [DataMember]
        public int StoryId { get; set; }

        [DataMember]
        public string Headline { get; set; }

        [DataMember]
        public DateTime PublishDate { get; set; }

        [DataMember]
        public string Story { get; set; }
    }
}
