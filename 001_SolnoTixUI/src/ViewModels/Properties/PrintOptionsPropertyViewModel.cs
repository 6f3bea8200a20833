/*
 * Holds print settings (colour printing, page margins, margin units and title font) as bindable
 * properties, and copies them to and from a PropertiesState store under fixed string keys.
 * GetState writes each value under its key. RestoreState reads the values back, passing
 * GetDefaultMargins for the margins and using the default font when no font is returned. Each
 * setter hands its key to the base class Set.
 */
using System.Drawing.Printing;
using System.Windows.Media;
using GALVENO.UI.Helpers;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Properties;

namespace SolnoTix.UI.ViewModels.Properties
{
    public class PrintOptionsPropertyViewModel : EditablePropertyViewModelBase<Adapters.PrintOptionsPropertyAdapterViewModel>, IPrintOptionsPropertyViewModel
    {
        /// <summary>
        /// These keys link each setter to the entries written by GetState and read by RestoreState,
        /// so changing one breaks reading state saved under the old key.
        /// </summary>
        private const string IsColorPrintKey = "IsColorPrint";
        private const string MarginsKey = "Margins";
        private const string MarginUnitsKey = "MarginUnits";
        private const string TitleFontKey = "TitleFont";

        /// <summary>
        /// Used for all four sides in GetDefaultMargins.
        /// </summary>
        private const int DefaultMargin = 1;

        private bool _isColorPrint = true;
        private Margins _margins;
        private FontModel _titleFont;
        private MarginUnits _marginUnits;

        public bool IsColorPrint
        {
            get => _isColorPrint;
            set => Set(ref _isColorPrint, value, IsColorPrintKey);
        }

        public Margins Margins
        {
            get => _margins;
            set => Set(ref _margins, value, MarginsKey);
        }

        public FontModel TitleFont
        {
            get => _titleFont;
            set => Set(ref _titleFont, value, TitleFontKey);
        }

        public MarginUnits MarginUnits
        {
            get => _marginUnits;
            set => Set(ref _marginUnits, value, MarginUnitsKey);
        }

        public PrintOptionsPropertyViewModel(IInteractionService interactionService)
            : base(interactionService)
        {
            // Seeds a non-null font before any state is restored.
            _titleFont = GetDefaultFont();
        }

        public override void SetDefaultState()
        {
            // Clears the font and margins to null rather than to their defaults, and leaves
            // IsColorPrint and MarginUnits unchanged.
            TitleFont = null;
            Margins = null;
        }

        protected override void RestoreState(PropertiesState document)
        {
            document.GetBool(value => IsColorPrint = value, IsColorPrintKey, false);
            Margins = document.GetMargins(MarginsKey, GetDefaultMargins);
            document.GetEnum<MarginUnits>(value => MarginUnits = value, MarginUnitsKey);
            // A null font from the document falls back to 8-point black Arial.
            TitleFont = document.GetFont(TitleFontKey) ?? GetDefaultFont();
        }

        public FontModel GetDefaultFont() => new FontModel
        {
            Color = Colors.Black,
            Size = 8,
            Family = FontHelper.CreateFontFamily("Arial")
        };

        protected override void GetState(PropertiesState document)
        {
            document.AddElement(IsColorPrintKey, IsColorPrint);
            document.AddMargin(MarginsKey, Margins);
            // Stored as its integer value, which GetEnum turns back into a MarginUnits on restore.
            document.AddElement(MarginUnitsKey, (int)MarginUnits);
            document.AddElement(TitleFontKey, TitleFont);
        }

        public Margins GetDefaultMargins() => new Margins(DefaultMargin, DefaultMargin, DefaultMargin, DefaultMargin);
    }
}
