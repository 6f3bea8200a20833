/*
 * Shows a news story's content in a non-modal dialog of middle width and standard dialog height.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI;
using GALVENO.UI.Core;
using GALVENO.UI.Events;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class NewsViewerModel : DialogViewModel
    {
        private string _content;
        public string Content
        {
            get { return _content; }
            set { Set(ref _content, value); }
        }

        public override ViewType ViewType
        {
            get { return TerminalDialogViews.NewsViewer; }
        }

        public NewsViewerModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry)
        {
            DialogWidth = UiHelper.MiddleDialogWidth;
            DialogHeight = UiHelper.DialogHeight;
            IsModal = false;

            // Every construction publishes one "News Story Read" analytics event, so each opened
            // viewer counts as a read, whatever Content is set afterwards.
            var analytics = new NewsStoryReadAnalytics("News Story Read");
            eventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(analytics);
        }
    }
}
