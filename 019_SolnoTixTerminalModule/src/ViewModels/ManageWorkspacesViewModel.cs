/*
 * Backs a dockable panel that shows the workspaces as a tree and lets the user switch, rename,
 * clone, delete, export and import them through the workspace service. The tree is rebuilt from
 * the service whenever it publishes WorkspaceListChangedEvent, and the previous selection is found
 * again by name. Every selection change re-evaluates the availability of all six commands. Import
 * reads an XML file and saves it under a name derived from the file that clashes with no existing
 * workspace, while export writes the service's text for the selected node. The two event
 * subscriptions made in the constructor are released in OnClose.
 */
using IxneDor;
using IxneDor.Attributes;
using IxneDor.Business.Storage;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services;
using GALVENO.Services.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using GALVENO.UI.Workspaces;
using SolnoTix.Controls.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace SolnoTix.TerminalModule.ViewModels
{
    public class ManageWorkspacesViewModel : DockableViewModel
    {
        private const double DefaultWidth = 500;
        private const double DefaultHeight = 300;
        private const string ManageWorkspacesTitlePath = "Resources.MainMenu_View_Workspaces_ManageWorkspaces_Title";

        internal const string ErrorDuringImportKey = "WorkspaceManagement_Panel_ErrorDuringImport";
        internal const string DeleteWorkspaceQuestionKey = "WorkspaceManagement_Question_DeleteWorkspace";
        internal const string ImportSuccessKey = "WorkspaceManagement_ImportSuccessMessage";
        internal const string ApplicationDefaultKey = "WorkspaceManagement_Default";

        private readonly IDispatcher _dispatcher;
        private readonly IFileSystem _fileSystem;
        private readonly IStorageService _storageService;
        private readonly IInteractionService _interactionService;
        private readonly ITerminalWorkspaceService _workspaceService;
        private readonly IEventAggregator _eventAggregator;
        private readonly Func<WorkspaceNameViewModel> _getWorkspaceNameViewModel;

        /// <summary>
        /// Null when the tree is empty; all command availability checks start from this node.
        /// </summary>
        private TreeNode _selectedItem;

        protected override string TitleResourceKey
        {
            get { return ManageWorkspacesTitlePath; }
        }

        public ObservableCollectionEx<TreeNode> Workspaces { get; }

        public TreeNode SelectedItem
        {
            get { return _selectedItem; }
            set { Set(ref _selectedItem, value, OnSelectedItemChanged); }
        }

        /// <summary>
        /// Null unless the selected node holds a WorkspaceShortcut, so delete and rename are
        /// offered only for those entries, not for backup or system-default nodes.
        /// </summary>
        private WorkspaceShortcut SelectedWorkspace
        {
            get { return _selectedItem?.Workspace as WorkspaceShortcut; }
        }

        private WorkspaceShortcutBase SelectedWorkspaceBase
        {
            get { return _selectedItem?.Workspace; }
        }

        /// <summary>
        /// Read live from the service on each get; bindings learn of changes only through
        /// OnRestoreWorkspaceEvent.
        /// </summary>
        public string ActiveWorkspace
        {
            get { return _workspaceService.CurrentWorkspaceName; }
        }

        public override double Width
        {
            get { return DefaultWidth; }
        }

        public override double Height
        {
            get { return DefaultHeight; }
        }

        public IDelegateCommand SwitchCommand { get; }
        public IDelegateCommand RenameCommand { get; }
        public IDelegateCommand CloneCommand { get; }
        public IDelegateCommand DeleteCommand { get; }
        public IDelegateCommand ExportCommand { get; }
        public IDelegateCommand ImportCommand { get; }

        public ManageWorkspacesViewModel(IInteractionService interactionService,
            ILocalizationRegistry localizationRegistry,
            ITerminalWorkspaceService workspaceService,
            IEventAggregator eventAggregator,
            Func<WorkspaceNameViewModel> getWorkspaceNameViewModel,
            IFileSystem fileSystem,
            IStorageService storageService,
            IDispatcher dispatcher) : base(localizationRegistry, eventAggregator)
        {
            _interactionService = interactionService;
            _workspaceService = workspaceService;
            _eventAggregator = eventAggregator;
            _getWorkspaceNameViewModel = getWorkspaceNameViewModel;
            _fileSystem = fileSystem;
            _storageService = storageService;
            _dispatcher = dispatcher;

            // UIThread delivery keeps the rebuild of the bound Workspaces collection on the UI
            // thread.
            _eventAggregator.GetEvent<WorkspaceListChangedEvent>().Subscribe(OnWorkspaceListChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<RestoreWorkspaceEvent>().Subscribe(OnRestoreWorkspaceEvent, ThreadOption.UIThread);

            // Of the six commands, only switch reports analytics.
            SwitchCommand = new DelegateCommandEx(OnSwitchExecuted, CanSwitchCommand).WithAnalytics(new DesktopWorkspacesAnalytics("Switch Desktop"));
            RenameCommand = new DelegateCommandEx(OnRenameExecuted, CanRenameCommand);
            // Clone and export need only some selected node, so unlike rename and delete they also
            // work on backups and system-default entries.
            CloneCommand = new DelegateCommandEx(OnCloneExecuted, () => SelectedWorkspaceBase != null);
            DeleteCommand = new DelegateCommandEx(OnDeleteExecuted, CanDeleteCommand);
            ExportCommand = new DelegateCommandEx(OnExportExecuted, () => SelectedWorkspaceBase != null);
            // No can-execute predicate is given, so import is always available.
            ImportCommand = new DelegateCommandEx(OnImportExecuted);

            Workspaces = new ObservableCollectionEx<TreeNode>();

            // The tree must be filled before the initial selection, which prefers the node named
            // like the active workspace, falls back to the first node, and is null for an empty
            // tree.
            FillTree();
            AddChild(Workspaces);

            SelectedItem = Workspaces.FirstOrDefault(e => e.Name == ActiveWorkspace) ?? Workspaces.FirstOrDefault();
        }

        /// <summary>
        /// Mirrors the two subscriptions from the constructor, so the closed panel no longer reacts
        /// to workspace events.
        /// </summary>
        public override void OnClose()
        {
            _eventAggregator.GetEvent<WorkspaceListChangedEvent>().Unsubscribe(OnWorkspaceListChanged);
            _eventAggregator.GetEvent<RestoreWorkspaceEvent>().Unsubscribe(OnRestoreWorkspaceEvent);

            base.OnClose();
        }

        /// <summary>
        /// The restored workspace argument is ignored; only the ActiveWorkspace binding is
        /// refreshed.
        /// </summary>
        private void OnRestoreWorkspaceEvent(Workspace obj)
        {
            OnPropertyChanged(nameof(ActiveWorkspace));
        }

        #region ImportCommand

        private void OnImportExecuted()
        {
            _interactionService.ShowOpenXmlDialog(OnImportWorkspace);
        }

        /// <summary>
        /// A file that does not deserialize shows an error and saves nothing; a name that comes
        /// back empty stops silently; otherwise the workspace is saved under the derived name.
        /// </summary>
        private void OnImportWorkspace(string filePath)
        {
            var workspace = XmlSerialaizerHelper.ToObject<Workspace>(_fileSystem.File.ReadAllText(filePath));

            if (workspace == null)
            {
                _interactionService.ShowErrorBox(GetString(ErrorDuringImportKey));

                return;
            }

            var newName = GetNameFromFile(filePath);

            if (string.IsNullOrEmpty(newName))
            {
                return;
            }

            _workspaceService.Save(workspace, newName);
            _interactionService.ShowInfoBox(ImportSuccessKey);
        }

        /// <summary>
        /// For example, a path ending in "Layout.xml" gives extension ".xml" and name "Layout",
        /// which is then stripped of characters the storage service rejects and made unique against
        /// the current workspace names.
        /// </summary>
        private string GetNameFromFile(string filePath)
        {
            var file = new FileInfo(filePath);
            var extension = file.Extension;
            var name = file.Name.Replace(extension, string.Empty);
            
            name = _storageService.RemoveInvalidCharacters(name);

            var names = _workspaceService.GetWorkspaces().Select(e => e.Name).ToArray();
            var result = BuildUniqueName(names, name);

            return result;
        }

        /// <summary>
        /// Recursive: index 0 adds no suffix and each later index appends "(n)". With existing
        /// names "Layout" and "Layout(1)", the call tries "Layout", then "Layout(1)", and returns
        /// "Layout(2)". The comparison is an exact, case-sensitive string match.
        /// </summary>
        private string BuildUniqueName(string[] workspaceNames, string name, int index = 0)
        {
            var ordinalString = index == 0 ? string.Empty : $"({index})";
            var builtName = name + ordinalString;
            var hasEqual = workspaceNames.Any(o => builtName == o);

            return hasEqual ?
                BuildUniqueName(workspaceNames, name, index = index + 1) :
                builtName;
        }
        #endregion

        #region ExportCommand

        private void OnExportExecuted()
        {
            _interactionService.ShowSaveXmlDialog(OnExportWorkspace);
        }

        /// <summary>
        /// Reads the selection when the save dialog's callback runs, not when the command was
        /// invoked.
        /// </summary>
        private void OnExportWorkspace(string filePath)
        {
            var workspaceAsText = _workspaceService.GetText(SelectedWorkspaceBase);
            _fileSystem.File.WriteAllText(filePath, workspaceAsText);
        }
        #endregion

        #region DeleteCommand

        /// <summary>
        /// Deletion needs a plain WorkspaceShortcut that is not a system workspace and is not the
        /// one currently in use.
        /// </summary>
        private bool CanDeleteCommand()
        {
            return SelectedWorkspace != null
                && !SelectedWorkspace.IsSystem
                && _workspaceService.CurrentWorkspaceName != SelectedWorkspace.Name;
        }

        private void OnDeleteExecuted()
        {
            // The confirmation text is formatted with the workspace name; nothing is deleted
            // unless the user confirms.
            var message = _interactionService.ShowConfirmationBoxForKey(DeleteWorkspaceQuestionKey, SelectedWorkspace.Name);

            if (message)
            {
                _workspaceService.Delete(SelectedWorkspace.Name);
            }
        }
        #endregion

        #region CloneCommand

        /// <summary>
        /// The dialog opens prefilled with the selected name; cancelling yields an empty string,
        /// and nothing is cloned.
        /// </summary>
        private void OnCloneExecuted()
        {
            var copyName = GetUniqueName(SelectedWorkspaceBase.Name);

            if (string.IsNullOrEmpty(copyName))
            {
                return;
            }

            _workspaceService.Clone(SelectedWorkspaceBase, copyName);
        }
        #endregion

        #region RenameCommand

        /// <summary>
        /// The same conditions as delete: a non-system plain workspace that is not the current one.
        /// </summary>
        private bool CanRenameCommand()
        {
            return SelectedWorkspace != null && !SelectedWorkspace.IsSystem && (_workspaceService.CurrentWorkspaceName != SelectedWorkspace.Name);
        }

        /// <summary>
        /// GetUniqueName returns whatever the dialog gives back, or empty on cancel, and rename is
        /// skipped in the empty case.
        /// </summary>
        private void OnRenameExecuted()
        {
            var newName = GetUniqueName(SelectedWorkspace.Name);

            if (string.IsNullOrEmpty(newName))
            {
                return;
            }
            _workspaceService.Rename(SelectedWorkspace.Name, newName);
        }
        #endregion

        #region SwitchCommand

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, switch is enabled when the node's workspace is
        /// not the current one, or when it is a system default shortcut whose Child count is not 1.
        /// The system-default nodes built in GetBackups have a null Child, and null != 1 is true,
        /// so those nodes stay switchable even when they share the current workspace's name.
        /// </summary>
        private bool CanSwitchCommand()
        {
            return SelectedItem != null && (_workspaceService.CurrentWorkspaceName != SelectedItem.Workspace.Name ||
                SelectedItem.Workspace is SystemWorkspaceShortcut && SelectedItem.Child?.Count != 1);
        }

        /// <summary>
        /// The workspace is captured before any closing so the deferred publish does not depend on
        /// the panel's state.
        /// </summary>
        private void OnSwitchExecuted()
        {
            var restoreEvent = _eventAggregator.GetEvent<RestoreWorkspaceShortcutEvent>();
            var workspace = _selectedItem.Workspace;

            // A floating panel is closed first, and the restore is queued on the dispatcher to run
            // after the close; a docked panel publishes right away.
            if (IsFloating)
            {
                _eventAggregator.GetEvent<CloseViewEvent>().Publish(this);

                _dispatcher.BeginInvoke(() => restoreEvent.Publish(workspace));

                return;
            }

            restoreEvent.Publish(workspace);
        }

        #endregion

        /// <summary>
        /// Keeps the user's selection across rebuilds by matching on name, falling back to the
        /// first node when that name is gone.
        /// </summary>
        private void OnWorkspaceListChanged(object obj)
        {
            var oldSelection = SelectedWorkspaceBase;

            FillTree();

            SelectedItem = oldSelection != null
                ? Workspaces.FirstOrDefault(p => p.Name == oldSelection.Name) ?? Workspaces.FirstOrDefault()
                : Workspaces.FirstOrDefault();
        }

        /// <summary>
        /// Each call builds a fresh set of nodes from the service's current data and hands them to
        /// Workspaces.Init.
        /// </summary>
        private void FillTree()
        {
            var treeBuilder = new TreeBuilder(_workspaceService, ApplicationDefaultKey, LocalizationRegistry);
            var workspaceHistory = treeBuilder.Build();

            Workspaces.Init(workspaceHistory);
        }

        private string GetUniqueName(string defaultName)
        {
            var newName = GetName(defaultName);

            if (string.IsNullOrEmpty(newName))
            {
                return string.Empty;
            }

            return newName;
        }

        /// <summary>
        /// A new dialog view model is taken from the factory on each call. The edited name is
        /// returned only when DialogResult is true; a false or null result gives an empty string.
        /// </summary>
        private string GetName(string defaultName)
        {
            var vm = _getWorkspaceNameViewModel();

            vm.Name = defaultName;
            vm.IsTextBoxVisible = true;
            _interactionService.ShowDialog<WorkspaceNameView>(vm);

            return vm.DialogResult.GetValueOrDefault() ? vm.Name : string.Empty;
        }

        /// <summary>
        /// All six commands are raised, because each one's availability depends on the selected
        /// node.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            SwitchCommand.RaiseCanExecuteChanged();
            RenameCommand.RaiseCanExecuteChanged();
            CloneCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
            ExportCommand.RaiseCanExecuteChanged();
            ImportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Takes a snapshot of the service's workspaces, backup names and system names at
        /// construction. Build then makes one top-level node per workspace, with its backups as
        /// children.
        /// </summary>
        private class TreeBuilder
        {
            private readonly WorkspaceShortcutBase[] _workscpaces;
            private readonly string[] _backups;
            private readonly string[] _sysNames;
            private readonly string _applicationDefaultKey;
            private readonly ILocalizationRegistry _localizationRegistry;

            public TreeBuilder(ITerminalWorkspaceService service, string applicationDefaultKey, ILocalizationRegistry localizationRegistry)
            {
                _workscpaces = service.GetWorkspaces();
                _backups = service.GetBackupNames();
                _sysNames = service.GetSystemNames();
                _applicationDefaultKey = applicationDefaultKey;
                _localizationRegistry = localizationRegistry;
            }

            public IEnumerable<TreeNode> Build()
            {
                var result = _workscpaces.Select(o => {

                    var node = new TreeNode(_localizationRegistry, GetBackups(o.Name))
                    {
                        Name = o.Name,
                        NameKey = o.NameKey,
                        Workspace = o
                    };

                    return node;
                });

                // Materialising the nodes runs GetBackups once per workspace instead of on every
                // enumeration of the result.
                return result.ToArray();
            }

            private List<TreeNode> GetBackups(string e)
            {
                // The system flag is passed to each backup shortcut and also decides whether a
                // default entry is added.
                var isSystem = _sysNames.Contains(e);

                // A backup belongs to any workspace whose name plus "_" prefixes it; for example,
                // workspace "Main" collects every backup name that begins with "Main_".
                var result = _backups.Where(b => b.StartsWith(e + "_"))
                                .Select(b => ToNode(new BackupWorkspaceShortcut(b, isSystem))).ToList();

                if (isSystem)
                {
                    // System workspaces get a leading child that points at a
                    // SystemWorkspaceShortcut. This child is labelled through the
                    // application-default key, with no Name set and a null Child.
                    result.Insert(0, new TreeNode(_localizationRegistry, null) { Workspace = new SystemWorkspaceShortcut(e), NameKey = _applicationDefaultKey });
                }

                return result;
            }

            /// <summary>
            /// Backup nodes show their date through Description, prefixed with " - ".
            /// </summary>
            private TreeNode ToNode(BackupWorkspaceShortcut o)
            {
                var result = new TreeNode(_localizationRegistry)
                {
                    Name = o.WorkspaceName,
                    NameKey = o.NameKey,
                    Description = " - " + o.DateTimeValue,
                    Workspace = o
                };

                return result;
            }
        }
    }

    /// <summary>
    /// A tree row: a null child list makes a leaf, and a given list is registered with AddChild.
    /// </summary>
    public class TreeNode : WorkspaceItemModel
    {
        #region Description

        private string _description;

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value, nameof(Description)); }
        }
        #endregion

        private readonly List<TreeNode> _child;

        public List<TreeNode> Child
        {
            get { return _child; }
        }

        public TreeNode(ILocalizationRegistry localizationRegister, List<TreeNode> child = null) : base(localizationRegister)
        {
            _child = child;
            if (_child != null)
            {
                AddChild(_child);
            }
        }
    }

    /// <summary>
    /// Shows an element as Visible when its two bound values are equal by object.Equals, and as
    /// Hidden otherwise, so layout space is kept. Any value count other than two leaves the target
    /// unchanged through Binding.DoNothing, and ConvertBack is unsupported, so the binding works
    /// one way only.
    /// </summary>
    public class IsActiveConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType,
                              object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length != 2)
            {
                return Binding.DoNothing;
            }

            return Equals(values[0], values[1]) ? Visibility.Visible : Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                   object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
