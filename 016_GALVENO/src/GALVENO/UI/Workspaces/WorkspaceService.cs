/*
 * Keeps named workspaces, each a keyed set of view-model and grid states, in storage and switches
 * the active one. Saving copies the SavedState entries of Current, lets SaveWorkspaceEvent
 * subscribers add theirs and writes the XML. Activating sets Current and publishes
 * RestoreWorkspaceEvent. Two subscribed events walk view-model trees: saving writes each
 * IStatefulAware model's state under an underscore-joined key path, and restoring reads states
 * back by the same keys and gives grid models a GridState. At startup PreloadCurrent loads the
 * named stored workspace or falls back to a system one, and ActivatePreloaded then applies it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IxneDor.Business.Storage;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Logging;
using IxneDor.Monads;
using GALVENO.Services.Core;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;
using GALVENO.UI.Docking;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using Prism.Events;
using SolnoTix.Controls;

namespace GALVENO.UI.Workspaces
{
    public class WorkspaceService : RunnableServiceBase, IWorkspaceService
	{
        public const string DefaultWorkspaceName = @"Default";

        private readonly IEventAggregator _eventAggregator;
		protected ISystemWorkspacesStorage SystemWorkspaces { get; } 
		protected IStorageService StorageService { get; }
		protected ITypeNamesXMLNormalize TypeNamesXmlNormalize { get; } 

		public bool IsSystemPreloaded { get; private set; }
		protected Workspace PreloadedWorkspace { get; private set; }

		public string CurrentWorkspaceName { get; set; }
        public Workspace Current { get; private set; }

		public virtual IEnumerable<string> DefaultSystemWorkspaceNames
		{
			// Yields at most one name, the first system workspace, or nothing when there are none.
			get
			{
				if (SystemWorkspaces.Names.Any())
				{
					yield return SystemWorkspaces.Names.First();
				}
			}
		}

		public bool CurrentIsValidSavedWorkspace
		{
			get
			{
                // Loads from storage on every read. The result is false when the name is empty or
                // Load returns null.
                return !string.IsNullOrEmpty(CurrentWorkspaceName)
                    && Load(CurrentWorkspaceName, Folder) != null;
			}
		}

		protected const FolderType Folder = FolderType.Workspaces;

        /// <summary>
        /// Column tag renames applied to a grid's state on restore, keyed by grid id. Each tuple
        /// maps a stored tag to its replacement.
        /// </summary>
        private readonly GridStateMapping[] _gridStateMappings = new[]
			{
                new GridStateMapping
				    {
					    GridId = "AlertActivityListViewModel",
					    Mapping = new[]
						    {
							    Tuple.Create(@"Date", @"MessageDate"),
							    Tuple.Create(@"Type", @"MessageType"),
							    Tuple.Create(@"Message", @"MessageText")
						    }
				    }
			};

		public WorkspaceService(IEventAggregator eventAggregator, IStorageService storageService, ILogger logger, ISystemWorkspacesStorage systemWorkspaces, ITypeNamesXMLNormalize typeNamesXmlNormalize) : base(logger)
		{
            CurrentWorkspaceName = DefaultWorkspaceName;
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<SaveViewModelStateEvent>().Subscribe(SaveState);
            _eventAggregator.GetEvent<RestoreViewModelStateEvent>().Subscribe(RestoreState);
            StorageService = storageService;
            SystemWorkspaces = systemWorkspaces;
			TypeNamesXmlNormalize = typeNamesXmlNormalize;
		}

        public string[] GetSystemNames()
		{
			return SystemWorkspaces.Names;
		}

		public WorkspaceShortcutBase[] GetWorkspaces()
		{
            var userNames = StorageService.ListFiles(Folder, @"*", namesOnly: true);
			var sysNames = GetSystemNames();
			// A stored name that is also a system name is flagged, and system workspaces with a
			// stored copy are not listed twice. Stored "A","B" and system "B","C" give A, B
			// (flagged), C.
			IEnumerable<WorkspaceShortcutBase> userWorkspaces = userNames.Select(e => new WorkspaceShortcut(e, sysNames.Contains(e)));
			IEnumerable<WorkspaceShortcutBase> systemWorkspaces = sysNames.Except(userNames).Select(e => new SystemWorkspaceShortcut(e));

            return userWorkspaces.Concat(systemWorkspaces).ToArray();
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
			// A stored workspace wins. Otherwise the default system names are tried in order, and
			// ApplyWorkspace switches CurrentWorkspaceName to the one that loads.
			PreloadedWorkspace = Load(CurrentWorkspaceName, Folder);

			if (PreloadedWorkspace != null)
			{
				IsSystemPreloaded = false;
				return;
			}

			Workspace workspace = null;
			foreach (var name in DefaultSystemWorkspaceNames.Where(IsValidSystemWorkspace))
			{
				workspace = ApplyWorkspace(name);
				if (workspace != null)
				{
					break;
				}
			}

			if (workspace == null)
			{
                throw new InvalidOperationException(@"No System Workspaces were found!");
			}

			PreloadedWorkspace = workspace;
			IsSystemPreloaded = true;
        }

		public virtual void ActivatePreloaded()
		{
			// Meant to follow PreloadCurrent. A null preload makes Activate return false and
			// change nothing.
			Activate(PreloadedWorkspace, CurrentWorkspaceName);
			PreloadedWorkspace = null;
		}

		public void SaveCurrentAs(string name)
		{
			Save(GetActive(), name);
			// The name is switched only after the save, so a throwing save leaves the current name
			// unchanged.
			CurrentWorkspaceName = name;
		}

		public void Save(Workspace workspace, string name)
		{
			if (workspace == null)
            {
                return;
            }

			StorageService.SaveText(name, Folder, workspace.ToXml());
			NotifyWorkspaceListChanged();
		}

		public void Clear()
		{
			Current = null;
		}

		public void RestoreCurrent()
		{
			if (!ActivateSaved(CurrentWorkspaceName) && DefaultSystemWorkspaceNames.Any())
			{
				// First throws when none of the default names is a valid system workspace.
				ActivateSystem(DefaultSystemWorkspaceNames.First(IsValidSystemWorkspace));
			}
		}

		/// <summary>
		/// The new file is written before the old one is deleted. If the save fails, the old file
		/// is kept.
		/// </summary>
		public virtual void Rename(string oldWorkspace, string newWorkspace)
		{
			var text = StorageService.LoadText(oldWorkspace, Folder);
			StorageService.SaveText(newWorkspace, Folder, text);
			// Names that differ only in case are treated as the same file here, so the delete is
			// skipped and the text just written is not removed.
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
			return StorageServiceHelper.Load<Workspace>(StorageService, name, folder, TypeNamesXmlNormalize);
		}

        protected Workspace GetActive()
        {
            var stateRepository = new Workspace();

			if (Current != null)
			{
				// Only SavedState entries are carried over. SaveWorkspaceEvent subscribers then
				// add their states to the same new Workspace before it is returned.
				var states = Current.States.Where(state => state.Value is SavedState);
				foreach (var state in states)
				{
					stateRepository.States.Add(state.Key, state.Value);
				}
			}

            _eventAggregator.GetEvent<SaveWorkspaceEvent>().Publish(stateRepository);

			return stateRepository;
        }

		protected void ActivateSystem(string name)
		{
			var workspace = GetSystem(name);
			Activate(workspace, name);
		}

		protected virtual Workspace GetSystem(string name)
		{
			// System workspace text comes from SystemWorkspaces, not the storage folder. Each one
			// is flagged IsSystem, and that flag later sets GridState.InitialLoad.
			var workspace = XmlSerialaizerHelper.ToObject<Workspace>(SystemWorkspaces.GetWorkspaceText(name)); 
			workspace.Do(e => e.IsSystem = true);

			return workspace;
		}

		protected bool ActivateSaved(string name)
		{
			return Activate(Load(name, Folder), name);
		}

        protected bool Activate(Workspace workspace, string name)
        {
			if (workspace == null
				|| name == null)
			{
				return false;
			}

			Logger.Info(@"Activate workspace: {0}", name);
			Application.Current?.MainWindow?.Activate();

			CurrentWorkspaceName = name;

            // Current is assigned before publishing, so models restored in response read their
            // states from the new workspace.
            Current = workspace;
            _eventAggregator.GetEvent<RestoreWorkspaceEvent>().Publish(workspace);

            return true;
        }

        protected void NotifyWorkspaceListChanged()
        {
            _eventAggregator.GetEvent<WorkspaceListChangedEvent>().Publish(null);
        }

        private void SaveState(SaveViewModelStateEventArgs args)
		{
			var workspace = args.Workspace ?? Current;
			args.Models.Foreach(e => SaveState(workspace, e, args.SaveAction, null));
		}

        private void SaveState(Workspace workspace, IViewModelBase model, GetStateAction action, string parentKey)
		{
            // Only when a window closes is the grid state pushed out through SaveGridStateEvent
            // before the model's state is read.
            if (action == GetStateAction.CloseWindow)
            {
	            var gridAware = model as IGridAware;
	            gridAware?.Do(e => _eventAggregator.GetEvent<SaveGridStateEvent>().Publish(e.GridState));
            }

			var key = parentKey;
            var aware = model as IStatefulAware;
			if (aware != null)
			{
				// Keys nest by path: a model keyed "Chart" under parent "Main" is stored as
				// "Main_Chart". A model that is not IStatefulAware passes its parent's key to its
				// children unchanged.
				key = ToKey(key, aware);
				workspace.SetState(key, aware.GetCurrentState(action));
			}

			model.ChildModels.Foreach(childModel => SaveState(workspace, childModel, action, key));
        }

        private static string ToKey(string parentKey, IStatefulAware aware)
        {
            return ToKey(parentKey, aware.Key);
        }

        private static string ToKey(string parentKey, string key)
        {
            return parentKey != null
                ? parentKey + @"_" + key
                : key;
        }

		private static string ToKey(IGridAware gridAware)
		{
            return @"Grid" + gridAware.GridId;
		}

        private void RestoreState(RestoreViewModelStateEventArgs args)
		{
			if (Current == null)
			{
				return;
			}

			var model = args.Model;
			string key = null;
			var aware = model as IStatefulAware;
            if (aware != null)
            {
                // State carried in the args takes precedence over the stored one. The root uses
                // its bare Key, which matches the key SaveState gives a model with no parent.
                var state = args.State ?? Current.GetState(aware.Key);
                key = aware.Key;
                ApplyState(aware, state);
            }

			InitializeGridModel(model as IGridAware, null);
			model.ChildModels.Foreach(childModel => RestoreState(childModel, key, args));
		}

		private void RestoreState(IViewModelBase model, string parentKey, RestoreViewModelStateEventArgs args)
		{
			var aware = model as IStatefulAware;
            var key = parentKey;
			if (aware != null)
			{
				key = ToKey(key, aware);
                // When the args carry a State, that same object is applied to every stateful model
                // in the tree, not only to the root.
                var state = args.State ?? Current.GetState(key);
				ApplyState(aware, state);
			}

			// The grid key is built from parentKey rather than this model's own key. A stateful
			// grid model under "P" therefore keeps its grid state beside its own state, as
			// "P_Grid" followed by its GridId.
			InitializeGridModel(model as IGridAware, parentKey);

			foreach (var childModel in model.ChildModels)
            {
                RestoreState(childModel, key, args);
            }
        }

		private void ApplyState(IStatefulAware statefulAware, object state)
        {
			try
			{
				// A failed restore of one model is logged as a warning, so the rest of the tree
				// still restores.
				statefulAware.RestoreState(state);
			}
			catch (Exception ex)
			{
                Logger.Warning(ex.ToString());
			}
        }

		private void InitializeGridModel(IGridAware model, string parentKey)
		{
			if (model == null || Current == null)
			{
				return;
			}

			var createGridState = false;
            // GridId "Orders" with no parent gives "GridOrders", and under "Main" it gives
            // "Main_GridOrders".
            var key = ToKey(parentKey, ToKey(model));
            
            var gridState = Current.GetState(key) as GridState;
            if (gridState == null)
            {
                gridState = new GridState();
                createGridState = true;
            }

			// Both flags are reset on every restore, including for stored states; system
			// workspaces mark the grid state as an initial load.
			gridState.InitialLoad = Current.IsSystem;
            gridState.NeedAutosizeColumns = !this.IsBasicLayout();

			MapGridState(model.GridId, gridState);
			model.GridState = gridState;

            // A newly created state is stored in Current, so the same object is found under this
            // key on the next restore and is included when the workspace is saved.
            if (createGridState)
            {
                Current.SetState(key, model.GridState);
            }
		}

        private void MapGridState(string gridId, GridState state)
		{
			var mapping = _gridStateMappings.FirstOrDefault(e => e.GridId == gridId);
			if (mapping == null)
            {
                return;
            }

			foreach (var map in mapping.Mapping)
			{
				var sortingState = state.Sorting.FirstOrDefault(e => e.ColumnTag == map.Item1);
				if (sortingState != null)
				{
					sortingState.ColumnTag = map.Item2;
				}

				// A column entry moves to the new tag and keeps the same state object, while a
				// sort entry on the old tag is retagged in place.
				var columnState = state[map.Item1];
				if (columnState != null)
				{
					state.Columns.Remove(map.Item1);
					state.Columns.Add(map.Item2, columnState);
				}
			}
	    }

		private bool IsValidSystemWorkspace(string workspaceName)
		{
			// A name counts only if it is currently a system workspace name, so names from an
			// overridden DefaultSystemWorkspaceNames that are not system workspaces are skipped.
			return !string.IsNullOrEmpty(workspaceName)
			       && SystemWorkspaces.Names.Any(e => e == workspaceName);
		}

		private Workspace ApplyWorkspace(string name)
		{
			var workspace = GetSystem(name);
			if (workspace != null)
			{
				CurrentWorkspaceName = name;
			}

			return workspace;
		}

		private class GridStateMapping
		{
			public string GridId { get; set; }
            public Tuple<string, string>[] Mapping { get; set; }
		}
    }
}
