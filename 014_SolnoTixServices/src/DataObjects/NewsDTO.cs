/*
 * Data contract for a news headline with its story id and publish date.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects
{
    [DataContract]
    public class NewsDTO
    {
        [DataMember]
        public int StoryId { get; set; }

        [DataMember]
        public string Headline { get; set; }

        [DataMember]
        public DateTime PublishDate { get; set; }

        /// <summary>
        /// Not a data member, so it is never serialized, and only code in the same assembly can set
        /// it.
        /// </summary>
        public bool IsUnread { get; internal set; }
    }
}
