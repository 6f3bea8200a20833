/*
 * Model of a news headline built from an HL service record, holding the story id, the headline
 * text and the publish time. The parameterless constructor leaves every property at its default.
 */
namespace SolnoTix.Services.News
{
    using System;
    using System.Web;

    using Calleria.Services.NewsServiceReference;

    public class NewsBase
    {
        public string StoryId { get; set; }

        public string Headline { get; set; }

        public DateTime PublishDate { get; set; }

        /// <summary>
        /// Copies ID and RT unchanged from the HL record; newsHeadline must not be null.
        /// </summary>
        public NewsBase(HL newsHeadline)
        {
            this.StoryId = newsHeadline.ID;
            // Headline text arrives HTML-encoded; for example "&amp;" becomes "&".
            this.Headline = HttpUtility.HtmlDecode(newsHeadline.HT);
            this.PublishDate = newsHeadline.RT;
        }

        public NewsBase()
        {

        }
    }
}
