/*
 * Lists the code packages of one package type and drives creating, editing, duplicating, deleting,
 * compiling, publishing and displaying them. The constructor keeps only the repository packages of
 * the requested type and wraps each in a CodePackageViewModel. New packages are appended to that
 * same Items collection. Compile, publish and display hand the selected package to the shared
 * ICodePackageCommands, while create and edit open an editor document of the configured view type
 * through the docking service. Subclasses supply the localization keys for the delete confirmation
 * and the create prompt.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.ViewModels.Panels;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using CydaFen.DeveloperModule.ViewModels.Dialog;
using CydaFen.DeveloperModule.Views;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels
{
    /// <summary>
    /// Shows all available trading algorithms.
    /// </summary>
    public abstract class AlgorithmListViewModel : DockableViewModel
    {
		/// <summary>
		/// Sizes returned by the Width and Height overrides, 700 by 500.
		/// </summary>
		private const double DefaultWidth = 700.0;
		private const double DefaultHeight = 500.0;
		/// <summary>
		/// Filters which repository packages are listed at construction, and Create stamps each new
		/// package with it.
		/// </summary>
		private readonly PackageType _packageType;
		/// <summary>
		/// View type of the document panel that ShowEditor opens for a package.
		/// </summary>
		private readonly ViewType _editorType;
		private readonly IInteractionService _interactionService;
		private readonly ICodePackageRepository _codePackageRepository;
		private readonly IStudioDockingService _dockingService;
		private readonly IPropertyRegistry _propertyRegistry;
		private readonly ICodePackageCommands _codePackageCommands;
		/// <summary>
		/// Backing field for SelectedAlgorithm. While it is null, every command except AddCommand
		/// is disabled.
		/// </summary>
		private CodePackageViewModel _selectedAlgorithm;
		/// <summary>
		/// Localization key for the delete confirmation, shown together with the package title.
		/// </summary>
		protected abstract string KeyConfirmDelete { get; }
		/// <summary>
		/// Keys resolved through GetString for the create dialog's prompt and its title.
		/// </summary>
		protected abstract string KeyCreatePrompt { get; }
		protected abstract string KeyCreatePromptTitle { get; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="codePackageRepository">Init <see cref="ICodePackageRepository"/> package reporitory instance.</param>
		/// <param name="dockingService">Init <see cref="IStudioDockingService"/> domain docking service.</param>
		/// <param name="interactionService">Init <see cref="IInteractionService"/> UI interaction service instance.</param>
		/// <param name="registry">Localization registry</param>
		/// <param name="packageType">Type of code to be listed</param>
		/// <param name="editorType">Type of the editor</param>
		/// <param name="eventAggregator">Init <see cref="IEventAggregator"/> PRISM event aggregator instance.</param>
		/// <param name="propertyRegistry">Init <see cref="IPropertyRegistry"/> property registry.</param>
		protected AlgorithmListViewModel(ICodePackageRepository codePackageRepository, IStudioDockingService dockingService, IInteractionService interactionService, ILocalizationRegistry registry, PackageType packageType, ViewType editorType, IEventAggregator eventAggregator, IPropertyRegistry propertyRegistry, ICodePackageCommands codePackageCommands)
            : base(registry, eventAggregator)
        {
			_editorType = editorType;
			_propertyRegistry = propertyRegistry;
			_codePackageCommands = codePackageCommands;
			_packageType = packageType;
            _codePackageRepository = codePackageRepository;
            _dockingService = dockingService;
            _interactionService = interactionService;
            // Snapshot taken at construction. Later packages appear here only when they are
            // created through CreateAlgorithm, which appends them itself.
            Items = new ObservableCollection<CodePackageViewModel>(
                codePackageRepository.Packages.Where(e => e.Type == _packageType).Select(e => new CodePackageViewModel(e, registry)).ToArray()
            );
            AddChild(Items);
            // Commands
			AddCommand = new DelegateCommandEx(OnAddCommand);
			// Edit, duplicate and display need only a selection. Delete, compile and publish also
			// exclude system packages.
			EditCommand = new DelegateCommandEx(OnEditCommand, IsAlgorithmSelected);
			// The && short-circuits, so SelectedAlgorithm.Package is read only when a selection
			// exists.
			DeleteCommand = new DelegateCommandEx(OnDeleteCommand, () => IsAlgorithmSelected() && !SelectedAlgorithm.Package.IsSystem);
			CompileCommand = new DelegateCommandEx(OnCompileCommand, () => IsAlgorithmSelected() && !SelectedAlgorithm.Package.IsSystem);
			PublishCommand = new DelegateCommandEx(OnPublishCommand, () => IsAlgorithmSelected() && !SelectedAlgorithm.Package.IsSystem);
			DuplicateCommand = new DelegateCommandEx(OnDuplicateCommand, IsAlgorithmSelected);
			DisplayCommand = new DelegateCommandEx(OnDisplayCommand, IsAlgorithmSelected);
        }

		/// <summary>
		/// Duplicates by running the normal create dialog with the source code and language
		/// prefilled. The language is locked because one is passed, and the user still names the
		/// copy.
		/// </summary>
		private void OnDuplicateCommand()
		{
			var item = SelectedAlgorithm;
			if (item != null)
			{
				CreateAlgorithm(item.Package.Code, item.Package.Language);
			}
		}

		/// <summary>
		/// Delegates to the shared package commands. The null check covers direct Execute calls
		/// made while nothing is selected.
		/// </summary>
		private void OnDisplayCommand()
		{
			var item = SelectedAlgorithm;
			if (item != null)
			{
				_codePackageCommands.DisplayCommand.Execute(item.Package);
			}
		}

		private void OnCompileCommand()
		{
			var item = SelectedAlgorithm;
			if (item != null)
			{
				_codePackageCommands.CompileCommand.Execute(item.Package);
			}
		}

		private void OnPublishCommand()
		{
			var selected = SelectedAlgorithm;
			if (selected != null)
			{
				_codePackageCommands.PublishCommand.Execute(selected.Package);
			}
		}

		/// <summary>
		/// Deletion proceeds only if the confirmation box returns true and, when the global
		/// disclaimer setting is on, the disclaimer dialog also returns true. Cancelling either one
		/// leaves the package untouched.
		/// </summary>
		private void OnDeleteCommand()
        {
            var selected = SelectedAlgorithm;
            if (selected == null)
                return;
            if (!_interactionService.ShowConfirmationBoxForKey(KeyConfirmDelete, selected.Package.Title))
                return;
            if (_propertyRegistry.Properties.GlobalSettings.IsAlgoDeletionDisclaimer)
            {
                var result = _interactionService.ShowDialog<DisclaimerView, AlgoDeletionDisclaimerViewModel>();
                // ShowDialog yields a nullable bool, so both false and null count as cancel.
                if (result != true)
                {
                    return;
                }
            }
            // The package is removed from the repository first, then from the list, and then the
            // editor panel found for it is closed.
            _codePackageRepository.Delete(selected.Package);
            Items.Remove(selected);
            var editor = _dockingService.FindEditorPanel(selected.Package);
            _dockingService.CloseView(editor);
            // Clearing the selection runs OnSelectedAlgorithmChanged, which disables the
            // selection-bound commands.
            SelectedAlgorithm = null;
        }

        private bool IsAlgorithmSelected()
        {
            return SelectedAlgorithm != null;
        }

        private void OnEditCommand()
        {
            var selected = SelectedAlgorithm;
            if (selected != null)
                ShowEditor(selected.Package);
        }

        /// <summary>
        /// Passes no code and no language. The dialog therefore enables language choice, and the
        /// package from Create keeps whatever code Create gave it.
        /// </summary>
        private void OnAddCommand()
        {
	        CreateAlgorithm(null);
        }

	    /// <summary>
	    /// When language is null, SelectedLanguage starts at the enum default and language choice
	    /// is enabled. When a language is given, it is preset and locked. For example, duplicating
	    /// a package passes that package's language, so the copy cannot switch language.
	    /// </summary>
	    private void CreateAlgorithm(string code, CodeLanguage? language = null)
	    {
			var dialog = new CreateAlgoDialogViewModel
			{
				SelectedLanguage = language.GetValueOrDefault(),
				IsLanguagesEnabled = !language.HasValue,
				Title = GetString(KeyCreatePromptTitle),
				Prompt = GetString(KeyCreatePrompt)
			};
			var result = _interactionService.ShowDialog<CreateAlgoDialogView>(dialog);

			if (result != true)
				return;
			// Creates the package under the name typed into the dialog, with this list's package
			// type and the chosen language. Copied code is assigned afterwards, and a null or
			// empty code leaves the created code unchanged.
			var algo = _codePackageRepository.Create(dialog.Text, _packageType, dialog.SelectedLanguage);
			if (!string.IsNullOrEmpty(code))
			{
				algo.Code = code;
			}
			// The new item is added, then selected, which refreshes the command states, and only
			// then opened in an editor.
			var model = new CodePackageViewModel(algo, LocalizationRegistry);
			Items.Add(model);
			SelectedAlgorithm = model;
			ShowEditor(algo);
	    }

	    /// <summary>
	    /// The document state carries only the package Id, not the package object.
	    /// </summary>
	    private void ShowEditor(ICodePackage package)
        {
			var panelInfo = new PanelInfo(_editorType)
			{
                State = new CodePackageViewModelState{Id = package.Id}
            };
            _dockingService.OpenDocument(panelInfo);
        }

        /// <summary>
        /// Items.
        /// </summary>
        public ObservableCollection<CodePackageViewModel> Items { get; }

	    /// <inheritdoc />
	    public override double Width => DefaultWidth;

		/// <inheritdoc />
		public override double Height => DefaultHeight;

		/// <summary>
		/// Currently Selected Algorithm
		/// </summary>
		public CodePackageViewModel SelectedAlgorithm
		{
			get { return _selectedAlgorithm; }
			set { Set(ref _selectedAlgorithm, value, OnSelectedAlgorithmChanged); }
		}

		/// <summary>
		/// AddCommand has no CanExecute condition, so it is the one command not refreshed here.
		/// </summary>
		private void OnSelectedAlgorithmChanged()
		{
			EditCommand.RaiseCanExecuteChanged();
			DeleteCommand.RaiseCanExecuteChanged();
			PublishCommand.RaiseCanExecuteChanged();
			DisplayCommand.RaiseCanExecuteChanged();
			CompileCommand.RaiseCanExecuteChanged();
			DuplicateCommand.RaiseCanExecuteChanged();
		}

	    /// <summary>
	    /// Command to add an item
	    /// </summary>
	    public ICommand AddCommand { get; }

	    /// <summary>
	    /// Command to edit selected item
	    /// </summary>
	    public IDelegateCommand EditCommand { get; }

	    /// <summary>
	    /// Command to delete selected item
	    /// </summary>
	    public IDelegateCommand DeleteCommand { get; }

	    /// <summary>
	    /// Command to publish selected item
	    /// </summary>
	    public IDelegateCommand PublishCommand { get; }

		/// <summary>
		/// Command to compile selected item
		/// </summary>
		public IDelegateCommand CompileCommand { get; }

		/// <summary>
		/// Command to duplicate selected item
		/// </summary>
		public IDelegateCommand DuplicateCommand { get; }

	    /// <summary>
	    /// Command to display selected item
	    /// </summary>
	    public IDelegateCommand DisplayCommand { get; }
    }
}
