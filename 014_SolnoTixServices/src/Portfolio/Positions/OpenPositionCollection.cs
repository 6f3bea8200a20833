/*
 * Keeps the open positions and their managed child positions in sync with server snapshots passed
 * to UpdatePositions. Under a write lock it closes positions missing from the snapshot, then adds
 * or updates the rest and builds trading activity messages. The snapshot event and those messages
 * are published only after the lock is released. Server settings events rebuild the PnL processor,
 * which each new position is initialised with. Cancellations registered through AddCancellation,
 * under their own lock, turn a later disappearance into a silent cancel instead of a close
 * message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using IxneDor;
using IxneDor.Monads;
using GALVENO.Services;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Notifications;
using SolnoTix.Services.Notifications.Messages;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.BuildMessages;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Settings;
using log4net;
using Prism.Events;

namespace SolnoTix.Services.Portfolio.Positions
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    public sealed class OpenPositionCollection : IOpenPositionCollection
    {
        /// <summary>
        /// Scratch buffer for Init, used only under the write lock and copied out before each
        /// return.
        /// </summary>
        private readonly List<Message> _childMessages = new List<Message>();
        /// <summary>
        /// Guarded by its own lock, separate from _locker, so AddCancellation can be called without
        /// the write lock.
        /// </summary>
        private readonly List<OrderDTO> _cancellation = new List<OrderDTO>();
        /// <summary>
        /// Filled during an update under the lock and published only after the lock is released.
        /// </summary>
        private readonly List<Message> _tradingActivityMessages = new List<Message>();
        private readonly List<OpenPosition> _storage = new List<OpenPosition>();
        private readonly ReaderWriterLockSlim _locker = new ReaderWriterLockSlim();
        private readonly IPnlProcessorFactory _pnlProcessorFactory;
        private static readonly OpenPosition[] Empty = new OpenPosition[0];
        private readonly TradingActivityChangedEvent _tradingActivityChangedEvent;
        private readonly OpenPositionsSnapshotChangedEvent _openPositionsSnapshotChangedEvent;
        private bool _isDisposed;
        /// <summary>
        /// Created on a server settings event. It must exist before UpdatePositions adds a new
        /// position, because ProcessNewPosition calls it directly.
        /// </summary>
        private IPnlProcessor _pnlProcessor;

        public ITradeMessageFactory MessageFactory { get; set; }

        /// <summary>
        /// Fills the storage directly, with no PnL initialisation and no events.
        /// </summary>
        internal OpenPositionCollection(IEventAggregator eventAggregator,
                                        IPnlProcessorFactory pnlProcessorFactory,
                                        IEnumerable<OpenPosition> openPositions) : this(eventAggregator, pnlProcessorFactory)
        {
            _storage.AddRange(openPositions);
        }

        public OpenPositionCollection(IEventAggregator eventAggregator,
                                      IPnlProcessorFactory pnlProcessorFactory)
        {
            _pnlProcessorFactory = pnlProcessorFactory;
            _tradingActivityChangedEvent = eventAggregator.GetEvent<TradingActivityChangedEvent>();
            _openPositionsSnapshotChangedEvent = eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>();
            // Each settings change replaces the PnL processor.
            eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
        }

        /// <summary>
        /// Once disposed, later UpdatePositions calls return at once.
        /// </summary>
        public void Dispose()
        {
            _locker.Dispose();
            _pnlProcessor?.Dispose();
            _isDisposed = true;
        }

        /// <summary>
        /// Looks at top-level positions first, then at the managed positions of each, and returns
        /// null if neither holds the order id.
        /// </summary>
        public OpenPositionBase Find(int orderId) => SafeRead(
            p =>
            {
                OpenPositionBase position = p.FirstOrDefault(x => x.OrderId == orderId);
                if (position == null)
                {
                    position = p.SelectMany(o => o.ManagedPositions).FirstOrDefault(x => x.OrderId == orderId);
                }

                return position;
            });

        public OpenPosition[] ListAll(Func<OpenPosition, bool> predicate)
        {
            return SafeRead(p => p.Where(predicate).ToArray());
        }

        public int Count(Func<OpenPosition, bool> predicate)
        {
            return SafeRead(p => p.Count(predicate));
        }

        public OpenPosition[] ListAll() => SafeRead(p => p.ToArray());

        /// <summary>
        /// Passes the settings on to SetupPnlProcessor.
        /// </summary>
        private void OnServerSettingsChanged(IServerSettings settings)
            => settings.Do(SetupPnlProcessor);

        /// <summary>
        /// Marks an order so that, when its position disappears from a later snapshot, it counts as
        /// cancelled instead of closed.
        /// </summary>
        public void AddCancellation(OrderDTO order)
        {
            lock (_cancellation)
            {
                _cancellation.Add(order);
            }
        }

        /// <summary>
        /// Takes the matching entry out, so each registered cancellation is used once. With no
        /// match it removes nothing and returns false.
        /// </summary>
        private bool IsCancelled(OpenPosition position)
        {
            lock (_cancellation)
            {
                var cancel = _cancellation.FirstOrDefault(e => e.OrderId == position.OrderId);
                _cancellation.Remove(cancel);
                return cancel != null;
            }
        }

        /// <summary>
        /// Brings the collection to the server's snapshot: known positions are updated, new ones
        /// added and missing ones closed. The initial read fills it without trading activity
        /// messages. The snapshot event and the messages go out after the write lock is released.
        /// </summary>
        public void UpdatePositions(ApiTradeOrderDTO[] positionsDto, bool initialRead, Dictionary<int, ApiMarketInformationDTO> markets)
        {
            // The lock is already disposed at this point, so using it would fail.
            if (_isDisposed)
            {
                return;
            }

            var needNotification = !initialRead;
            OpenPosition[] snapshot;
            Message[] messages;
            _locker.EnterWriteLock();
            try
            {
                // Clears messages left over from an earlier call.
                _tradingActivityMessages.Clear();
                // Closing runs before the loop, so positions missing from the snapshot are gone
                // before new ones are matched.
                ProcessClosePositions(positionsDto, needNotification);
                foreach (var dto in positionsDto)
                {
                    // Matched by OrderId. If the snapshot holds the same id twice, the second DTO
                    // updates the position the first one added.
                    var position = _storage.FirstOrDefault(e => e.OrderId == dto.OrderId);
                    if (position == null)
                    {
                        ProcessNewPosition(markets, dto, needNotification);
                    }
                    else
                    {
                        ProcessUpdatePosition(position, dto, needNotification);
                    }
                }

                // Copies taken under the lock, so what is published matches the state at that
                // moment.
                snapshot = _storage.ToArray();
                messages = _tradingActivityMessages.ToArray();
                _tradingActivityMessages.Clear();
            }
            finally
            {
                _locker.ExitWriteLock();
            }

            // Published after the lock is released, so handlers can read the collection without
            // blocking.
            RaisePositionChangedEvent(snapshot);
            foreach (var message in messages)
            {
                _tradingActivityChangedEvent.Publish(message);
            }
        }

        public void Clear()
        {
            _locker.EnterWriteLock();
            try
            {
                _storage.Clear();
            }
            finally
            {
                _locker.ExitWriteLock();
            }
            // Subscribers receive the shared empty array.
            RaisePositionChangedEvent(Empty);
        }

        private void ProcessUpdatePosition(OpenPosition position,
                                           ApiTradeOrderDTO dto,
                                           bool needNotification)
        {
            // Only a position that Init reports as changed, outside the initial read, produces an
            // update message.
            if (Init(position, dto, out var acceptedMessages) && needNotification)
            {
                _tradingActivityMessages.Add(MessageFactory.CreateUpdateTradeMessage(position, acceptedMessages));
            }
        }

        private OpenPosition ProcessNewPosition(Dictionary<int, ApiMarketInformationDTO> markets,
                                                ApiTradeOrderDTO dto,
                                                bool needNotification)
        {
            // The indexer throws if the snapshot mentions a market missing from markets.
            var position = new OpenPosition
            {
                Market = markets[dto.MarketId]
            };

            Init(position,
                 dto,
                 out var acceptedMessages);
            // Called after Init so the processor sees the filled-in position.
            _pnlProcessor.InitPosition(position);
            _storage.Add(position);

            if (needNotification)
            {
                _tradingActivityMessages.Add(MessageFactory.CreateNewTradeMessage(position, acceptedMessages));
            }

            return position;
        }

        private void ProcessClosePositions(ApiTradeOrderDTO[] positionsDto,
                                           bool needNotification)
        {
            var ids = positionsDto.Select(e => e.OrderId).Distinct().ToArray();

            // Copied with ToArray because the loop removes items from _storage.
            foreach (var position in _storage.Where(p => !ids.Contains(p.OrderId)).ToArray())
            {
                _storage.Remove(position);

                if (needNotification)
                {
                    // The cancellation list is checked only when notifying, so on the initial read
                    // the entries stay in it.
                    var isCanceled = IsCancelled(position);
                    // Child messages are built either way, but a cancelled position publishes
                    // nothing. Only a close produces a message.
                    var acceptedMessages = position.ManagedPositions.Select(
                                                        e => isCanceled
                                                            ? (Message) new CancelManagedTradeMessage(e)
                                                            : new CloseManagedTradeMessage(e)).ToArray();

                    if (!isCanceled)
                    {
                        _tradingActivityMessages.Add(MessageFactory.CreateCloseTradeMessage(position, acceptedMessages));
                    }
                }
            }
        }

        private bool Init(OpenPosition position, ApiTradeOrderDTO dto, out Message[] acceptedMessages)
        {
            // Starts from the parent's own change flag; any managed position added, removed or
            // changed also sets it.
            var hasUpdates = position.Initialize(dto);

            _childMessages.Clear();

            // With null ManagedTrades the managed positions stay as they are. An empty array
            // closes all of them.
            if (dto.ManagedTrades != null)
            {
                var managedOrderIds = dto.ManagedTrades.Select(e => e.OrderId).Distinct().ToArray();
                // Copied with ToArray because the loop removes items from position.ManagedPositions.
                foreach (var managedTrade in position.ManagedPositions.Where(e => !managedOrderIds.Contains(e.OrderId))
                                              .ToArray())
                {
                    position.ManagedPositions.Remove(managedTrade);
                    _childMessages.Add(new CloseManagedTradeMessage(managedTrade));
                    hasUpdates = true;
                }

                foreach (var managedTradeOrderDto in dto.ManagedTrades)
                {
                    var managedPosition = position.ManagedPositions.FirstOrDefault(
                        e => e.OrderId == managedTradeOrderDto.OrderId);

                    if (managedPosition == null)
                    {
                        var newManagedPosition = new ManagedPosition
                        {
                            Market = position.Market
                        };
                        // A managed position is filled from both the parent DTO and its own
                        // managed trade DTO.
                        newManagedPosition.Initialize(dto, managedTradeOrderDto);
                        position.ManagedPositions.Add(newManagedPosition);
                        _childMessages.Add(new NewManagedTradeMessage(newManagedPosition));
                        hasUpdates = true;
                    }
                    else
                    {
                        if (managedPosition.Initialize(dto, managedTradeOrderDto))
                        {
                            _childMessages.Add(new UpdateManagedTradeMessage(managedPosition));
                            hasUpdates = true;
                        }
                    }
                }
            }

            // Copied so the next Init can clear the buffer without changing this result.
            acceptedMessages = _childMessages.ToArray();
            return hasUpdates;
        }

        private void SetupPnlProcessor(IServerSettings settings)
        {
            // Taken so the processor is not swapped while an update is adding positions.
            _locker.EnterWriteLock();
            try
            {
                _pnlProcessor?.Dispose();
                _pnlProcessor = _pnlProcessorFactory.CreateProcessor(settings.CalcPnlNonIfx);
            }
            finally
            {
                _locker.ExitWriteLock();
            }
        }

        private void RaisePositionChangedEvent(OpenPosition[] positions)
        {
            _openPositionsSnapshotChangedEvent.Publish(positions);
        }

        private T SafeRead<T>(Func<List<OpenPosition>, T> func)
        {
            // Waits up to 300 ms and then waits without a limit, so the call always blocks until
            // the read lock is held.
            if (!_locker.TryEnterReadLock(300))
            {
                _locker.EnterReadLock();
            }

            try
            {
                return func(_storage);
            }
            finally
            {
                _locker.ExitReadLock();
            }
        }
    }
}
