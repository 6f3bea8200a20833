/*
 * Hosts a syntax-highlighting code editor for an algorithm view model and mirrors the editor's
 * caret, overwrite mode and macro state into dependency properties for binding. The constructor
 * hands itself to the model as its Editor and then becomes the DataContext, so the model drives
 * the editor through the Code, IsModified, IsReadOnly, JumpTo and SetLanguage members. SetLanguage
 * routes through a string-keyed LoadLanguage switch that either builds a .NET language backed by a
 * project assembly or loads a language definition from resources or a user-picked file. Standard
 * Open, Save, Print and Print Preview commands are bound to editor actions, with Save delegated to
 * the model.
 */
namespace CydaFen.DeveloperModule.Views
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Implementation;
    using ActiproSoftware.Text.Languages.CSharp.Implementation;
    using ActiproSoftware.Text.Languages.DotNet.Reflection;
    using ActiproSoftware.Text.Languages.VB.Implementation;
    using ActiproSoftware.Text.Utility;
    using ActiproSoftware.Windows;
    using ActiproSoftware.Windows.Controls.SyntaxEditor;
    using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
    using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;
    using GALVENO.UI.Extensions;
    using CydaFen.DeveloperModule.Core;
    using CydaFen.DeveloperModule.ViewModels;
    using Microsoft.Win32;
    using CydaFen.DeveloperModule.Views.Controls;
    using SolnoTix.Algo.Core.Interfaces;

    /// <summary>
    /// Interaction logic for AlgorithmEditorView.xaml
    /// </summary>
    public partial class AlgorithmEditorView : ITextEditor, IHasStatus
    {
        /// <summary>
        /// Defaults to "Ready"; the macro recording handler overwrites it with the current
        /// recording state and resets it to "Ready" when recording stops.
        /// </summary>
        public static readonly DependencyProperty
            StatusTextProperty = DependencyProperty.Register("StatusText", typeof(string),
            typeof(AlgorithmEditorView), new UIPropertyMetadata("Ready"));

        /// <summary>
        /// Mirrors the editor's overwrite mode and is updated only from the editor's change event,
        /// so setting it from outside does not switch the editor's mode.
        /// </summary>
        public static readonly DependencyProperty
            IsOverwriteModeActiveProperty = DependencyProperty.Register("IsOverwriteModeActive", typeof(bool),
            typeof(AlgorithmEditorView), new UIPropertyMetadata(false));

        /// <summary>
        /// Caret line, character and column default to 1 and are pushed from the active view's
        /// selection change; the private setters keep them read-only to bindings.
        /// </summary>
        public static readonly DependencyProperty
            DisplayLineProperty = DependencyProperty.Register("DisplayLine", typeof(int),
            typeof(AlgorithmEditorView), new UIPropertyMetadata(1));

        public static readonly DependencyProperty
            DisplayCharacterProperty = DependencyProperty.Register("DisplayCharacter", typeof(int),
            typeof(AlgorithmEditorView), new UIPropertyMetadata(1));

        public static readonly DependencyProperty
            DisplayCharacterColumnProperty = DependencyProperty.Register("DisplayCharacterColumn", typeof(int),
            typeof(AlgorithmEditorView), new UIPropertyMetadata(1));

        public string StatusText
        {
            get => (string) GetValue(StatusTextProperty);
            set => SetValue(StatusTextProperty, value);
        }

        public bool IsOverwriteModeActive
        {
            get => (bool)GetValue(IsOverwriteModeActiveProperty);
            set => SetValue(IsOverwriteModeActiveProperty, value);
        }

        public int DisplayLine
        {
            get => (int)GetValue(DisplayLineProperty);
            private set => SetValue(DisplayLineProperty, value);
        }

        public int DisplayCharacter
        {
            get => (int)GetValue(DisplayCharacterProperty);
            private set => SetValue(DisplayCharacterProperty, value);
        }

        public int DisplayCharacterColumn
        {
            get => (int)GetValue(DisplayCharacterColumnProperty);
            private set => SetValue(DisplayCharacterColumnProperty, value);
        }

        /// <summary>
        /// Returns null whenever DataContext is not an AlgoEditorViewModel; the constructor sets it
        /// to the model, and Save depends on it.
        /// </summary>
        private AlgoEditorViewModel Model => DataContext as AlgoEditorViewModel;

        /// <summary>
        /// One project assembly per language per view; the references added in AddReferences live
        /// here and are reused each time that language is selected again.
        /// </summary>
        private IProjectAssembly _cSharpProjectAssembly = new CSharpProjectAssembly("SampleBrowser");
        private IProjectAssembly _vbProjectAssembly = new VBProjectAssembly("SampleBrowser");

        public AlgorithmEditorView(AlgoEditorViewModel model)
        {
            // A null model is rejected before any editor setup, because the model is linked to
            // this view and set as DataContext below.
            if (model == null) { throw new ArgumentNullException(nameof(model)); }

            // Prepare and add references to language definitions
            new Action(AddReferences).BeginInvoke(null, null);

            // Initialize the XAML
            InitializeComponent();

            // set up model
            model.Editor = this;
            // The model receives this view as its editor before becoming DataContext, so anything
            // it does on the DataContext change can already reach the editor.
            DataContext = model;

            // Register the display item classification types
            var displayItemClassificationTypeProvider = new DisplayItemClassificationTypeProvider();
            // Registers the classification types that the editor's display items use; this runs
            // after InitializeComponent, so the editor control already exists.
            displayItemClassificationTypeProvider.RegisterAll();

            // Support friendly keyboard/mouse commands

            // Open
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, OnOpenExecuted));
            // Print
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Print, OnPrintExecuted, OnPrintExecutedCanExecute));
            // Print Preview
            CommandBindings.Add(new CommandBinding(ApplicationCommands.PrintPreview, OnPrintPreviewExecuted, OnPrintPreviewCanExecute));
            // Save
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, OnSaveExecuted, OnSaveCanExecute));
        }

        /// <summary>
        /// Runs on a thread-pool thread through BeginInvoke and is not awaited, so the constructor
        /// continues while references are still being added; both assemblies get the same four
        /// references.
        /// </summary>
        private void AddReferences()
        {
            _cSharpProjectAssembly.AssemblyReferences.AddMsCorLib();
            _cSharpProjectAssembly.AssemblyReferences.Add("System");
            _cSharpProjectAssembly.AssemblyReferences.Add("System.Core");
            _cSharpProjectAssembly.AssemblyReferences.Add("SolnoTix.Algo");

            _vbProjectAssembly.AssemblyReferences.AddMsCorLib();
            _vbProjectAssembly.AssemblyReferences.Add("System");
            _vbProjectAssembly.AssemblyReferences.Add("System.Core");
            _vbProjectAssembly.AssemblyReferences.Add("SolnoTix.Algo");
        }

        public SyntaxEditor Control => editor;

        /// <summary>
        /// Forwards subscriptions straight to the editor document's own event, so handlers are
        /// attached to whichever document is current when they subscribe.
        /// </summary>
        public event EventHandler IsModifiedChanged
        {
            add { editor.Document.IsModifiedChanged += value; }
            remove { editor.Document.IsModifiedChanged -= value; }
        }

        /// <summary>
        /// Reading returns the editor's whole text; writing replaces the document text through
        /// SetText.
        /// </summary>
        public string Code
        {
            get => editor.Text;
            set => editor.Document.SetText(value);
        }

        /// <summary>
        /// Takes 1-based line and column and converts them to the editor's 0-based position:
        /// JumpTo(5, 3) places the caret at TextPosition(4, 2), and then focus moves to the editor.
        /// </summary>
        public void JumpTo(int line, int column)
        {
            editor.Caret.Position = new TextPosition(line - 1, column - 1);
            editor.SetFocus();
        }

        /// <summary>
        /// Only two keys are reachable from here: CSharp selects the C# add-on language and every
        /// other CodeLanguage value selects the VB add-on language.
        /// </summary>
        public void SetLanguage(CodeLanguage language)
        {
            LoadLanguage(language == CodeLanguage.CSharp ? "C# (in .NET Languages Add-on)" : "VB (in .NET Languages Add-on)");
        }

        public bool IsReadOnly
        {
            get => editor.Document.IsReadOnly;
            set => editor.Document.IsReadOnly = value;
        }

        public bool IsModified
        {
            get => editor.Document.IsModified;
            set => editor.Document.IsModified = value;
        }

        /// <summary>
        /// Save is enabled only while the document has unsaved changes; the flag comes from the
        /// document, so setting IsModified to false disables it.
        /// </summary>
        private void OnSaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = editor.Document.IsModified;
        }

        /// <summary>
        /// Saving is left to the model's SaveCommand rather than writing a file here.
        /// </summary>
        private void OnSaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Model.SaveCommand.Execute();
        }

        /// <summary>
        /// Loads the one chosen file straight into the current document, replacing its text; a
        /// cancelled dialog leaves the document as it was.
        /// </summary>
        private void OnOpenExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // CheckFileExists is only turned on when the view is not hosted in a browser.
            if (!System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted) openFileDialog.CheckFileExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.Filter
                = "Code files (*.cs;*.vb;*.txt)|*.cs;*.vb;*.txt|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() == true)
                editor.Document.LoadFile(openFileDialog.FileName);
        }

        private void OnPrintExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            editor.ShowPrintDialog();
        }

        /// <summary>
        /// Printing needs at least one non-whitespace character; empty or blank text disables it.
        /// </summary>
        private void OnPrintExecutedCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !String.IsNullOrWhiteSpace(editor.Text);
        }

        /// <summary>
        /// Print preview has the same text rule as print and is also disabled when the view is
        /// hosted in a browser.
        /// </summary>
        private void OnPrintPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !String.IsNullOrWhiteSpace(editor.Text)
                           && !System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted;
        }

        private void OnPrintPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            editor.ShowPrintPreviewDialog();
        }

        /// <summary>
        /// Maps a display key to a language; keys not listed fall to plain text, and "Custom..."
        /// passes a null file name, which opens a file dialog.
        /// </summary>
        private void LoadLanguage(string languageKey)
        {
            switch (languageKey)
            {
                case "Assembly":
                    LoadLanguageDefinitionFromFile("Assembly.langdef");
                    break;
                case "Batch file":
                    LoadLanguageDefinitionFromFile("BatchFile.langdef");
                    break;
                case "C":
                    LoadLanguageDefinitionFromFile("C.langdef");
                    break;
                case "C#":
                    LoadLanguageDefinitionFromFile("CSharp.langdef");
                    // The commenter is registered on editor.Document.Language, so it must follow
                    // the load call that has just assigned the language.
                    editor.Document.Language.RegisterLineCommenter(new LineBasedLineCommenter { StartDelimiter = "//" });
                    break;
                case "C# (in .NET Languages Add-on)":
                    CSharpSyntaxLanguage cSharpLanguage = new CSharpSyntaxLanguage();
                    // The project assembly is registered as a service on the new language before
                    // that language is given to the document.
                    cSharpLanguage.RegisterService(_cSharpProjectAssembly);
                    LoadLanguage(cSharpLanguage);

                    // Register a code snippet provider
                    ICodeSnippetFolder cSharpSnippets = SyntaxEditorHelper.LoadSampleCSharpCodeSnippetsFromResources();
                    // After LoadLanguage the document's language is the C# instance built above,
                    // so the snippet provider attaches to that instance.
                    editor.Document.Language.RegisterService(new CSharpCodeSnippetProvider { RootFolder = cSharpSnippets });
                    break;
                case "C++":
                    LoadLanguageDefinitionFromFile("Cpp.langdef");
                    break;
                case "CSS":
                    LoadLanguageDefinitionFromFile("Css.langdef");
                    break;
                case "Custom...":
                    LoadLanguageDefinitionFromFile(null);
                    break;
                case "HTML":
                    LoadLanguageDefinitionFromFile("Html.langdef");
                    editor.Document.Language.RegisterLineCommenter(new RangeLineCommenter { StartDelimiter = "<!--", EndDelimiter = "-->" });
                    break;
                case "INI file":
                    LoadLanguageDefinitionFromFile("IniFile.langdef");
                    break;
                case "Java":
                    LoadLanguageDefinitionFromFile("Java.langdef");
                    editor.Document.Language.RegisterLineCommenter(new LineBasedLineCommenter { StartDelimiter = "//" });
                    break;
                case "JavaScript":
                    LoadLanguageDefinitionFromFile("JavaScript.langdef");
                    editor.Document.Language.RegisterLineCommenter(new LineBasedLineCommenter { StartDelimiter = "//" });
                    break;
                case "Lua":
                    LoadLanguageDefinitionFromFile("Lua.langdef");
                    break;
                case "MSIL":
                    LoadLanguageDefinitionFromFile("Msil.langdef");
                    break;
                case "Pascal":
                    LoadLanguageDefinitionFromFile("Pascal.langdef");
                    break;
                case "Perl":
                    LoadLanguageDefinitionFromFile("Perl.langdef");
                    break;
                case "PHP":
                    LoadLanguageDefinitionFromFile("Php.langdef");
                    break;
                case "PowerShell":
                    LoadLanguageDefinitionFromFile("PowerShell.langdef");
                    break;
                case "Python":
                    LoadLanguageDefinitionFromFile("Python.langdef");
                    break;
                case "RTF":
                    LoadLanguageDefinitionFromFile("Rtf.langdef");
                    break;
                case "Ruby":
                    LoadLanguageDefinitionFromFile("Ruby.langdef");
                    break;
                case "SQL":
                    LoadLanguageDefinitionFromFile("Sql.langdef");
                    break;
                case "VB":
                    LoadLanguageDefinitionFromFile("VB.langdef");
                    editor.Document.Language.RegisterLineCommenter(new LineBasedLineCommenter { StartDelimiter = "'" });
                    break;
                case "VB (in .NET Languages Add-on)":
                    VBSyntaxLanguage vbLanguage = new VBSyntaxLanguage();
                    vbLanguage.RegisterService(_vbProjectAssembly);
                    LoadLanguage(vbLanguage);

                    // Register a code snippet provider
                    ICodeSnippetFolder vbSnippets = SyntaxEditorHelper.LoadSampleVBCodeSnippetsFromResources();
                    // As in the C# case, the snippet provider goes onto the VB language instance
                    // that was just assigned.
                    editor.Document.Language.RegisterService(new VBCodeSnippetProvider { RootFolder = vbSnippets });
                    break;
                case "VBScript":
                    LoadLanguageDefinitionFromFile("VBScript.langdef");
                    break;
                case "XAML":
                    LoadLanguageDefinitionFromFile("Xaml.langdef");
                    editor.Document.Language.RegisterLineCommenter(new RangeLineCommenter { StartDelimiter = "<!--", EndDelimiter = "-->" });
                    break;
                case "XML":
                    LoadLanguageDefinitionFromFile("Xml.langdef");
                    editor.Document.Language.RegisterLineCommenter(new RangeLineCommenter { StartDelimiter = "<!--", EndDelimiter = "-->" });
                    break;
                case "XML (in Web Languages Add-on)":
                    LoadLanguage(new ActiproSoftware.Text.Languages.Xml.Implementation.XmlSyntaxLanguage());
                    break;
                default:
                    // Unrecognised keys, null included, fall back to plain text instead of leaving
                    // the previous language in place.
                    LoadLanguage(SyntaxLanguage.PlainText);
                    break;
            }
        }

        private void LoadLanguage(ISyntaxLanguage language)
        {
            // A null language, for example from a failed definition load, leaves both the document
            // language and the symbol selector unchanged.
            if (language == null) return;

            // Set the document's language
            editor.Document.Language = language;

            // Hide the navigable symbol selectors if they don't have a navigable symbol provider associated with the language
            symbolSelector.Visibility = (language.GetNavigableSymbolProvider() != null ? Visibility.Visible : Visibility.Collapsed);
        }

        private void LoadLanguageDefinitionFromFile(string filename)
        {
            // A null or empty name means a user-chosen definition file; cancelling that dialog
            // returns without changing the language.
            if (string.IsNullOrEmpty(filename))
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                if (!System.Windows.Interop.BrowserInteropHelper.IsBrowserHosted) openFileDialog.CheckFileExists = true;
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = "Language definition files (*.langdef)|*.langdef|All files (*.*)|*.*";
                if (openFileDialog.ShowDialog() != true) return;
                // The stream is disposed as soon as the serializer has read the definition, and
                // before the language is applied.
                using (Stream fileStream = openFileDialog.OpenFile())
                {
                    SyntaxLanguageDefinitionSerializer serializer = new SyntaxLanguageDefinitionSerializer();
                    LoadLanguage(serializer.LoadFromStream(fileStream));
                }
            }
            else
            {
                // Named definitions are read from embedded resources, not from disk.
                LoadLanguage(SyntaxEditorHelper.LoadLanguageDefinitionFromResourceStream(filename));
            }
        }

        private void OnSyntaxEditorViewSelectionChanged(object sender, EditorViewSelectionEventArgs e)
        {
            // Only the active view updates the caret display, so a second, inactive view cannot
            // overwrite the values shown.
            if (e.View.IsActive)
            {
                DisplayLine = e.CaretPosition.DisplayLine;
                DisplayCharacterColumn = e.CaretDisplayCharacterColumn;
                DisplayCharacter = e.CaretPosition.DisplayCharacter;
            }
        }

        private void OnSyntaxEditorIsOverwriteModeActiveChanged(object sender, BooleanPropertyChangedRoutedEventArgs e)
        {
            IsOverwriteModeActive = e.NewValue;
        }

        private void OnSyntaxEditorMacroRecordingStateChanged(object sender, RoutedEventArgs e)
        {
            // Recording and Paused each get their own message; any other state resets the status
            // to "Ready".
            switch (editor.MacroRecording.State)
            {
                case MacroRecordingState.Recording: StatusText = "Macro recording is active"; break;
                case MacroRecordingState.Paused: StatusText = "Macro recording is paused"; break;
                default: StatusText = "Ready"; break;
            }
        }
    }
}
