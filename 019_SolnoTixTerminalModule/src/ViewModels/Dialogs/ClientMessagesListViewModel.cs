/*
 * Shows a non-modal list of client messages that other parts of the program add to Items. Messages
 * flagged IsMandatory block closing and turn the dialog modal while any remain. A
 * RemoveClientMessageEvent, handled on the UI thread, removes a message from the list. Each
 * collection change recomputes modality and the CanClose and HasItems bindings. It can also close
 * the dialog once the list empties. OnClose detaches the collection handler and the event
 * subscription.
 */
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Business.ClientMessages;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;
using System;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class ClientMessagesListViewModel : DialogViewModel
    {
        internal const string ClientMessagesTitleKey = "ClientMessages_Title";

        private readonly IEventAggregator _eventAggregator;

        protected override string KeyTitle
        {
            get { return ClientMessagesTitleKey; }
        }

        public ObservableCollectionEx<IClientMessage> Items
        {
            get;
        }

        /// <summary>
        /// For example, with one mandatory and one optional message this is false. After the
        /// mandatory one is removed it becomes true.
        /// </summary>
        public bool CanClose
        {
            get { return !Items.Any(i => i.IsMandatory); }
        }

        /// <summary>
        /// When true, the dialog closes itself with DialogResult false once the last item is
        /// removed.
        /// </summary>
        public bool AutoCloseOnEmptyItems { get; set; }

        public bool HasItems => Items.Count > 0;

        public override ViewType ViewType
        {
            get { return TerminalDialogViews.ClientMessagesList; }
        }

        public ClientMessagesListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator) : base(localizationRegistry)
        {
            _eventAggregator = eventAggregator;
            Items = new ObservableCollectionEx<IClientMessage>();
            Items.CollectionChanged += ItemsOnCollectionChanged;
            IsModal = false;
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Subscribe(OnRemoveClientMessageEvent, ThreadOption.UIThread);
        }

        public override void OnClose()
        {
            Items.CollectionChanged -= ItemsOnCollectionChanged;
            _eventAggregator.GetEvent<RemoveClientMessageEvent>().Unsubscribe(OnRemoveClientMessageEvent);
        }

        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // Modality follows the mandatory messages: the dialog becomes modal while any
            // mandatory message is listed and non-modal again when none are.
            IsModal = !CanClose;
            if (Items.Count == 0 && AutoCloseOnEmptyItems)
            {
                DialogResult = false;
            }
            OnPropertyChanged(() => CanClose, () => HasItems);
        }

        private void OnRemoveClientMessageEvent(IClientMessage message)
        {
            // Removing a message not in the list changes nothing, so no CollectionChanged handling
            // follows.
            Items.Remove(message);
        }
    }
}
