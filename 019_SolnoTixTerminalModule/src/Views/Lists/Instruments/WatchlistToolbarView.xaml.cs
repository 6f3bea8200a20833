/*
 * Code-behind for the watchlist toolbar; it only loads its XAML content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists.Instruments
{
    public partial class WatchlistToolbarView
    {
        public WatchlistToolbarView()
        {
            InitializeComponent();
        }
    }
}
