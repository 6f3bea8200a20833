/*
 * Holds a grid's list of message rows and offers clear, save and copy commands over it, each
 * enabled only while the list has at least one row. The constructor rejects null dependencies,
 * creates the collection, ties its change event to command re-evaluation, and subscribes to
 * session-status and global-settings events on the UI thread; OnClose removes both subscriptions.
 * Copy and save share BuildMessagesText, and save hands a callback to the interaction service that
 * writes the text through the injected file system. Language and settings changes make every row
 * refresh its displayed fields.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using SolnoTix.Controls.Commands;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.UI.Business.Interaction;
using SolnoTix.UI.ViewModels;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;
using IxneDor.Business.Events;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    /// <summary>
    /// TView is the row type held in Messages; TState is the grid state passed to the base and
    /// needs a parameterless constructor.
    /// </summary>
    public abstract class MessageListViewModelBase<TView, TState> : StatefulGridViewModel<TState>
        where TView : ListItemViewModel
        where TState : class, new()
    {
        /// <summary>
        /// Fixed size returned by the Width and Height overrides below, in the same units the base
        /// view model uses.
        /// </summary>
        private const double DefaultWidth = 700;
        private const double DefaultHeight = 500;

        protected readonly ITerminalMessageVisitor TerminalMessageVisitor;
        protected readonly IInteractionService InteractionService;
        private readonly IFileSystem _fileSystem;

        public ObservableCollectionEx<TView> Messages { get; private set; }

        public override double Width
        {
            get { return DefaultWidth; }
        }

        public override double Height
        {
            get { return DefaultHeight; }
        }

        public IDelegateCommand ClearMessagesCommand { get; private set; }
        public IDelegateCommand SaveMessagesCommand { get; private set; }
        public IDelegateCommand CopyMessagesCommand { get; private set; }

        protected MessageListViewModelBase(
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            [NotNull] ITerminalMessageVisitor terminalMessageVisitor,
            IInteractionService interactionService,
            IFileSystem fileSystem) : base(localizationRegistry, eventAggregator)
        {
            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (terminalMessageVisitor == null)
            {
                throw new ArgumentNullException("terminalMessageVisitor");
            }

            if (interactionService == null)
            {
                throw new ArgumentNullException("interactionService");
            }

            if (fileSystem == null)
            {
                throw new ArgumentNullException("fileSystem");
            }

            _fileSystem = fileSystem;
            TerminalMessageVisitor = terminalMessageVisitor;
            InteractionService = interactionService;
            Messages = new ObservableCollectionEx<TView>();
            // Every add, remove or clear re-evaluates the three commands, so the first added row
            // enables them and emptying the list disables them.
            Messages.CollectionChanged += OnMessagesCollectionChanged;

            // All three commands share CanItemsCommand, so they are always enabled or disabled
            // together.
            ClearMessagesCommand = new DelegateCommandEx(OnClearMessages, CanItemsCommand);
            SaveMessagesCommand = new DelegateCommandEx(OnSaveMessages, CanItemsCommand);
            CopyMessagesCommand = new DelegateCommandEx(OnCopyMessages, CanItemsCommand);
            // ThreadOption.UIThread makes both handlers run on the UI thread, where Messages and
            // the bound view can be touched.
            eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.UIThread);
            eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChangedEvent, ThreadOption.UIThread);
        }

        /// <summary>
        /// Example: with 0 rows this returns false and clear, save and copy are disabled; with 1 or
        /// more rows they are enabled.
        /// </summary>
        private bool CanItemsCommand()
        {
            return Messages.Count > 0;
        }

        protected void OnCopyMessages()
        {
            InteractionService.SetClipboardText(BuildMessagesText());
        }

        protected void OnSaveMessages()
        {
            // The dialog receives SaveMessagestToFile as a callback, so the text is built from the
            // rows present when a path is chosen, not when the dialog opens.
            InteractionService.ShowSaveTextDialog(SaveMessagestToFile);
        }

        protected virtual void OnClearMessages()
        {
            Messages.Clear();
            RaiseCanExecuteCommands();
        }

        /// <summary>
        /// Overrides should call this base version, or command availability stops following the
        /// list.
        /// </summary>
        protected virtual void OnMessagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCanExecuteCommands();
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs ars)
        {
            // Only a disconnect empties the list; any other status keeps the messages but still
            // re-evaluates the commands.
            if (ars.NewStatus == SessionStatus.Disconnected)
            {
                Messages.Clear();
            }

            RaiseCanExecuteCommands();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            // The base handles the language change first, then each row rebuilds its localized
            // text.
            Messages.ForEach(p => p.RefreshFields());
        }

        protected virtual void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            Messages.ForEach(p => p.RefreshFields());
        }

        public override void OnClose()
        {
            // Both subscriptions are removed before base close so later session or settings events
            // no longer reach this instance.
            EventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChangedEvent);
            base.OnClose();
        }

        protected void RaiseCanExecuteCommands()
        {
            ClearMessagesCommand.RaiseCanExecuteChanged();
            CopyMessagesCommand.RaiseCanExecuteChanged();
            SaveMessagesCommand.RaiseCanExecuteChanged();
        }

        private void SaveMessagestToFile(string path)
        {
            // WriteAllText replaces any existing file at path with the current text.
            _fileSystem.File.WriteAllText(path, BuildMessagesText());
        }

        private string BuildMessagesText()
        {
            string newLine = Environment.NewLine;
            // Example: rows whose ToString gives "A" and "B" produce "A" + newline + "B" with no
            // trailing newline; an empty list yields an empty string.
            return string.Join(newLine, Messages.Select(p => p.ToString()).ToArray());
        }
    }
}
