/*
 * Maps the stories of a story reply, declared in the headlineml schema namespace rather than in
 * News_1.
 */
namespace Calleria.Services.NewsServiceReference
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The stories a RetrieveStoryML call returned.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.calleria.com/ns/2006/04/14/rmds/webservices/news/headlineml")]
    public class StoryMLResponse
    {
        /// <summary>
        /// A STORYML wrapper element whose HL children become the array's items, so stories reuse
        /// the headline item type.
        /// </summary>
        [XmlArray(Order = 0), XmlArrayItem("HL", IsNullable = false)]
        public HeadlineMLTypeHL[] STORYML { get; set; }
    }
}
