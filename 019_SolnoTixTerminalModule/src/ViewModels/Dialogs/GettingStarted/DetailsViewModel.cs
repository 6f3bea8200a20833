/*
 * Supplies the detail pane of the getting-started walkthrough. SetPage loads one of four fixed
 * sets of three steps, and the select command marks one step as selected. The selected step's
 * image is loaded from a folder chosen by the current language and reloaded on every localization
 * change. LocalizationHelper maps the current provider to one of three supported language keys,
 * falling back to English, and to the view type for the walkthrough's last page.
 * DetailedInformationViewModel is a single step with its index, image name, description and
 * selection flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    public class DetailsViewModel : ViewModelBase, IDetailsViewModel, ILocalizationDepended
    {
        #region Variables.

        /// <summary>
        /// {0} is the language key and {1} the image file name. For example, ENG and Platform01.png
        /// resolve to the GettingStarted/ENG/Platform01.png resource in the SolnoTix.UI assembly.
        /// </summary>
        internal const string ImagePathTemplate = "pack://application:,,,/SolnoTix.UI;component/Themes/Images/GettingStarted/{0}/{1}";
        /// <summary>
        /// Matches the index of the first step in every page set.
        /// </summary>
        internal const string DefaultDetailsIndex = "1";

        /// <summary>
        /// Keys 1 to 4 are walkthrough page numbers, so other pages have no details. The step
        /// objects are static, so their IsSelected state is shared by every instance of this view
        /// model.
        /// </summary>
        internal static readonly Dictionary<int, DetailedInformationViewModel[]> PagesContent = new Dictionary<int, DetailedInformationViewModel[]>
        {
            { 1, new[]
                {
                    new DetailedInformationViewModel(index: "1", imageName: "Platform01.png", description: "GS_Page_Navigation_Text1"),
                    new DetailedInformationViewModel(index: "2", imageName: "Platform02.png", description: "GS_Page_Navigation_Text2"),
                    new DetailedInformationViewModel(index: "3", imageName: "Platform03.png", description: "GS_Page_Navigation_Text3")
                }
            },
            { 2, new[]
                {
                    new DetailedInformationViewModel(index: "1", imageName: "Trading01.png", description: "GS_Page_Trading_Text1"),
                    new DetailedInformationViewModel(index: "2", imageName: "Trading02.png", description: "GS_Page_Trading_Text2"),
                    new DetailedInformationViewModel(index: "3", imageName: "Trading03.png", description: "GS_Page_Trading_Text3")
                }
            },
            { 3, new[]
                {
                    new DetailedInformationViewModel(index: "1", imageName: "Chart01.png", description: "GS_Page_Charts_Text1"),
                    new DetailedInformationViewModel(index: "2", imageName: "Chart02.png", description: "GS_Page_Charts_Text2"),
                    new DetailedInformationViewModel(index: "3", imageName: "Chart03.png", description: "GS_Page_Charts_Text3")
                }
            },
            { 4, new[]
                {
                    new DetailedInformationViewModel(index: "1", imageName: "Account01.png", description: "GS_Page_Account_Text1"),
                    new DetailedInformationViewModel(index: "2", imageName: "Account02.png", description: "GS_Page_Account_Text2"),
                    new DetailedInformationViewModel(index: "3", imageName: "Account03.png", description: "GS_Page_Account_Text3")
                }
            }
        };

        #endregion

        #region IDetailsViewModel Members

        public ObservableCollectionEx<DetailedInformationViewModel> DetailsCollection { get; }

        /// <summary>
        /// The setter does not notify; SetCurrentImage raises the change itself after assigning.
        /// </summary>
        public ImageSource DetailsImage { get; set; }
        public IDelegateCommand<string> SelectCommand { get; }

        #endregion

        #region Constructos.

        public DetailsViewModel(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
            DetailsCollection = AddChild(new ObservableCollectionEx<DetailedInformationViewModel>());
            SelectCommand = new DelegateCommandEx<string>(OnSelectCommand);
        }

        #endregion
        /// <summary>
        /// An unknown page, such as the welcome page 0 or the last page 5, returns early and leaves
        /// the current steps and image unchanged.
        /// </summary>
        public void SetPage(int page)
        {
            if (!PagesContent.ContainsKey(page))
            {
                return;
            }

            DetailsCollection.Init(PagesContent[page]);

            // Select first page
            SetSelectedItem(DefaultDetailsIndex);
        }


        #region Event Handlers.

        private void OnSelectCommand(string index)
        {
            SetSelectedItem(index);
        }

        /// <summary>
        /// Reloads the image so it comes from the new language's folder.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            SetCurrentImage();
        }

        /// <summary>
        /// Routes calls made through the interface to the protected override above.
        /// </summary>
        void ILocalizationDepended.OnLocalizationChangedEvent(EventArgs obj) => OnLocalizationChangedEvent(obj);

        #endregion

        #region Private functions.

        /// <summary>
        /// Selection is an exact string match. An index that matches nothing deselects every step,
        /// and SetCurrentImage then keeps the previous image.
        /// </summary>
        private void SetSelectedItem(string index)
        {
            DetailsCollection.ForEach(e => e.IsSelected = e.Index == index);

            SetCurrentImage();
        }

        /// <summary>
        /// Uses the first selected step. With none selected, DetailsImage is left as it was.
        /// </summary>
        private void SetCurrentImage()
        {
            string imageName = DetailsCollection.FirstOrDefault(e => e.IsSelected)?.ImageName;
            if (imageName == null)
            {
                return;
            }
            // The language key is always one of the three supported folders, because LanguageKey
            // falls back to ENG.
            var imagePath = String.Format(ImagePathTemplate, LocalizationRegistry.CurrentProvider.LanguageKey(), imageName);

            DetailsImage = new BitmapImage(new Uri(imagePath));

            OnPropertyChanged(nameof(DetailsImage));
        }

        #endregion
    }

    /// <summary>
    /// Maps a localization provider to a supported language key and to the last page's content view
    /// for that language.
    /// </summary>
    internal static class LocalizationHelper
    {
        internal const string EnglishKey = "ENG";
        internal const string JapaneseKey = "JPN";
        internal const string ChinaKey = "CHS";

        internal static readonly Dictionary<string, Type> MoreContentMap = new Dictionary<string, Type>
        {
            { EnglishKey, typeof(Views.Dialogs.GettingStarted.MoreENG) },
            { JapaneseKey, typeof(Views.Dialogs.GettingStarted.MoreJPN) },
            { ChinaKey, typeof(Views.Dialogs.GettingStarted.MoreCHS) },
        };

        /// <summary>
        /// These are the only language keys with image folders and content views; any other key
        /// falls back to English.
        /// </summary>
        readonly static string[] SupportedLanguages = { "ENG", "JPN", "CHS" };

        /// <summary>
        /// Compares the provider's ToString text against the supported keys. For example, "JPN" is
        /// returned as is, while any unlisted text returns "ENG".
        /// </summary>
        public static string LanguageKey(this ILocalizationProvider localization)
        {
            var currentLanguage = localization.ToString();

            if (!SupportedLanguages.Contains(currentLanguage))
            {
                return EnglishKey;
            }

            return currentLanguage;
        }

        /// <summary>
        /// The lookup always finds an entry, since LanguageKey only returns keys present in
        /// MoreContentMap.
        /// </summary>
        public static Type GetContentType(this ILocalizationProvider localization)
        {
            return MoreContentMap[localization.LanguageKey()];
        }
    }

    /// <summary>
    /// One walkthrough step. Index is the string the select command compares against, and ImageName
    /// fills the image path template.
    /// </summary>
    public class DetailedInformationViewModel : ObjectBase
    {
        public object Description { get; }

        public string Index { get; }
        public string ImageName { get; }

        private bool _isSelected;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(ref _isSelected, value);
            }
        }

        public DetailedInformationViewModel(string index, string imageName, object description)
        {
            this.Index = index;
            this.ImageName = imageName;
            this.Description = description;
        }
    }
}
