/*
 * Keeps the current workspace, a keyed set of view model states, and moves it between
 * user-settings files, system workspaces and live view models. Activate sets Current and
 * CurrentWorkspaceName, then publishes RestoreWorkspaceEvent. When RestoreViewModelStateEvent
 * arrives, the service walks the model tree and applies states by key. Saving goes the other way:
 * on SaveViewModelStateEvent the service walks the tree writing each stateful model's state, and
 * GetActive copies those states into a new Workspace that is stored as XML. Save, Rename and
 * Delete publish WorkspaceListChangedEvent after touching storage. PreloadCurrent must run before
 * ActivatePreloaded.
 */
#region using

using System;
using System.Collections;
using System.Linq;
using System.Windows;
using IxneDor.Business.Storage;
using IxneDor.Exceptions;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Logging;
using IxneDor.Monads;
using IxneDor.Storage;
using IxneDor.Collections;
using GALVENO.Services.Core;
using GALVENO.Services.Storage;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls;
using SolnoTix.Controls.Docking;
using SolnoTix.UI.Business.Events;
using Microsoft.Practices.Prism.Events;

#endregion

namespace SolnoTix.UI.Business.WorkSpace
{
    public class WorkspaceService : RunnableServiceBase, IWorkspaceService
    {
        public const string DefaultWorkspaceName = "Default";
        protected const FolderType Folder = FolderType.UserSettings;

        protected readonly IInteractionService InteractionService;
        private readonly IEventAggregator _eventAggregator;
        protected readonly ISystemWorkspacesStorage SystemWorkspaces;
        protected readonly IStorageService StorageService;

        public bool IsSystemPreloaded { get; private set; }
        protected Workspace PreloadedWorkspace { get; private set; }
        public string CurrentWorkspaceName { get; set; }
        public Workspace Current { get; private set; }

        public virtual string DefaultSystemWorkspaceName { get { return DefaultWorkspaceName; } }
        /// <summary>
        /// Loads and parses the file on every read.
        /// </summary>
        public bool CurrentIsValidSavedWorspace { get { return !string.IsNullOrEmpty(CurrentWorkspaceName) && Load(CurrentWorkspaceName, FolderType.UserSettings) != null; } }

        public WorkspaceService(IEventAggregator eventAggregator, IStorageService storageService,
            ILogger logger,
            ISystemWorkspacesStorage systemWorkspaces, IInteractionService interactionService)
            : base(logger)
        {
            if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
            if (storageService == null) throw new ArgumentNullException("storageService");
            // Starts on the Default name, which PreloadCurrent tries to load first.
            CurrentWorkspaceName = DefaultWorkspaceName;
            _eventAggregator = eventAggregator;
            // View model state is written into and read from workspaces through these two
            // subscriptions.
            _eventAggregator.GetEvent<SaveViewModelStateEvent>().Subscribe(SaveState);
            _eventAggregator.GetEvent<RestoreViewModelStateEvent>().Subscribe(RestoreState);

            StorageService = storageService;
            SystemWorkspaces = systemWorkspaces;
            InteractionService = interactionService;

        }

        public bool ValidateName(string name)
        {
            return StorageService.ValidateFileName(name, Folder);
        }

        public virtual void SaveCurrent()
        {
            Save(GetActive(), CurrentWorkspaceName);
        }

        public void PreloadCurrent()
        {
            // Tries the user file first. On a miss, it tries the system workspace named
            // DefaultSystemWorkspaceName and then the one named Default, and ApplyWorkspace
            // switches CurrentWorkspaceName to whichever is found.
            PreloadedWorkspace = Load(CurrentWorkspaceName, Folder);
            if (PreloadedWorkspace != null)
            {
                IsSystemPreloaded = false;
                return;
            }
            PreloadedWorkspace = ApplyWorkspace(DefaultSystemWorkspaceName) ?? ApplyWorkspace(DefaultWorkspaceName);
            // Set to true even when both system lookups return null.
            IsSystemPreloaded = true;
        }

        public virtual void ActivatePreloaded()
        {
            // Activate returns false for a null workspace and leaves Current as it was; the
            // preload is dropped either way.
            Activate(PreloadedWorkspace, CurrentWorkspaceName);
            PreloadedWorkspace = null;
        }

        public void SaveCurrentAs(string name)
        {
            // The name changes only after Save returns, so a save that throws keeps the old
            // CurrentWorkspaceName.
            Save(GetActive(), name);
            CurrentWorkspaceName = name;
        }

        public void Save(Workspace workspace, string name)
        {
            // A null workspace writes nothing and publishes no list change.
            if (workspace == null) return;
            StorageService.SaveText(name, Folder, workspace.ToXml());
            NotifyWorkspaceListChanged();
        }

        public void Clear()
        {
            // With Current null, restore requests are ignored and GetActive starts from an empty
            // workspace.
            Current = null;
        }

        public void RestoreCurrent()
        {
            // Falls back to the system default only when activating the saved file returns false.
            if (!ActivateSaved(CurrentWorkspaceName))
            {
                ActivateSystem(DefaultSystemWorkspaceName);
            }
        }

        public virtual void Rename(string oldWorkspace, string newWorkspace)
        {
            // Order is load, save, delete, so a failure in the save leaves the old file in place.
            var workspace = StorageService.LoadText(oldWorkspace, Folder);
            StorageService.SaveText(newWorkspace, Folder, workspace);
            // The comparison ignores case, so renaming Layout to layout skips the delete and keeps
            // the text just saved under the new name.
            if (!string.Equals(oldWorkspace, newWorkspace, StringComparison.OrdinalIgnoreCase))
            {
                StorageService.DeleteFile(oldWorkspace, Folder);
            }
            NotifyWorkspaceListChanged();
        }

        public virtual void Delete(string name)
        {
            StorageService.DeleteFile(name, Folder);
            NotifyWorkspaceListChanged();
        }

        protected Workspace Load(string name, FolderType folder)
        {
            return StorageService.LoadText(name, folder).ToObject<Workspace>();
        }

        protected Workspace GetActive()
        {
            var res = new Workspace();
            if (Current != null)
            {
                // Only entries whose value is a SavedState are copied from Current; other values
                // stay behind.
                foreach (DictionaryEntry state in Current.States.Cast<DictionaryEntry>().Where(state => state.Value is SavedState))
                {
                    res.States.Add(state.Key, state.Value);
                }
            }
            // Handlers get the new workspace on SaveWorkspaceEvent before it is returned to the
            // caller.
            _eventAggregator.GetEvent<SaveWorkspaceEvent>().Publish(res);
            return res;
        }

        protected void ActivateSystem(string name)
        {
            var workspace = GetSystem(name);
            Activate(workspace, name);
        }

        protected virtual Workspace GetSystem(string name)
        {
            var workspace = SystemWorkspaces.GetWorkspaceText(name).ToObject<Workspace>();
            // Marks the workspace as system; InitializeGridModel copies this flag into each
            // GridState.InitialLoad.
            workspace.Do(e => e.IsSystem = true);
            return workspace;
        }

        protected bool ActivateSaved(string name)
        {
            // Always reads the user-settings folder, which is the same folder as Folder.
            return Activate(Load(name, FolderType.UserSettings), name);
        }

        protected bool Activate(Workspace workspace, string name)
        {
            // Nothing changes when either argument is null, and the false result lets
            // RestoreCurrent fall back.
            if (workspace == null || name == null)
            {
                return false;
            }
            Logger.Info("Activate workspace: {0}", name);
            Application.Current.With(e => e.MainWindow).Do(e => e.Activate());
            // Name and Current are set before publishing, so restore handlers that run during the
            // publish already see the new Current.
            CurrentWorkspaceName = name;
            Current = workspace;
            _eventAggregator.GetEvent<RestoreWorkspaceEvent>().Publish(workspace);
            return true;
        }
        
        protected void NotifyWorkspaceListChanged()
        {
            _eventAggregator.GetEvent<WorkspaceListChangedEvent>().Publish(null);
        }

        private void SaveState(SaveViewModelStateEventArgs obj)
        {
            // Falls back to Current when the event names no workspace.
            var workspace = obj.Workspace ?? Current;
            obj.Models.Foreach(e => SaveState(workspace, e, obj.SaveAcion, null));
        }

        private void SaveState(Workspace workspace, IViewModelBase model, GetStateAcion acion, string parentKey)
        {
            // Grid state is published only on window close; workspace saves skip it.
            if (acion == GetStateAcion.CloseWindow)
            {
                var gridAware = model as IGridAware;
                if (gridAware != null)
                {
                    _eventAggregator.GetEvent<SaveGridStateEvent>().Publish(gridAware.GridState);
                }
            }
            // A model that is not stateful adds no key segment, so its children use the parent's
            // key.
            var key = parentKey;
            var statefulModel = model as IStatefulAware;
            if (statefulModel != null)
            {
                // For example, parent key Main and child Key Orders give Main_Orders.
                key = ToKey(key, statefulModel);
                workspace.SetState(key, statefulModel.GetCurrentState(acion));
            }
            model.ChildModels.Foreach(childModel => SaveState(workspace, childModel, acion, key));
        }

        private static string ToKey(string parentKey, IStatefulAware aware)
        {
            return ToKey(parentKey, aware.Key);
        }

        private static string ToKey(string parentKey, string key)
        {
            // A null parent yields the bare key, so top-level models are stored under their own
            // Key.
            return parentKey == null ? key : string.Format("{0}_{1}", parentKey, key);
        }

        private static string ToKey(IGridAware gridAware)
        {
            // A grid with GridId 7 becomes Grid7, stored under parent Main as Main_Grid7.
            return string.Format("Grid{0}", gridAware.GridId);
        }

        private void RestoreState(RestoreViewModelStateEventArgs obj)
        {
            // Nothing is restored before a workspace is activated or after Clear.
            if (Current == null) return;
            var model = obj.Model;
            string key = null;
            var statefulModel = model as IStatefulAware;
            if (statefulModel != null)
            {
                // State carried by the event wins over the stored one; the top model looks up its
                // bare Key.
                var state = obj.State ?? Current.GetState(statefulModel.Key);
                key = statefulModel.Key;
                ApplyState(statefulModel, state);
            }
            // The top model's grid key has no parent prefix, only Grid plus its GridId.
            InitializeGridModel(model as IGridAware, null);
            model.ChildModels.Foreach(childModel => RestoreState(childModel, key));
        }

        private void RestoreState(IViewModelBase model, string parentKey)
        {
            var statefulModel = model as IStatefulAware;
            var key = parentKey;
            if (statefulModel != null)
            {
                key = ToKey(key, statefulModel);
                ApplyState(statefulModel, Current.GetState(key));
            }
            // Grid keys use the parent's key, not this model's: a stateful grid model Orders under
            // Main reads its state at Main_Orders but its grid at Main_Grid7.
            InitializeGridModel(model as IGridAware, parentKey);
            foreach (var childModel in model.ChildModels)
            {
                RestoreState(childModel, key);
            }
        }

        private void ApplyState(IStatefulAware statefulAware, object state)
        {
            // A failing restore is logged as a warning, so the remaining models are still
            // restored.
            try
            {
                statefulAware.RestoreState(state);
            }
            catch (Exception ex)
            {
                Logger.Warning(ex.ToString());
            }
        }

        private void InitializeGridModel(IGridAware model, string parentKey)
        {
            if (model == null || Current == null) return;
            var isNew = false;
            var key = ToKey(parentKey, ToKey(model));
            var gridState = Current.GetState(key) as GridState;
            // A missing or non-GridState entry gets a fresh GridState, which is stored back so
            // later lookups return the same instance.
            if (gridState == null)
            {
                gridState = new GridState();
                isNew = true;
            }
            // Set on every initialization from the active workspace's IsSystem flag.
            gridState.InitialLoad = Current.IsSystem;
            model.GridState = gridState;
            if (isNew)
            {
                Current.SetState(key, model.GridState);
            }
        }

        private Workspace ApplyWorkspace(string name)
        {
            // Looks up the system workspace and renames the current one; it does not activate it.
            var workspace = GetSystem(name);
            if (workspace != null)
            {
                CurrentWorkspaceName = name;
            }
            return workspace;
        }
    }
}
