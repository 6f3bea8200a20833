/*
 * Dialog for picking one symbol out of a fixed set of 65 single-character strings. The strings are
 * built once in a static constructor and wrapped in SymbolViewModel items that share one select
 * command. Running that command stores the chosen string and closes the dialog with a true result.
 */
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.Charts.ViewModels
{
    public class SymbolListViewModel : DialogViewModel
    {
        private const int StartSymbolCode = 'J';

        internal const int SymbolCount = 65;

        private static readonly string[] SymbolsCache;
      
        public SymbolViewModel[] Symbols { get; }

        public IDelegateCommand<string> SelectSymbolCommand { get; }

        public string SelectedSymbol { get; private set; }

        static SymbolListViewModel()
        {
            SymbolsCache = new string[SymbolCount];

            // j walks upward from 'J' (74); on reaching 'z' (122) it jumps to U+00A1 (161), so
            // indices 0 to 47 hold 'J' to 'y' and 48 to 64 hold U+00A1 to U+00B1.
            for (int i = 0, j = StartSymbolCode; i < SymbolCount; i++, j++)
            {
                if (j == 'z')
                {
                    j = '\u00A1';
                }
                // The single code point U+00AD in that run is stored as '1' instead.
                var ch = j == '\u00AD' ? '1' : j;
                SymbolsCache[i] = new string((char)ch,1);
            }
        }

        public SymbolListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry, eventAggregator)
        {
            SelectSymbolCommand = new DelegateCommandEx<string>(OnSelectSymbolCommand, null);
            // Every item gets the same command instance, so selecting any one calls
            // OnSelectSymbolCommand with its Name.
            Symbols = SymbolsCache.Select(symbol => new SymbolViewModel
            {
                Name = symbol,
                SelectSymbolCommand = SelectSymbolCommand
            }).ToArray();
        }

        private void OnSelectSymbolCommand(string name)
        {
            SelectedSymbol = name;
            // SelectedSymbol is set before DialogResult, so it is already filled when the dialog
            // closes.
            DialogResult = true;
        }
    }

    /// <summary>
    /// Bindable item for one symbol; the command is assigned by the list's constructor.
    /// </summary>
    public class SymbolViewModel : ObjectBase
    {
        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                Set(ref _name, value, "Name");
            }
        }

        public IDelegateCommand<string> SelectSymbolCommand { get; set; }
    }
}
