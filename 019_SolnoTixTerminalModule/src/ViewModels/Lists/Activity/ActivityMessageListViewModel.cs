/*
 * Base for activity message lists. A subclass supplies the stored messages through GetData, and
 * FillMessages wraps each one in a fresh row model from the injected factory and loads the rows
 * into Items. Live additions arrive through OnActivityChanged, and an ActivityListsReloadedEvent
 * refills the whole list on the UI thread. Every change to Items re-marks the newest rows, and the
 * details command opens a dialog for the selected row. OnClose must run to drop the reload
 * subscription taken in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Workspaces;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Views;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Activity
{
    public abstract class ActivityMessageListViewModel : MessageListViewModelBase<ActivityMessageViewModel>
    {
        /// <summary>
        /// The factory is called once per message, so each row gets its own view model instance.
        /// </summary>
        private readonly Func<ActivityMessageViewModel> _getActivityMessageViewModel;

        public IDelegateCommand ShowDetailsCommand { get; private set; }

        protected abstract IEnumerable<Message> GetData();

        protected ActivityMessageListViewModel(IEventAggregator eventAggregator, ITerminalMessageVisitor terminalMessageVisitor, IInteractionService interactionService, 
            ILocalizationRegistry localizationRegistry, IFileSystem fileSystem, IGridAware gridAware,
            Func<ActivityMessageViewModel> getActivityMessageViewModel)
            : base(localizationRegistry, eventAggregator, terminalMessageVisitor, interactionService, fileSystem, gridAware)
        {
            _getActivityMessageViewModel = getActivityMessageViewModel;
            ShowDetailsCommand = new DelegateCommandEx(OnShowDetailsExecuted);

            // The event is delivered on the UI thread because the handler changes Items, which the
            // grid shows.
            EventAggregator.GetEvent<ActivityListsReloadedEvent>().Subscribe(OnActivityListsReloaded, ThreadOption.UIThread);
        }

        protected void FillMessages()
            => Items.Fill(GetData().Select(CreateMessageModel));

        private void OnActivityListsReloaded(object obj)
        {
            FillMessages();
        }

        private void OnShowDetailsExecuted()
        {
            if (SelectedItem == null) return;
            InteractionService.ShowDialog<ActivityDetailsView, ActivityDetailsViewModel>(model =>
            {
                model.EventDate = SelectedItem.Message.Date;
                // The dialog text comes from the list's own visitor, while the row text uses the
                // title visitor injected into ActivityMessageViewModel, so the two texts can
                // differ.
                model.Message = SelectedItem.Message.Accept(TerminalMessageVisitor);
                model.MessageTypeName = SelectedItem.MessageTypeName;
            });
        }

        /// <summary>
        /// This is virtual so a subclass can cap the list; this version adds with no limit.
        /// </summary>
        protected virtual void OnActivityChanged(Message message) => Items.Add(CreateMessageModel(message));

        protected override void OnItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsCollectionChanged(sender, e);
            if (Items.IsEmpty())
                return;

            // Every row whose date equals the newest date is flagged, so ties all count: dates
            // 10:00, 10:05 and 10:05 mark the last two rows and clear the first.
            var lastDate = Items.Max(m => m.MessageDate);
            Items.ForEach(m => m.LastAdded = m.MessageDate == lastDate);
        }

        public override void OnClose()
        {
            base.OnClose();
            EventAggregator.GetEvent<ActivityListsReloadedEvent>().Unsubscribe(OnActivityListsReloaded);
        }

        protected ActivityMessageViewModel CreateMessageModel(Message message)
        {
            var messageModel = _getActivityMessageViewModel();
            // Message is the only value the list hands to the new row.
            messageModel.Message = message;
            return messageModel;
        }
    }
}
