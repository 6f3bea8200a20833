/*
 * Bindable row for one news story: the constructor copies the story id, headline, publish date and
 * unread flag from a News object. Each assignment to IsUnreaded stores the flag with change
 * notification and also calls SetIsRead with the opposite value.
 */
using IxneDor.Helpers;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.News;
using System;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
  public class DataRow : ViewModelBase
  {
    private readonly INewsService _newsService;

    public string StoryId { get; private set; }
    public string Headline { get; private set; }

    internal static readonly string PublishDatePropertyName = PropertyName.For<DataRow>(p => p.PublishDate);
    private DateTime _publishDate;
    public DateTime PublishDate
    {
      get { return _publishDate; }
      set { Set(ref _publishDate, value, PublishDatePropertyName); }
    }

    private static readonly string IsUnreadedPropertyName = PropertyName.For<DataRow>(p => p.IsUnreaded);
    private bool _isUnreaded;
    public bool IsUnreaded
    {
      get { return _isUnreaded; }
      set
      {
        Set(ref _isUnreaded, value, IsUnreadedPropertyName);
        _newsService.SetIsRead(StoryId, !value);
      }
    }

    public DataRow(INewsService newsService, News dto)
    {
      _newsService = newsService;

      StoryId = dto.StoryId;
      Headline = dto.Headline;
      PublishDate = dto.PublishDate;
      // This goes through the setter, so building a row already calls SetIsRead for the story;
      // _newsService must be assigned before this line.
      IsUnreaded = dto.IsUnread;
    }

    public void RefreshFields()
    {
      OnPropertyChanged(PublishDatePropertyName);
    }
  }
}
