/*
 * A headline plus its HTML-decoded story body; building one from a headline marks it read.
 */
using System.Web;
using Calleria.Services.NewsServiceReference;

namespace SolnoTix.Services.News
{
	public class NewsDetail : News
	{
        public string Story { get; set; }

		public NewsDetail(HL newsHeadline)
			: base(newsHeadline)
		{
			Story = HttpUtility.HtmlDecode(newsHeadline.TE);
			IsUnread = false;
		}

		public NewsDetail()
		{
		
		}
	}
}
