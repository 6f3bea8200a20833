using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using CydaFen.DeveloperModule.ViewModels;
using Microsoft.Win32;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// Main menu view.
    /// </summary>
    public partial class MainMenuView
    {
        /// <summary>
        /// The view never replaces this model, so Editor always reads the model's current editor
        /// and may be null until the model supplies one.
        /// </summary>
        private readonly MainMenuViewModel _model;

        private SyntaxEditor Editor => _model.Editor;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainMenuView"/> class.
        /// </summary>
        /// <param name="model">The main menu view model.</param>
        public MainMenuView(MainMenuViewModel model)
        {
            // Thrown before InitializeComponent so a view is never built without a model.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            _model = model;
            InitializeComponent();

            // Ensure standard built-in classification types are registered.
            new DisplayItemClassificationTypeProvider().RegisterAll();

            // Add command bindings
            CommandBindings.Add(new CommandBinding(ApplicationCommands.New, OnNewExecuted, OnCanExecute));
            // Open, Print and New share OnCanExecute, so all three are disabled while the model
            // has no editor.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, OnOpenExecuted, OnCanExecute));
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, OnPrintExecuted, OnCanExecute));
            // Print preview has its own check because it is also disabled when the app runs hosted
            // in a browser.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.PrintPreview, OnPrintPreviewExecuted, OnPrintPreviewCanExecute));
            // Save is enabled only when the document has unsaved changes, so it turns off again
            // once IsModified is cleared.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, OnSaveExecuted, OnSaveCanExecute));

            // Set data context
            DataContext = model;
        }

        /// <summary>
        /// Handles the CanExecute event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The event data.</param>
        private void OnCanExecute(object sender, CanExecuteRoutedEventArgs args) => args.CanExecute = Editor != null;

        /// <summary>
        /// Handles the Executed event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnNewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Commands can still be run by code after CanExecute was true, so each handler checks
            // the editor again.
            if (Editor == null)
                return;

            // Setting empty text clears the document in place rather than replacing the editor.
            Editor.Document.SetText(string.Empty);
        }

        /// <summary>
        /// Handles the Executed event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnOpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Editor == null)
                return;

            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Only allow existing files for OpenFileDialog if the browser is not hosting our app
            if (!System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted)
                openFileDialog.CheckFileExists = true;

            // Configure open file dialog box
            openFileDialog.Multiselect = false;
            // Filter entries come in pairs of label and pattern separated by "|", giving two
            // choices: code files and all files.
            openFileDialog.Filter = "Code files (*.cs;*.vb;*.txt)|*.cs;*.vb;*.txt|All files (*.*)|*.*";

            // Show open file dialog box
            bool? result = openFileDialog.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // When the browser is hosting our app, use OpenFile() to get the file stream
                if (System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted)
                {
                    // A browser-hosted app gets no usable file path, so the file is read through
                    // the dialog's stream as UTF-8 and the stream is disposed after loading.
                    using (Stream fileStream = openFileDialog.OpenFile())
                        Editor.Document.LoadFile(fileStream, Encoding.UTF8);
                }

                // When the browser is not hosting our app, load the document using the file name
                else
                    Editor.Document.LoadFile(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Handles a click on the toggle token info menu item.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event information.</param>
        private void OnToggleTokenInfoMenuItemClick(object sender, RoutedEventArgs e)
        {
            if (Editor == null)
                return;

            // Raise Editor.SelectionChanged on the next update
            Editor.ActiveView.SuspendSelectionEvents();
            // Passing true on resume makes the suspended view raise SelectionChanged once even
            // though the selection did not move, so token info is refreshed.
            Editor.ActiveView.ResumeSelectionEvents(true);
        }

        /// <summary>
        /// Handles the Executed event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnPrintExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Editor == null)
                return;

            Editor.ShowPrintDialog();
        }

        /// <summary>
        /// Handles the CanExecute event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnPrintPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = Editor != null && !System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted;

        /// <summary>
        /// Handles the Executed event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnPrintPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Editor == null)
                return;

            Editor.ShowPrintPreviewDialog();
        }

        /// <summary>
        /// Handles the CanExecute event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnSaveCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = Editor != null && Editor.Document.IsModified;

        /// <summary>
        /// Handles the Executed event of a command binding.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event data.</param>
        private void OnSaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike the other handlers this one has no null check and relies on OnSaveCanExecute
            // having required an editor, whose model saves the package and clears the modified flag.
            ((AlgoEditorViewModel)_model.ActiveModel).SaveCommand.Execute();
        }
    }
}
