/*
 * Holds one numbered detail item of a getting-started page: its index, its image, its text block,
 * and a selection flag that the text block's style trigger reads to color the text.
 */
using System;
using GALVENO.UI.ViewModels;
using System.Windows.Media;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.GettingStarted
{
    public class DetailedInformationViewModel : ViewModelBase
    {
        public string Index { get; private set; }
        public ImageSource ImageSource { get; private set; }
        public string ImageName { get; private set; }
        public SelectableTextBlock Description { get; private set; }

        public bool IsSelected{ get; set; }

        public DetailedInformationViewModel(string itemIndex, string image, SelectableTextBlock description)
        {
            Index = itemIndex;
            // The URI is the shared pack prefix plus the bare file name, for example
            // "platform-1.png". ImageName keeps that bare name so the navigator can rebuild the
            // larger details image from the selected item.
            ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format("{0}{1}", GettingStartedPageNavigatorViewModel.ImageUriPrefix, image)));
            ImageName = image;
            Description = description;
        }
    }
}
