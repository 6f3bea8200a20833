/*
 * Plays configured sounds when application events arrive through the Prism event aggregator. It
 * covers login, stop/limit order placement, change and removal, streamer disconnect and reconnect,
 * alerts, and trading messages for new trades, closed trades and errors. Start subscribes handlers
 * to six events, and Stop (which Dispose also calls) unsubscribes the same handlers; no sound
 * plays until Start has run. Sound paths are read from the global sound settings on every event,
 * so a settings change applies to the next event. A null path means that case is silent, except
 * for alerts, whose path goes straight to the sound service.
 */
using IxneDor.Interfaces;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.Business.Sound;
using Prism.Events;
using StreamerAction = SolnoTix.Services.Streaming.Events.StreamerAction;
using StopLimitOrderChangedEvent = SolnoTix.Services.Events.StopLimitOrderChangedEvent;

namespace SolnoTix.TerminalModule.Business.Sound
{
    public class NotificationsSoundPlayer : IRunnable
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ISoundService _soundService;
        private readonly IPropertyRegistry _propertyRegistry;
        /// <summary>
        /// Holds the last streamer action that was handled. It is null until the first event
        /// arrives, so the first action always plays a sound. Stop does not reset it.
        /// </summary>
        private StreamerAction? _lastStreamerAction;

        public NotificationsSoundPlayer(IEventAggregator eventAggregator, ISoundService soundService, IPropertyRegistry propertyRegistry)
        {
            _eventAggregator = eventAggregator;
            _soundService = soundService;
            _propertyRegistry = propertyRegistry;
        }

        #region IRunnable Members

        /// <summary>
        /// Dispose only unsubscribes the handlers; it does nothing with the injected services.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        #endregion

        public void Start()
        {
            _eventAggregator.GetEvent<AlertActivityChangedEvent>().Subscribe(OnAlertActivityChanged);
            // Both alert events route to the same handler, which plays the path carried by the
            // alert message.
            _eventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>().Subscribe(OnAlertActivityChanged);
            _eventAggregator.GetEvent<TradingActivityChangedEvent>().Subscribe(OnTradingActivityChanged);
            _eventAggregator.GetEvent<StopLimitOrderChangedEvent>().Subscribe(OnStopLimitOrderChanged);
            _eventAggregator.GetEvent<StreamerActionEvent>().Subscribe(OnStreamerActionEvent);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<StopLimitOrderChangedEvent>().Unsubscribe(OnStopLimitOrderChanged);
            _eventAggregator.GetEvent<AlertActivityChangedEvent>().Unsubscribe(OnAlertActivityChanged);
            _eventAggregator.GetEvent<TradingSystemAlertActivityChangedEvent>().Unsubscribe(OnAlertActivityChanged);
            _eventAggregator.GetEvent<TradingActivityChangedEvent>().Unsubscribe(OnTradingActivityChanged);
            _eventAggregator.GetEvent<StreamerActionEvent>().Unsubscribe(OnStreamerActionEvent);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            // Only a change into LoggedIn plays a sound; every other status is silent.
            if (args.NewStatus != SolnoTix.Services.SessionManagement.SessionStatus.LoggedIn)
                return;

            var sound = _propertyRegistry.Properties.GlobalSettings.Sounds.Login;
            if (sound != null)
            {
                _soundService.Play(sound, true);
            }
        }

        internal void OnStopLimitOrderChanged(StopLimitOrderChangeEventArgs args)
        {
            var sounds = _propertyRegistry.Properties.GlobalSettings.Sounds;
            // The lookup has two steps: first choose the sound model for the order kind, then
            // choose the path for the action. For example, an attached buy Stop that is Modified
            // plays EntryStopBuyOrder.Change.
            var sound = GetSound(args.ActionType, GetOrderSoundModel(args, sounds));
            if (sound != null)
            {
                _soundService.Play(sound, true);
            }
        }

        private void OnStreamerActionEvent(StreamerAction action)
        {
            // Repeats are suppressed. Disconnect, Disconnect, Reconnect plays two sounds, not
            // three.
            if (_lastStreamerAction == action)
            {
                return;
            }
            _lastStreamerAction = action;

            var sounds = _propertyRegistry.Properties.GlobalSettings.Sounds;
            // Any action other than Disconnect plays the reconnection sound.
            var sound = action == StreamerAction.Disconnect ? sounds.Disconnection : sounds.Reconnection;
            if (sound != null)
            {
                _soundService.Play(sound, true);
            }
        }

        private void OnAlertActivityChanged(AlertMessage alert)
        {
            // The alert's path is passed as is, with no null check at this point.
            _soundService.Play(alert.SoundFilePath, true);
        }

        private void OnTradingActivityChanged(Message message)
        {
            if (message == null)
            {
                return;
            }
            var sound = GetSound(message);
            if (sound != null)
            {
                _soundService.Play(sound, true);
            }
        }

        /// <summary>
        /// Attached orders get a model that depends on direction (entry buy or sell). Standalone
        /// orders ignore direction. Order types other than Stop and Limit return null, which
        /// GetSound turns into silence.
        /// </summary>
        private static TerminalModule.ViewModels.Properties.Helpers.OrderSoundModel GetOrderSoundModel(
            StopLimitOrderChangeEventArgs args, TerminalModule.ViewModels.Properties.Helpers.SoundPropertyModel model)
        {
            if (args.IsAttachedOrder)
            {
                switch (args.OrderType)
                {
                    case OrderType.Stop:
                        return args.IsBuy ? model.EntryStopBuyOrder : model.EntryStopSellOrder;
                    case OrderType.Limit:
                        return args.IsBuy ? model.EntryLimitBuyOrder : model.EntryLimitSellOrder;
                }
            }
            else
            {
                switch (args.OrderType)
                {
                    case OrderType.Stop:
                        return model.StopOrder;
                    case OrderType.Limit:
                        return model.LimitOrder;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps Placed, Modified and Removed to Place, Change and Remove. A null model or any other
        /// action type returns null.
        /// </summary>
        private static string GetSound(StopLimitOrderActionType actionType, TerminalModule.ViewModels.Properties.Helpers.OrderSoundModel model)
        {
            if (model == null)
            {
                return null;
            }
            switch (actionType)
            {
                case StopLimitOrderActionType.Placed:
                    return model.Place;
                case StopLimitOrderActionType.Modified:
                    return model.Change;
                case StopLimitOrderActionType.Removed:
                    return model.Remove;
            }
            return null;
        }

        /// <summary>
        /// Only NewTradeMessage, CloseTradeMessage and ErrorMessage have sounds; other message
        /// types return null and stay silent.
        /// </summary>
        private string GetSound(Message message)
        {
            var sounds = _propertyRegistry.Properties.GlobalSettings.Sounds;
            if (message is NewTradeMessage)
            {
                return sounds.PositionOpen;
            }
            if (message is CloseTradeMessage)
            {
                return sounds.PositionClose;
            }
            if (message is ErrorMessage)
            {
                return sounds.Error;
            }
            return null;
        }
    }
}
