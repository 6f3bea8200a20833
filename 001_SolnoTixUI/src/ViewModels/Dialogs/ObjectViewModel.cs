/*
 * Backs a non-modal dialog that shows an arbitrary object and uses the object's ToString result as
 * the title, or null when there is no object.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Dialogs
{
    public class ObjectViewModel : DialogViewModel
    {
        private object _item;

        public object Item
        {
            get { return _item; }
            set
            {
                // The title is computed from the item, so changing Item raises the Title
                // notification. Item raises no notification for itself.
                _item = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public override string Title
        {
            get
            {
                return _item != null ? _item.ToString() : null;
            }
        }

        public ObjectViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            IsModal = false;
        }
    }
}
