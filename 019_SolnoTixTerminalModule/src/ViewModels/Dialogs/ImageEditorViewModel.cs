/*
 * Backs a dialog that edits a screenshot image file in place, either a newly created screenshot or
 * an existing one. The view hands in an IImageEditor through InitializeEditor, which loads
 * FilePath, and submitting saves the editor's image back to the same path. The title and what
 * happens to the file on cancel both depend on IsEditMode.
 */
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Interfaces;
using SolnoTix.UI;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class ImageEditorViewModel : DialogViewModel
    {
        internal const string CreateScreenshotKey = "DiagnosticsMode_Menu_AttachScreenshot";
        internal const string EditScreenshotKey = "DiagnosticsMode_EditScreenshot";

        private readonly IFileSystem _fileSystem;
        private IImageEditor _editor;
        private bool _isEditMode;

        public ImageEditorViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, IFileSystem fileSystem)
            : base(localizationRegistry, eventAggregator)
        {
            _fileSystem = fileSystem;
        }

        protected override string KeyTitle
        {
            get { return IsEditMode ? EditScreenshotKey : CreateScreenshotKey; }
        }

        public string FilePath { get; set; }

        public bool IsEditMode
        {
            get { return _isEditMode; }
            set
            {
                if (Set(ref _isEditMode, value))
                {
                    // KeyTitle depends on IsEditMode, so Title is raised only when the value
                    // actually changed.
                    OnPropertyChanged("Title");
                }
            }
        }

        public void InitializeEditor(IImageEditor editor)
        {
            _editor = editor;

            // FilePath must already be set; OnSubmit also relies on this call having supplied the
            // editor.
            _editor.SetImage(FilePath);
        }

        protected override void OnSubmit()
        {
            _editor.SaveImage(FilePath);

            base.OnSubmit();
        }

        public override void OnClose()
        {
            // A newly created screenshot that was not confirmed is deleted; in edit mode the
            // existing file is kept whatever the answer.
            if (!DialogResult.GetValueOrDefault() && !IsEditMode)
            {
                _fileSystem.File.Delete(FilePath);
            }

            base.OnClose();
        }
    }
}
