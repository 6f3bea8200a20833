/*
 * Builds the view model from the start URL and passes it to the window as its DataContext. Shows
 * the menu panel only when the enableback argument was given.
 */
namespace RenleFen.Shell
{
    using System.Windows;

    public partial class MainWindow
    {
        #region Fields

        private readonly BrowserViewModel _viewModel;

        #endregion

        #region Constructors

        public MainWindow()
        {
            this.InitializeComponent();

            _viewModel = new BrowserViewModel(App.Url);
            this.DataContext = _viewModel;
            this.MenuPanel.Visibility = App.MenuIsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion

        #region Methods

        /// <summary>
        /// PostInit runs before the browser is placed in BrowserContainer, so the address and
        /// handlers are already set when the control is shown.
        /// </summary>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            _viewModel.PostInit();

            this.BrowserContainer.Content = _viewModel.Browser;
        }

        #endregion
    }
}
