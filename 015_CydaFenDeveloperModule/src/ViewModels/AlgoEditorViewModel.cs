/*
 * Edits one code package inside a dockable panel. The panel state carries only the package Id, and
 * OnStateChanged loads the package from the repository into the editor with its language and
 * read-only flag. The editor's IsModifiedChanged event drives IsDirty and the Title markers, marks
 * the package unpublished and re-checks SaveCommand. Display, compile and publish are forwarded to
 * the shared ICodePackageCommands with the current Package. Compile results come back through
 * PublishEvent, filtered by package Id. Editor must be assigned before State, because the Package
 * setter, OnStateChanged and IsDirty use it without a null check.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows.Data;
using GALVENO.UI.Core;
using GALVENO.UI.Docking;
using GALVENO.UI.Interfaces;
using PublishEventArgs = IxneDor.Business.Events.PublishEventArgs;
using Prism.Events;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Events;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using CydaFen.DeveloperModule.ViewModels.Properties;
using CydaFen.DeveloperModule.Views.Controls;
using IxneDor;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using ICommand = System.Windows.Input.ICommand;

namespace CydaFen.DeveloperModule.ViewModels
{
    public class CodePackageViewModelState : ICloneable
    {
        public Guid Id { get; set; }

        public object Clone()
        {
            // Only the Id is copied, since it is the whole state.
            return new CodePackageViewModelState { Id = Id };
        }
    }

    public class AlgoEditorViewModel : StatefulViewModel<CodePackageViewModelState>, IAlgoEditorViewModel
	{
        private const double DefaultWidth = 700;
        private const double DefaultHeight = 500;
        /// <summary>
        /// Key for the localized suffix appended to Title when the package is read-only.
        /// </summary>
        internal const string CodePackageReadonlyKey = "CodePackage_ReadOnly";

        private readonly ICodePackageRepository _codePackageRepository;
        private readonly ICodePackageCommands _codePackageCommands;
        private CompilationResults _compilationResults;
        private ICodePackage _package;
        private ITextEditor _editor;

        public override double Width => DefaultWidth;
		
        public override double Height => DefaultHeight;

        public IDelegateCommand CompileCommand { get; }

        public IDelegateCommand DisplayCommand { get; }

        public TextEditorOptions Properties { get; }

        /// <summary>
        /// No loaded package counts as read-only, which disables Save, Publish and Compile and
        /// locks the editor.
        /// </summary>
        public bool IsReadOnly => Package == null || Package.IsSystem;

        /// <summary>
        /// Example: package title "Foo", dirty, unpublished and not system gives "Foo *!"; clean,
        /// published and system gives "Foo " plus the localized read-only text.
        /// </summary>
        public string Title =>
            $"{(Package == null ? string.Empty : Package.Title)} {(IsDirty ? "*" : string.Empty)}{(Package == null || Package.IsPublished ? string.Empty : "!")}{(IsReadOnly ? GetString(CodePackageReadonlyKey, false) : string.Empty)}";

        public ITextEditor Editor
        {
            get { return _editor; }
            // Moves the IsModifiedChanged handler from the old editor to the new one, so only the
            // current editor drives dirty state and the old one no longer references this view
            // model.
            set
            {
                if (_editor != null)
                {
                    _editor.IsModifiedChanged -= OnDocumentIsModifiedChanged;
                }
                _editor = value;
                if (_editor != null)
                {
                    _editor.IsModifiedChanged += OnDocumentIsModifiedChanged;
                }
            }
        }

        public virtual CompilationResults CompilerResults
        {
            get { return _compilationResults; }
            private set { Set(ref _compilationResults, value); }
        }

	    public override bool IsDirty => Editor.IsModified;

	    public ICodePackage Package
	    {
		    get { return _package; }
		    private set
		    {
                // Unhooks the previous package so its IsPublished changes stop updating this
                // Title.
                if (_package != null)
                {
                    _package.PropertyChanged -= OnPackagePropertyChanged;
                }
				Set(ref _package, value);
			    if (_package != null)
			    {
				    _package.PropertyChanged += OnPackagePropertyChanged;
			        _editor.SetLanguage(_package.Language);
				}
                // Runs for a null package too, leaving the editor read-only.
                _editor.IsReadOnly = IsReadOnly;
			}
	    }

        public IDelegateCommand SaveCommand { get; }

        public IDelegateCommand PublishCommand { get; }

        public AlgoEditorViewModel(
            ICodePackageRepository codePackageRepository, ILocalizationRegistry localizationRegistry, 
            IEventAggregator eventAggregator, 
            IPropertyRegistry propertyRegistry, ViewType viewType, ICodePackageCommands codePackageCommands) : base(localizationRegistry)
        {
            _codePackageRepository = codePackageRepository;
            _codePackageCommands = codePackageCommands;

            ViewType = viewType;
            // SaveCommand also needs a dirty editor, so OnDocumentIsModifiedChanged calls
            // RaiseCanExecuteChanged to re-evaluate it.
            SaveCommand = new DelegateCommandEx(OnSave, () => !IsReadOnly && IsDirty);
            PublishCommand = new DelegateCommandEx(OnPublishCommand, () => !IsReadOnly);
            CompileCommand = new DelegateCommandEx(OnCompileCommand, () => !IsReadOnly);
            // Display has no can-execute check and stays enabled even without a package.
            DisplayCommand = new DelegateCommandEx(OnDisplayCommand);
            Properties = propertyRegistry.Properties.TextEditorProperties.Switches;

            eventAggregator.GetEvent<PublishEvent>().Subscribe(OnPublishEvent);
	    }

		public override Binding GetTitleBinding()
		{
			return CreateBinding(nameof(Title));
		}

        protected override void OnStateChanged()
        {
            base.OnStateChanged();

            // If no package has this Id, Package becomes null and the editor keeps its previous
            // code.
            Package = _codePackageRepository.GetById(State.Id);

            if (Package != null)
            {
                Editor.Code = Package.Code;
            }

            OnPropertyChanged(new [] {nameof(Package), nameof(Title)});
        }

	    /// <summary>
	    /// Returns true only for a panel of the same ViewType whose state refers to the same
	    /// package Id as this one.
	    /// </summary>
	    public virtual bool IsAlreadyDisplayed(PanelInfo info)
	    {
		    if (info.ViewType != ViewType)
			    return false;

		    var state = info.State as CodePackageViewModelState;

		    if (state == null)
			    return false;

	        var myState = State;

		    return myState != null && state.Id == myState.Id;
		}

        private void OnDisplayCommand()
        {
            _codePackageCommands.DisplayCommand.Execute(Package);
        }

        private void OnCompileCommand()
        {
            _codePackageCommands.CompileCommand.Execute(Package);
        }

        private void OnPublishCommand()
        {
            _codePackageCommands.PublishCommand.Execute(Package);
        }

        private void OnPublishEvent(PublishEventArgs args)
        {
            // Every editor receives every PublishEvent, so results are kept only when they belong
            // to this package.
            if (Package != null && args.Package == Package.Id)
            {
                CompilerResults = args.Results;
            }
        }

        private void OnSave()
        {
            // Copies the editor text into the package before saving, then clears the modified flag
            // so Title and Save reflect the saved state.
            Package.Code = Editor.Code;
            _codePackageRepository.Save(Package);
            Editor.IsModified = false;
        }

        private void OnPackagePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only IsPublished matters here, because it controls the "!" marker in Title.
            if (propertyChangedEventArgs.PropertyName == nameof(ICodePackage.IsPublished))
            {
                OnPropertyChanged(nameof(Title));
            }
        }

        private void OnDocumentIsModifiedChanged(object sender, EventArgs eventArgs)
        {
            // Any change to the edit state marks the package unpublished, so the "!" marker
            // appears alongside "*".
            Package.IsPublished = false;
            OnPropertyChanged(nameof(IsDirty), nameof(Title));
            SaveCommand.RaiseCanExecuteChanged();
        }
	}
}
