/*
 * Dialog view model holding an editable color; submitting runs the base submit handling, then a
 * caller-supplied callback.
 */
using GALVENO.UI.ViewModels.Dialogs;
using IxneDor.Interfaces.Localization;
using Prism.Events;
using System.Windows.Media;
using System;

namespace SolnoTix.UI.ViewModels.Dialogs
{
    public class ChooseColorViewModel : DialogViewModel
    {
        private Action _actionSubmit;
        private Color _selectedColor;

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set { Set( ref _selectedColor, value ); }
        }

        public ChooseColorViewModel( ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator )
            : base( localizationRegistry, eventAggregator ) { }

        /// <summary>
        /// Must run before submit: it seeds the color and stores the callback that OnSubmit
        /// invokes.
        /// </summary>
        public void SetColor( Color color, Action onSubmit )
        {
            SelectedColor = color;
            _actionSubmit = onSubmit;
        }

        protected override void OnSubmit()
        {
            base.OnSubmit();
            // Invoked after the base handling; the callback can read the final SelectedColor.
            _actionSubmit.Invoke();
        }
    }
}
