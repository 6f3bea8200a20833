/*
 * Wraps a template's info as a bindable row whose Name is localized and whose IsDefault flag is
 * set by the owning list, while Key and IsPredefined are read straight from the wrapped info.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.UI.ViewModels.InstrumentChart
{
    public class TemplateInfoView : ViewModelBase
    {
        private string _name;
        private bool _isDefault;
        public ITemplateInfo Info { get; private set; }

        public string Name
        {
            get { return _name; }
            set { Set(ref _name, value); }
        }

        public bool IsDefault
        {
            get { return _isDefault; }
            set { Set(ref _isDefault, value); }
        }

        public string Key
        {
            get { return Info.Key; }
        }

        public bool IsPredefined
        {
            get { return Info.IsPredefined; }
        }

        public TemplateInfoView(ITemplateInfo info, ILocalizationRegistry registry)
            : base(registry)
        {
            Info = info;
            FillName();
        }

        protected override void OnLocalizationChangedEvent(System.EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // Re-reading the name on every localization change keeps the displayed name in the
            // current language.
            FillName();
        }

        /// <summary>
        /// Name is always derived from Info using the registry's current provider, so a value
        /// assigned directly to Name is replaced on the next localization change.
        /// </summary>
        private void FillName()
        {
            Name = Info.GetName(LocalizationRegistry.CurrentProvider);
        }
    }
}
