/*
 * Runs the getting-started walkthrough dialog over six pages. Page 0 is the welcome, pages 1 to 4
 * show steps through the child details model, and page 5's content view depends on the language.
 * The next, previous and activate commands change the page index, and UpdatePage refreshes the
 * details, visibility flags, caption and content; moving past the last page submits the dialog.
 * Initialize records whether the dialog was shown automatically the first time, which decides
 * whether the don't-show option is offered and saved. Analytics events are sent on load and close.
 */
using System;
using System.Collections.Generic;
using IxneDor.Core;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;
using GoogleAnalytics.Services;
using SolnoTix.TerminalModule.Business.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.Services.Enums;
using SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    public class GettingStartedViewModel : DialogViewModel
    {
        #region Variables.

        internal const string GettingStartedTitleKey = "GS_Title";
        internal const string LaunchedFromMainMenuText = "Launched_From_MainMenu";
        internal const string EntireWalkthroughText = "Entire_Walkthrough";
        internal const string DismissedWalkthroughText = "Dismissed_Walkthrough";

        /// <summary>
        /// CaptionMap has keys 0 to 5, and UpdateContent looks up the current page there, so the
        /// page index must stay below this count.
        /// </summary>
        internal const int PagesCount = 6;
        internal static readonly Dictionary<int, string> CaptionMap = new Dictionary<int, string>
        {
            { 0, "GS_Welcome"},
            { 1, "GS_Page_Navigation_Caption"},
            { 2, "GS_Page_Trading_Caption"},
            { 3, "GS_Page_Charts_Caption"},
            { 4, "GS_Page_Account_Caption"},
            { 5, "GS_Page_More_Caption"}
        };

        private int _currentPage;
        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IInteractionService _interactionService;

        #endregion

        protected override string KeyTitle => GettingStartedTitleKey;

        #region IGettingStartedViewModel Members

        public IDelegateCommand NextPageCommand { get; }
        public IDelegateCommand PreviousPageCommand { get; }

        public IDelegateCommand<string> NavigateUriCommand { get; }
        public IDelegateCommand<string> ActivatePageCommand { get; }

        /// <summary>
        /// Persisted in OnClose only while the option is visible.
        /// </summary>
        public bool DontShowOnStartup { get; set; }

        /// <summary>
        /// Set by Initialize and read in OnLoad and OnClose. If Initialize is never called it stays
        /// false, and the dialog is treated as opened from the main menu.
        /// </summary>
        public bool IsDontShowOnStartupVisible { get; private set; }

        #endregion

        /// <summary>
        /// This and the next two flags are plain auto-properties, so UpdatePage raises their change
        /// notifications itself.
        /// </summary>
        public bool IsIntroductionVisible { get; private set; }

        public bool IsPageViewVisible { get; private set; }

        public bool IsConclusionVisible { get; private set; }

        private string _pageCaption;

        public string PageCaption
        {
            get { return _pageCaption; }
            private set { Set(ref _pageCaption, value); }
        }

        /// <summary>
        /// The page index as text, notified from UpdatePage.
        /// </summary>
        public string CurrentPage => _currentPage.ToString();

        private Type _contentType;

        public Type ContentType
        {
            get { return _contentType; }
            private set { Set(ref _contentType, value); }
        }

        public IDetailsViewModel Details { get; }

        #region Constructos

        public GettingStartedViewModel(
            ITerminalLocalizationRegistry localizationRegistry,
            IGoogleAnalyticsFacade googleAnalyticsFacade,
            IPropertyRegistry propertyRegistry,
            IEventAggregator aggregator,
            IInteractionService interactionService,
            IDetailsViewModel details)
            : base(localizationRegistry, aggregator)
        {
            // The dialog is non-modal and limited to one open instance at a time.
            IsModal = false;
            IsSingleInstance = true;
            DialogMinWidth = 850;

            _googleAnalyticsFacade = googleAnalyticsFacade;
            _propertyRegistry = propertyRegistry;
            _interactionService = interactionService;

            Details = AddChild(details);

            NextPageCommand = new DelegateCommandEx(OnNextPageCommand);
            PreviousPageCommand = new DelegateCommandEx(OnPreviousPageCommand);

            NavigateUriCommand = new DelegateCommandEx<string>(OnNavigateUriCommand);
            ActivatePageCommand = new DelegateCommandEx<string>(OnActivatePageCommand);

            // Starts on page 0. Details ignores that page, the introduction is visible and the
            // caption is the welcome text.
            UpdatePage();
        }

        #endregion

        public void Initialize(bool isShownFirstTime)
        {
            IsDontShowOnStartupVisible = isShownFirstTime;
        }

        #region Base overrides.

        /// <summary>
        /// The launch event is tracked only when the dialog was not opened as the first-time
        /// display.
        /// </summary>
        public override void OnLoad()
        {
            base.OnLoad();

            if (!IsDontShowOnStartupVisible)
            {
                _googleAnalyticsFacade.TrackEvent(EventActions.GettingStartedLaunch, LaunchedFromMainMenuText);
            }
        }

        /// <summary>
        /// The don't-show choice is saved only for the first-time display. A DialogResult of true
        /// is recorded as the entire walkthrough, anything else as dismissed.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();

            if (IsDontShowOnStartupVisible)
            {
                _propertyRegistry.Properties.MiscellaneousProperties.DontShowGettingStartedForex = DontShowOnStartup;
            }

            _googleAnalyticsFacade.TrackEvent(EventActions.GettingStartedWalkthrough, DialogResult == true ? EntireWalkthroughText : DismissedWalkthroughText);
        }

        #endregion

        #region Event handlers.

        /// <summary>
        /// Re-reads the caption and the last page's content type for the new language.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            UpdateContent();
        }

        /// <summary>
        /// The argument must be a whole number in the 0 to 5 range. Int32.Parse throws on other
        /// text, and pages outside the range have no caption.
        /// </summary>
        private void OnActivatePageCommand(string page)
        {
            _currentPage = Int32.Parse(page);
            UpdatePage();
        }

        private void OnNavigateUriCommand(string uri)
        {
            _interactionService.ShowUrl(new UrlInfo(uri, GetString(GettingStartedTitleKey)));
        }

        private void OnPreviousPageCommand()
        {
            _currentPage--;
            UpdatePage();
        }

        /// <summary>
        /// For example, on page 5 the index becomes 6, which is not below 6, so the dialog is
        /// submitted and UpdatePage is not called.
        /// </summary>
        private void OnNextPageCommand()
        {
            if (++_currentPage < PagesCount)
            {
                UpdatePage();
            }
            else
            {
                SubmitCommand.Execute();
            }
        }


        #endregion

        #region Private functions.

        /// <summary>
        /// Page 0 shows the introduction and page 5 the conclusion, and every page in between shows
        /// the step view. For example, page 3 sets only IsPageViewVisible.
        /// </summary>
        private void UpdatePage()
        {
            Details.SetPage(_currentPage);

            IsIntroductionVisible = _currentPage == 0;

            IsConclusionVisible = _currentPage == PagesCount - 1;

            IsPageViewVisible = !IsIntroductionVisible && !IsConclusionVisible;

            // Needed because CurrentPage and the three flags have no notifying setters.
            OnPropertyChanged(() => CurrentPage, () => IsIntroductionVisible, () => IsConclusionVisible, () => IsPageViewVisible);

            UpdateContent();
        }

        private void UpdateContent()
        {
            // Only the last page gets a content view type; every other page sets it to null.
            ContentType = _currentPage == PagesCount - 1 ? LocalizationHelper.GetContentType(LocalizationRegistry.CurrentProvider) : null;

            PageCaption = GetString(CaptionMap[_currentPage]);
        }

        #endregion
    }
}
