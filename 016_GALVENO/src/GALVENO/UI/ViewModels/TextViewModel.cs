/*
 * Non-modal dialog view model carrying text to display, an optional font family and a horizontal
 * alignment; the constructor leaves the font null and sets the alignment to Stretch.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.ViewModels
{
    public class TextViewModel : DialogViewModel
    {
        public string Text { get; set; }
        public FontFamily FontName { get; set; }
        public HorizontalAlignment TextHorizontalAlignment { get; set; }

        public TextViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            FontName = null;
            TextHorizontalAlignment = HorizontalAlignment.Stretch;
            IsModal = false;
        }
    }
}
