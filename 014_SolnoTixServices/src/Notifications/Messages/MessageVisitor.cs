/*
 * Turns each concrete message type into display text by double dispatch: a message's Accept calls
 * the matching Visit method here, which hands the message to the builder for its family or reads a
 * field directly. Open-type messages go to the open builder, close and delete messages to the
 * close builder, managed trades to the managed builder, knockout messages to the knockout builder,
 * and master trades to the master builder. The master builder receives this visitor back to render
 * the child messages. TitleVisitor keeps the same routing but swaps the error and red-card cases
 * for shorter title text.
 */
using IxneDor;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Notifications.Messages.Builders;
using System;

namespace SolnoTix.Services.Notifications.Messages
{
    /// <summary>
    /// The builders are injected once and kept for the visitor's lifetime. The master and red-card
    /// builders are protected properties so TitleVisitor can call other methods on them.
    /// </summary>
    public class MessageVisitor : MessageBuilder, IMessageVisitor
    {
        private readonly ICloseMessageBuilder _closeMessageBuilder;
        private readonly IOpenMessageBuilder _openMessageBuilder;
        private readonly IManagedTradeMessageBuilder _managedTradeMessageBuilder;
        private readonly IKnockoutMessageBuilder _knockoutMessageBuilder;
        protected IMasterTradeMessageBuilder MasterTradeMessageBuilder { get; }
        protected IRedCardMessageBuilder RedCardMessageBuilder { get; }

        public MessageVisitor(
            ITraderLocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IRedCardMessageBuilder redCardMessageBuilder,
            ICloseMessageBuilder closeMessageBuilder,
            IOpenMessageBuilder openMessageBuilder,
            IManagedTradeMessageBuilder managedTradeMessageBuilder,
            IMasterTradeMessageBuilder masterTradeMessageBuilder,
			IKnockoutMessageBuilder knockoutMessageBuilder)
            : base(localizationRegistry, dataFormatter)
        {
            RedCardMessageBuilder = redCardMessageBuilder;
            _closeMessageBuilder = closeMessageBuilder;
            _openMessageBuilder = openMessageBuilder;
            _managedTradeMessageBuilder = managedTradeMessageBuilder;
            MasterTradeMessageBuilder = masterTradeMessageBuilder;
			_knockoutMessageBuilder = knockoutMessageBuilder;
        }

        /// <summary>
        /// Algorithm messages already carry their final text, so it is returned unchanged.
        /// </summary>
        public virtual string VisitAlgorithmMessage(AlgorithmMessage message)
        {
            return message.Text;
        }
        /// <summary>
        /// Cancel, close, new and update managed trades all share the managed builder, which adds
        /// the account line above the open-message text.
        /// </summary>
        public virtual string VisitCancelManagedTradeMessage(CancelManagedTradeMessage message)
        {
            return _managedTradeMessageBuilder.Build(message);
        }
        /// <summary>
        /// Passing this visitor lets the master builder render each accepted and rejected child
        /// with the same routing. Inside TitleVisitor, this means the children also get the title
        /// overrides.
        /// </summary>
        public virtual string VisitCancelMasterTradeMessage(CancelMasterTradeMessage message)
        {
            return MasterTradeMessageBuilder.Build(message, this);
        }
        public virtual string VisitCloseManagedTradeMessage(CloseManagedTradeMessage message)
        {
            return _managedTradeMessageBuilder.Build(message);
        }
        public virtual string VisitCloseMasterTradeMessage(CloseMasterTradeMessage message)
        {
            return MasterTradeMessageBuilder.Build(message, this);
        }
        public virtual string VisitCloseTradeMessage(CloseTradeMessage message)
        {
            return _closeMessageBuilder.Build(message);
        }
        /// <summary>
        /// Deleted orders use the same close builder as closed trades and differ only in their
        /// title key.
        /// </summary>
        public virtual string VisitDeleteOrderMessage(DeleteOrderMessage message)
        {
            return _closeMessageBuilder.Build(message);
        }
        /// <summary>
        /// Error must be set, because a null Error throws NullReferenceException here.
        /// </summary>
        public virtual string VisitErrorMessage(ErrorMessage message)
        {
            return message.Error.BuildDetails();
        }
        public virtual string VisitManagedRedCardMessage(ManagedRedCardMessage message)
        {
            // With Account null, only the red-card text is returned. Otherwise, for display name
            // Alpha, the result is "Alpha", a newline, then the text. The call goes through the
            // virtual VisitRedCardMessage, so an override of that method also changes this result.
            return (message.Account == null ? string.Empty : message.Account.DisplayName + Environment.NewLine) + VisitRedCardMessage(message);
        }
        public virtual string VisitNewManagedTradeMessage(NewManagedTradeMessage message)
        {
            return _managedTradeMessageBuilder.Build(message);
        }
        public virtual string VisitNewMasterTradeMessage(NewMasterTradeMessage message)
        {
            return MasterTradeMessageBuilder.Build(message, this);
        }
        /// <summary>
        /// New and updated orders and trades all go to the open builder and differ only in their
        /// title keys.
        /// </summary>
        public virtual string VisitNewOrderMessage(NewOrderMessage message)
        {
            return _openMessageBuilder.Build(message);
        }
        public virtual string VisitNewTradeMessage(NewTradeMessage message)
        {
            return _openMessageBuilder.Build(message);
        }

		/// <summary>
		/// The knockout methods are not virtual, so TitleVisitor cannot override them, and a
		/// knockout message gives the same text through either visitor.
		/// </summary>
		public string VisitKnockoutNewTradeMessage(KnockoutNewTradeMessage message)
		{
			return _knockoutMessageBuilder.Build(message);
		}

		public string VisitKnockoutNewOrderMessage(KnockoutNewOrderMessage message)
		{
			return _knockoutMessageBuilder.Build(message);
		}

		public string VisitKnockoutDeleteOrderMessage(KnockoutDeleteOrderMessage message)
		{
			return _knockoutMessageBuilder.Build(message);
		}

		public string VisitKnockoutCloseTradeMessage(KnockoutCloseTradeMessage message)
		{
			return _knockoutMessageBuilder.Build(message);
		}

		public string VisitKnockoutUpdateOrderMessage(KnockoutUpdateOrderMessage message)
		{
			return _knockoutMessageBuilder.Build(message);
		}

		public string VisitKnockoutUpdateTradeMessage(KnockoutUpdateTradeMessage message)
		{
			return _knockoutMessageBuilder.Build(message);
		}

        /// <summary>
        /// Returns only the localized OrderStatusReason lookup text for the reason id, with no
        /// market or order details.
        /// </summary>
        public virtual string VisitOrderDeclinedMessage(OrderDeclinedMessage message)
        {
            return GetLookupText(SystemLookupType.OrderStatusReason, message.ReasonId);
        }
        /// <summary>
        /// The red-card text comes wholly from the red-card builder's BuildMessage.
        /// </summary>
        public virtual string VisitRedCardMessage(RedCardMessage message)
        {
            return RedCardMessageBuilder.BuildMessage(message);
        }
        public virtual string VisitUpdateManagedTradeMessage(UpdateManagedTradeMessage message)
        {
            return _managedTradeMessageBuilder.Build(message);
        }
        public virtual string VisitUpdateMasterTradeMessage(UpdateMasterTradeMessage message)
        {
            return MasterTradeMessageBuilder.Build(message, this);
        }
        public virtual string VisitUpdateOrderMessage(UpdateOrderMessage message)
        {
            return _openMessageBuilder.Build(message);
        }
        public virtual string VisitUpdateTradeMessage(UpdateTradeMessage message)
        {
            return _openMessageBuilder.Build(message);
        }
    }

    /// <summary>
    /// Visitor that yields short titles. It inherits every route but overrides the error, red-card
    /// and managed red-card cases so they produce title text instead of the full message.
    /// </summary>
    public class TitleVisitor : MessageVisitor
    {
        public TitleVisitor(
            ITraderLocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IRedCardMessageBuilder redCardMessageBuilder,
            ICloseMessageBuilder closeMessageBuilder,
            IOpenMessageBuilder openMessageBuilder,
            IManagedTradeMessageBuilder managedTradeMessageBuilder,
            IMasterTradeMessageBuilder masterTradeMessageBuilder,
            IKnockoutMessageBuilder knockoutMessageBuilder)
            : base(
                localizationRegistry,
                dataFormatter,
                redCardMessageBuilder,
                closeMessageBuilder,
                openMessageBuilder,
                managedTradeMessageBuilder,
                masterTradeMessageBuilder,
                knockoutMessageBuilder)
        { }

        /// <summary>
        /// Uses BuildMessage with the localization registry in place of the full BuildDetails text.
        /// </summary>
        public override string VisitErrorMessage(ErrorMessage message)
        {
			return message.Error.BuildMessage(LocalizationRegistry);
        }
        public override string VisitRedCardMessage(RedCardMessage message)
        {
            return RedCardMessageBuilder.BuildTitle(message);
        }
        /// <summary>
        /// Uses the same account prefix as the base version, followed by the red-card title instead
        /// of the full red-card text.
        /// </summary>
        public override string VisitManagedRedCardMessage(ManagedRedCardMessage message)
        {
            return (message.Account == null ? string.Empty : message.Account.DisplayName + Environment.NewLine) + RedCardMessageBuilder.BuildTitle(message);
        }
    }
}
