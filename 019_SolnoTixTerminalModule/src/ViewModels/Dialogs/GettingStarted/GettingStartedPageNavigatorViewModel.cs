/*
 * Drives a multi-page getting-started dialog whose page number is held in one integer. Every
 * navigation command changes that integer and then calls UpdatePage. UpdatePage sets which section
 * is visible, rebuilds the detail items for the page, selects the default item and raises change
 * notifications. SetSelectedItem moves the highlight between items and swaps the large details
 * image to match. Stepping past the last page runs SubmitCommand instead of rendering a page, so
 * SubmitCommand must be assigned before the user reaches the end.
 */
using System;
using System.Linq;
using IxneDor.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using IxneDor.Helpers;
using GALVENO.UI.Commands;
using SolnoTix.Controls.Commands;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using IxneDor.Monads;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using IxneDor.Collections;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    public class GettingStartedPageNavigatorViewModel : ViewModelBase, IGettingStartedPageNavigatorViewModel
    {
        /// <summary>
        /// Prefix for image file names. The detail item view model and the text block factory also
        /// use it, so all getting-started images resolve from one resource folder.
        /// </summary>
        internal const string ImageUriPrefix = "pack://application:,,,/SolnoTix.UI;component/Themes/Images/GettingStarted/getting-started-";
        /// <summary>
        /// Page 0 is the introduction and page PagesCount - 1, here 5, is the conclusion. Pages 1
        /// to 4 show detail items.
        /// </summary>
        internal const int PagesCount = 6;
        /// <summary>
        /// Index of the item highlighted when a page opens or a selection is cleared. Every content
        /// page numbers its items from "1".
        /// </summary>
        internal const string DefaultDetailsIndex = "1";

        /// <summary>
        /// The only page state. CurrentPage exposes it as text, and each command changes it before
        /// calling UpdatePage.
        /// </summary>
        private int _currentPage = 0;

        private readonly IInteractionService _interactionService;
        private readonly ISelectableTextblockFactory _textblockFactory;

        /// <summary>
        /// The visibility, caption and image properties are plain auto-properties that raise
        /// nothing when set. Their names are cached here so the code can raise the notifications by
        /// hand after changing them.
        /// </summary>
        private static readonly string IsIntroductionVisiblePropertyName = PropertyName.For<GettingStartedPageNavigatorViewModel>(p => p.IsIntroductionVisible);
        private static readonly string IsPageViewVisiblePropertyName = PropertyName.For<GettingStartedPageNavigatorViewModel>(p => p.IsPageViewVisible);
        private static readonly string IsConclusionVisiblePropertyName = PropertyName.For<GettingStartedPageNavigatorViewModel>(p => p.IsConclusionVisible);
        private static readonly string PageCaptionPropertyName = PropertyName.For<GettingStartedPageNavigatorViewModel>(p => p.PageCaption);
        private static readonly string DetailsImagePropertyName = PropertyName.For<GettingStartedPageNavigatorViewModel>(p => p.DetailsImage);
        private static readonly string CurrentPagePropertyName = PropertyName.For<GettingStartedPageNavigatorViewModel>(p => p.CurrentPage);

        public IDelegateCommand NextPageCommand { get; private set; }
        public IDelegateCommand PreviousPageCommand { get; private set; }
        public IDelegateCommand<string> NavigateUriCommand { get; private set; }
        public IDelegateCommand<string> ActivatePageCommand { get; private set; }
        public IDelegateCommand SubmitCommand { get; set; }

        public bool DontShowOnStartup { get; set; }
        public bool IsDontShowOnStartupVisible { get; set; }
        public bool IsIntroductionVisible { get; set; }
        public bool IsPageViewVisible { get; set; }
        public bool IsConclusionVisible { get; set; }

        public string PageCaption { get; set; }

        public ObservableCollection<DetailedInformationViewModel> DetailsCollection { get; set; }

        public ImageSource DetailsImage { get; set; }

        /// <summary>
        /// Derived from _currentPage on every read. It has no setter, so UpdatePage raises its
        /// change notification explicitly.
        /// </summary>
        public string CurrentPage { get { return _currentPage.ToString(); } }

        public GettingStartedPageNavigatorViewModel(IInteractionService interactionService, ISelectableTextblockFactory textblockFactory)
        {
            DetailsCollection = new ObservableCollection<DetailedInformationViewModel>();
            NextPageCommand = new DelegateCommandEx(OnNextPageCommand);
            PreviousPageCommand = new DelegateCommandEx(OnPreviousPageCommand);
            NavigateUriCommand = new DelegateCommandEx<string>(OnNavigateUriCommand);
            ActivatePageCommand = new DelegateCommandEx<string>(OnActivatePageCommand);

            _interactionService = interactionService;
            _textblockFactory = textblockFactory;

            // Renders page 0 right away, so the introduction is visible before any command runs.
            UpdatePage();
        }

        /// <summary>
        /// When isSelected is true, only the item whose Index equals index is flagged. When it is
        /// false, the flag falls back to item "1", so a deselect never leaves the page with nothing
        /// highlighted.
        /// </summary>
        public void SetSelectedItem(string index, bool isSelected)
        {
            if (isSelected)
                DetailsCollection.ForEach(e => e.IsSelected = e.Index == index);
            else
                DetailsCollection.ForEach(e => e.IsSelected = e.Index == DefaultDetailsIndex);

            // Takes the image name of the first flagged item, or null if no item matched. This
            // happens on pages 0 and 5, which have no items.
            var selectedItemFromCollection = DetailsCollection.FirstOrDefault(e => e.IsSelected).Return(e => e.ImageName, null);
            // With no match, DetailsImage keeps whatever image it held before.
            if (selectedItemFromCollection == null)
                return;

            DetailsImage = new BitmapImage(new Uri(string.Format("{0}{1}", ImageUriPrefix, selectedItemFromCollection)));
            base.OnPropertyChanged(DetailsImagePropertyName);
        }

        private void OnActivatePageCommand(string page)
        {
            // The parameter comes from the view as text. int.Parse throws on text that is not a
            // number, and no range check is done here.
            _currentPage = int.Parse(page);
            UpdatePage();
        }

        private void OnNavigateUriCommand(string uri)
        {
            _interactionService.ShowUrl(new UrlInfo(uri, true));
        }

        private void OnPreviousPageCommand()
        {
            _currentPage--;
            UpdatePage();
        }

        private void OnNextPageCommand()
        {
            // The pre-increment decides first. For example, from page 4 the value becomes 5, which
            // is less than 6, so the conclusion page is rendered. From page 5 it becomes 6, so the
            // dialog submits and no page is drawn.
            if (++_currentPage < PagesCount)
            {
                UpdatePage();
                return;
            }
            
            SubmitCommand.Execute();
        }

        private void UpdatePage()
        {
            // The three flags are exclusive. For example, page 0 shows only the introduction, page
            // 5 shows only the conclusion, and pages 1 to 4 show only the page view.
            IsIntroductionVisible = _currentPage == 0;
            IsConclusionVisible = _currentPage == PagesCount - 1;
            IsPageViewVisible = IsIntroductionVisible == false && IsConclusionVisible == false;
            OnPropertyChanged(IsIntroductionVisiblePropertyName, IsConclusionVisiblePropertyName, IsPageViewVisiblePropertyName);

            // Cleared before the switch so each page's items replace the previous ones rather than
            // append to them.
            DetailsCollection.Clear();

            switch (_currentPage)
            {
                case 0:
                    PageCaption = "Welcome";
                    break;
                case 1:
                    PageCaption = "Navigating the Platform";
                    AddDetailedInformationItem("1", "platform-1.png", "You can find all the important functions of the platform in the top menu of the platform, including Charting, My Account, Alerts and customization features.");
                    AddDetailedInformationItem("2", "platform-2.png", "The Market Search window allows you to search for markets to trade and add these markets to a Watchlist for quick access.");
                    AddDetailedInformationItem("3", "platform-3.png", "Our robust charting package is conveniently displayed after your first login to the platform. Here you will find a comprehensive list of indicators, drawing tools and customization tools.");
                    break;
                case 2:
                    PageCaption = "Trading";
                    AddDetailedInformationItem("1", "trading-1.png", "You can place trades directly in the tiled dealing panel or Market Search window by clicking \"Bid\" or \"Ask\".");
                    AddDetailedInformationItem("2", "trading-2.png", "This will bring up a dealing ticket where you can enter Market or Entry orders.");
                    // Only this item mixes text with an inline icon, so its text block is built by
                    // the factory and passed in through the SelectableTextBlock overload.
                    AddDetailedInformationItem("3", "trading-3.png", _textblockFactory.CreateSelectableTextBlockWithImage("To see detailed information for a particular currency pair, click on ", " 'market information' button.", "market-info.png"));
                    break;
                case 3:
                    PageCaption = "Using Charts";
                    AddDetailedInformationItem("1", "chart-1.png", "You can open a new chart using the icon on the Watchlist or Search results.");
                    AddDetailedInformationItem("2", "chart-2.png", "Change Chart type, add Drawing Tools, Indicators and more from the bottom menu.");
                    AddDetailedInformationItem("3", "chart-3.png", "You can manage your positions directly from the charts by right clicking on the position in the chart. This will bring up an amend ticket.");
                    break;
                case 4:
                    PageCaption = "Managing Your Account";
                    AddDetailedInformationItem("1", "account-1.png", "You can easily manage your account in the My Account menu directly on the trading platform.");
                    AddDetailedInformationItem("2", "account-2.png", "To deposit or withdraw funds, simply click on \"Add\" or \"Withdraw\" in the Funds section. You can also save your card information for easier funding in the future.");
                    AddDetailedInformationItem("3", "account-3.png", "If you need to change your password or personal information, you can do so in the Settings section.");
                    break;
                case 5:
                    PageCaption = "There's more.";
                    break;
            }

            // Runs after the items are rebuilt, so item "1" is flagged and its image becomes
            // DetailsImage on content pages.
            SetSelectedItem(DefaultDetailsIndex, true);

            // Raised last, after the caption and page number have both settled for the new page.
            base.OnPropertyChanged(PageCaptionPropertyName, CurrentPagePropertyName);
        }

        /// <summary>
        /// Wraps plain text in a factory-made SelectableTextBlock. This keeps the font and the
        /// selection styling the same as the image variant below.
        /// </summary>
        private void AddDetailedInformationItem(string itemIndex, string image, string description)
        {
            var selectableTextBlock = _textblockFactory.CreateSelectableTextBlock(description);
            DetailsCollection.Add(new DetailedInformationViewModel(itemIndex, image, selectableTextBlock));
        }

        private void AddDetailedInformationItem(string itemIndex, string image, SelectableTextBlock textBlock)
        {
            DetailsCollection.Add(new DetailedInformationViewModel(itemIndex, image, textBlock));
        }
    }
}
