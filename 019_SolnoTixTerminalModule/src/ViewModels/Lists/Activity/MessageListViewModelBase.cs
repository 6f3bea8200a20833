/*
 * Generic base for message grids. It holds the rows in Items and offers clear, save and copy
 * commands that are enabled only while the list has items. Save and copy both render every row
 * with its ToString and join the lines with newlines, writing the text either to a file chosen in
 * a dialog or to the clipboard. It listens for session status and global settings changes on the
 * UI thread, emptying the list when a login starts and passing a settings change to each row.
 * OnClose unsubscribes both handlers before handing over to the base.
 */
using System;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;
using SolnoTix.Controls.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Notifications;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    public abstract class MessageListViewModelBase<TView> : ListViewModel<TView>
        where TView : MessageViewModel
    {
        /// <summary>
        /// The file system is used only to write the saved text file.
        /// </summary>
        private readonly IFileSystem _fileSystem;

        protected ITerminalMessageVisitor TerminalMessageVisitor { get; }
        protected IInteractionService InteractionService { get; }

        public IGridAware Grid { get; }
        public IDelegateCommand ClearMessagesCommand { get; }
        public IDelegateCommand SaveMessagesCommand { get; }
        public IDelegateCommand CopyMessagesCommand { get; }

        protected MessageListViewModelBase(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IInteractionService interactionService,
            IFileSystem fileSystem,
            IGridAware grid)
            : base(localizationRegistry, eventAggregator)
        {
            // The visitor, interaction service and file system are checked for null here; the grid
            // model is handed to AddChild.
            if (terminalMessageVisitor == null) throw new ArgumentNullException(nameof(terminalMessageVisitor));
            if (interactionService == null) throw new ArgumentNullException(nameof(interactionService));
            if (fileSystem == null) throw new ArgumentNullException(nameof(fileSystem));
            Grid = AddChild(grid);
            _fileSystem = fileSystem;
            TerminalMessageVisitor = terminalMessageVisitor;
            InteractionService = interactionService;

            // All three commands share CanItemsCommand, so RaiseCanExecuteCommands refreshes them
            // together.
            ClearMessagesCommand = new DelegateCommandEx(OnClearMessages, CanItemsCommand);
            SaveMessagesCommand = new DelegateCommandEx(OnSaveMessages, CanItemsCommand);
            CopyMessagesCommand = new DelegateCommandEx(OnCopyMessages, CanItemsCommand);

            // Session status
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);

            eventAggregator.GetEvent<IxneDor.Business.Events.GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChangedEvent, ThreadOption.UIThread);
        }

        private bool CanItemsCommand() => HasItems;

        private void OnCopyMessages()
            => InteractionService.SetClipboardText(BuildMessagesText());

        /// <summary>
        /// The dialog calls back with the chosen path, and the text is built at that moment, so it
        /// reflects the rows present when the file is written.
        /// </summary>
        private void OnSaveMessages()
            => InteractionService.ShowSaveTextDialog(SaveMessagestToFile);

        protected virtual void OnClearMessages()
        {
            Items.Clear();
            // The commands are refreshed explicitly after Clear, and the collection-changed
            // handler also refreshes them.
            RaiseCanExecuteCommands();
        }

        protected override void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);
            RaiseCanExecuteCommands();
            // This is the same newest-date marking as in the activity list: every row tied on the
            // latest date gets LastAdded true, and the rest get false.
            if (Items.IsNotEmpty())
            {
                var lastDate = Items.Max(m => m.MessageDate);
                Items.ForEach(m => m.LastAdded = m.MessageDate == lastDate);
            }
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs ars)
        {
            // Only a starting login empties the list, but the commands are re-evaluated on every
            // status change.
            if (ars.NewStatus == SessionStatus.LoginInProgress) Items.Clear();
            RaiseCanExecuteCommands();
        }

        protected virtual void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            // Every row must implement ILocalizationDepended, because the cast throws
            // InvalidCastException for a row that does not.
            Items.ForEach(p => ((ILocalizationDepended)p).OnLocalizationChangedEvent(obj));
        }

        public override void OnClose()
        {
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
            EventAggregator.GetEvent<IxneDor.Business.Events.GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChangedEvent);
            base.OnClose();
        }

        protected void RaiseCanExecuteCommands()
        {
            ClearMessagesCommand.RaiseCanExecuteChanged();
            CopyMessagesCommand.RaiseCanExecuteChanged();
            SaveMessagesCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The order of rows in Items is the order of lines in the output.
        /// </summary>
        private string BuildMessagesText() => Items.Select(p => p.ToString()).Join(Environment.NewLine);

        private void SaveMessagestToFile(string path) => _fileSystem.File.WriteAllText(path, BuildMessagesText());
    }
}
