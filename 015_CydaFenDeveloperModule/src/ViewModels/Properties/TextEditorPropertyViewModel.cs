/*
 * Holds the code editor's display switches as change-notifying boolean properties. A property view
 * model owns one TextEditorOptions instance and stores it as XML in a "Switches" element. It reads
 * that element back, falling back to default options. Both resetting and restoring replace the
 * whole options object rather than editing it.
 */
using System.Xml.Linq;
using IxneDor;
using IxneDor.Core;
using IxneDor.Helpers;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.UI.ViewModels.Properties;

namespace CydaFen.DeveloperModule.ViewModels.Properties
{
    /// <summary>
    /// Each property passes its own name as a string literal to Set, so renaming a property also
    /// means changing that string.
    /// </summary>
    public class TextEditorOptions : ObjectBase
    {
        private bool _isLineNumberMarginVisible;
        private bool _isIndicatorMarginVisible;
        private bool _isOutliningMarginVisible;
        private bool _isRulerMarginVisible;
        private bool _isSelectionMarginVisible;
        private bool _canSplitHorizontally;
        private bool _canSplitVertically;
        private bool _canWordWrap;
        private bool _areWordWrapGlyphsVisible;
        private bool _isWhitespaceVisible;
        private bool _canScrollPastDocumentEnd;
        private bool _areLineModificationMarksVisible;
        private bool _isCurrentLineHighlightingEnabled;
        private bool _isDelimiterHighlightingEnabled;

        public bool IsLineNumberMarginVisible
        {
            get
            {
                return _isLineNumberMarginVisible;
            }
            set
            {
                Set(ref _isLineNumberMarginVisible, value, "IsLineNumberMarginVisible");
            }
        }

        public bool IsIndicatorMarginVisible
        {
            get
            {
                return _isIndicatorMarginVisible;
            }
            set
            {
                Set(ref _isIndicatorMarginVisible, value, "IsIndicatorMarginVisible");
            }
        }

        public bool IsOutliningMarginVisible
        {
            get
            {
                return _isOutliningMarginVisible;
            }
            set
            {
                Set(ref _isOutliningMarginVisible, value, "IsOutliningMarginVisible");
            }
        }

        public bool IsRulerMarginVisible
        {
            get
            {
                return _isRulerMarginVisible;
            }
            set
            {
                Set(ref _isRulerMarginVisible, value, "IsRulerMarginVisible");
            }
        }

        public bool IsSelectionMarginVisible
        {
            get
            {
                return _isSelectionMarginVisible;
            }
            set
            {
                Set(ref _isSelectionMarginVisible, value, "IsSelectionMarginVisible");
            }
        }

        public bool CanSplitHorizontally
        {
            get
            {
                return _canSplitHorizontally;
            }
            set
            {
                Set(ref _canSplitHorizontally, value, "CanSplitHorizontally");
            }
        }

        public bool CanSplitVertically
        {
            get
            {
                return _canSplitVertically;
            }
            set
            {
                Set(ref _canSplitVertically, value, "CanSplitVertically");
            }
        }

        public bool CanWordWrap
        {
            get
            {
                return _canWordWrap;
            }
            set
            {
                Set(ref _canWordWrap, value, "CanWordWrap");
            }
        }

        public bool AreWordWrapGlyphsVisible
        {
            get
            {
                return _areWordWrapGlyphsVisible;
            }
            set
            {
                Set(ref _areWordWrapGlyphsVisible, value, "AreWordWrapGlyphsVisible");
            }
        }

        public bool IsWhitespaceVisible
        {
            get
            {
                return _isWhitespaceVisible;
            }
            set
            {
                Set(ref _isWhitespaceVisible, value, "IsWhitespaceVisible");
            }
        }

        public bool CanScrollPastDocumentEnd
        {
            get
            {
                return _canScrollPastDocumentEnd;
            }
            set
            {
                Set(ref _canScrollPastDocumentEnd, value, "CanScrollPastDocumentEnd");
            }
        }

        public bool AreLineModificationMarksVisible
        {
            get
            {
                return _areLineModificationMarksVisible;
            }
            set
            {
                Set(ref _areLineModificationMarksVisible, value, "AreLineModificationMarksVisible");
            }
        }

        public bool IsCurrentLineHighlightingEnabled
        {
            get
            {
                return _isCurrentLineHighlightingEnabled;
            }
            set
            {
                Set(ref _isCurrentLineHighlightingEnabled, value, "IsCurrentLineHighlightingEnabled");
            }
        }

        public bool IsDelimiterHighlightingEnabled
        {
            get
            {
                return _isDelimiterHighlightingEnabled;
            }
            set
            {
                Set(ref _isDelimiterHighlightingEnabled, value, "IsDelimiterHighlightingEnabled");
            }
        }

        /// <summary>
        /// Only delimiter highlighting and the line number, indicator and outlining margins start
        /// enabled; every other switch keeps the default false.
        /// </summary>
        public TextEditorOptions()
        {
            _isDelimiterHighlightingEnabled = true;
            _isIndicatorMarginVisible = true;
            _isLineNumberMarginVisible = true;
            _isOutliningMarginVisible = true;
        }
    }

    public class TextEditorPropertyViewModel : PropertyViewModelBase
    {
        private TextEditorOptions _switches;

        /// <summary>
        /// Callers replace the options as a whole object, so anything watching this property sees a
        /// new instance after a reset or restore.
        /// </summary>
        public TextEditorOptions Switches
        {
            get
            {
                return _switches;
            }
            set
            {
                Set(ref _switches, value, "Switches");
            }
        }

        /// <summary>
        /// Base defaults are applied first, then the options go back to the constructor defaults.
        /// </summary>
        public override void SetDefaultState()
        {
            base.SetDefaultState();
            Switches = new TextEditorOptions();
        }

        protected override void RestoreState(PropertiesState document)
        {
            // If the document has no "Switches" value, a fresh TextEditorOptions with constructor
            // defaults is used instead.
            document.GetObj(one => Switches = one, "Switches", new TextEditorOptions());
        }

        protected override void GetState(PropertiesState document)
        {
            // Writes under the same "Switches" name that RestoreState reads. Switches must already
            // be set, by SetDefaultState or RestoreState, because ToXml is called on it directly.
            document.AddElement(new XElement("Switches", Switches.ToXml()));
        }
    }
}
