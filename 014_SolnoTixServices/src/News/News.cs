/*
 * View model for one news headline. The constructor that takes a headline copies its story id,
 * HTML-decodes its headline text and sets its publish date. IsUnread and PublishDate raise change
 * notifications through Set, so bound views update.
 */
using System;
using GALVENO.UI.ViewModels;

namespace SolnoTix.Services.News
{

    #region using

    using System.Web;
    using Calleria.Services.NewsServiceReference;

    #endregion

    public class News : ViewModelBase
	{
		private bool _isUnread;
		private DateTime _publishDate;

        public bool IsUnread
        {
            get { return _isUnread; }
            set { Set(ref _isUnread, value, "IsUnread"); }
        }
	    public string StoryId { get; internal set; }
	    public string Headline { get; internal set; }
	    public DateTime PublishDate
	    {
	        get { return _publishDate; }
	        set { Set(ref _publishDate, value, "PublishDate"); }
	    }

		public News(HL newsHeadline)
		{
			StoryId = newsHeadline.ID;
			Headline = HttpUtility.HtmlDecode(newsHeadline.HT);
			PublishDate = newsHeadline.RT;
		}

		public News()
		{
			
		}

		/// <summary>
		/// Raises a PublishDate change without altering the value, so bindings read it again.
		/// </summary>
		public void RefreshFields()
		{
            OnPropertyChanged("PublishDate");
		}
	}
}
