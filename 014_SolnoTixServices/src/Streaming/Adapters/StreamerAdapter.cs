/*
 * Abstract base for streaming subscriptions over a Lightstreamer client that share one listener. A
 * subclass supplies the data adapter name, a key and a listener, then Initialize supplies the
 * client, logger and event aggregator. Tables are built from Mode, the listener's schema and the
 * snapshot flag. Each Subscribe overload registers the table with the client and then publishes a
 * SubscriptionAddedEvent carrying this adapter.
 */
using System.Linq;
using IxneDor.Helpers;
using IxneDor.Logging;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Streamers;
using JetBrains.Annotations;
using Lightstreamer.DotNet.Client;
using Microsoft.Practices.Prism.Events;
using System;

namespace SolnoTix.Services.Streaming.Adapters
{
  public abstract class StreamerAdapter
  {
    #region Member Variables
    private ILsClient _client;
    private readonly ListenerBase _listener;
    private IEventAggregator _eventAggregator;
    #endregion

    #region Properties
    public abstract System.Collections.Generic.IEnumerable<SubscribedTableKey> SubscribedKeys { get; }
    #endregion

    #region Methods
    public abstract void Subscribe();
    public abstract void ClearSubscribedKeys();
    #endregion

    #region Protected Properties
    protected ILogger Logger { get; private set; }
    protected string Mode { get; set; }
    protected bool IsSnapshotRequired { get; set; }
    #endregion

    #region Construction
    /// <summary>
    /// Defaults are enabled, RAW mode and no snapshot; a subclass can change Mode or
    /// IsSnapshotRequired before building tables.
    /// </summary>
    protected StreamerAdapter(string dataAdapter, string key, ListenerBase listener)
    {
      IsEnabled = true;
      _dataAdapter = dataAdapter;
      Key = key;
      Mode = "RAW";
      IsSnapshotRequired = false;
      _listener = listener;
    }

    /// <summary>
    /// Must run before any subscribe or unsubscribe call, because the client and event aggregator
    /// stay null until here. It also gives the shared listener the same logger.
    /// </summary>
    internal virtual void Initialize(
      [NotNull] ILsClient client,
      [NotNull] ILogger logger,
      [NotNull] IEventAggregator eventAggregator)
    {
      if (client == null) throw new ArgumentNullException("client");
      if (logger == null) throw new ArgumentNullException("logger");
      if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");

      _client = client;
      _eventAggregator = eventAggregator;
      Logger = logger;
      _listener.Logger = Logger;
    }
    #endregion
    private readonly string _dataAdapter;

    public string Key { get; private set; }

    public bool IsEnabled { get; set; }

    /// <summary>
    /// Mode, schema and snapshot flag are read when this is called, so later changes do not alter a
    /// table already built.
    /// </summary>
    protected ExtendedTableInfo CreateTableExtended(string[] items)
    {
      return new ExtendedTableInfo(
        items,
        Mode,
        _listener.Schema.ToArray(),
        IsSnapshotRequired)
        {
          DataAdapter = _dataAdapter
        };
    }

    /// <summary>
    /// Schema fields are joined with spaces into one string. The data adapter name is passed as the
    /// first argument and also set as DataAdapter.
    /// </summary>
    protected SimpleTableInfo CreateTableSimple()
    {
      return new SimpleTableInfo(
        _dataAdapter,
        Mode,
        _listener.Schema.Join(" "),
        IsSnapshotRequired)
        {
          DataAdapter = _dataAdapter
        };
    }

    protected void Unsubscribe(SubscribedTableKey tableKey)
    {
      _client.UnsubscribeTable(tableKey);
    }

    protected void Unsubscribe(SubscribedTableKey[] tableKeys)
    {
      _client.UnsubscribeTables(tableKeys);
    }

    /// <summary>
    /// The event is published only after SubscribeTable returns, so a throwing call raises no
    /// event.
    /// </summary>
    protected SubscribedTableKey Subscribe(ExtendedTableInfo table)
    {
      var key = _client.SubscribeTable(table, _listener, false);

      RaiseSubscriptionAdded();

      return key;
    }

    private void RaiseSubscriptionAdded()
    {
      _eventAggregator
        .GetEvent<SubscriptionAddedEvent>()
        .Publish(this);
    }

    protected SubscribedTableKey Subscribe(SimpleTableInfo table)
    {
      var key = _client.SubscribeTable(table, _listener, false);

      RaiseSubscriptionAdded();

      return key;
    }

    /// <summary>
    /// Unlike the Subscribe overloads, this publishes no SubscriptionAddedEvent.
    /// </summary>
    protected SubscribedTableKey[] SubscribeItems(ExtendedTableInfo table)
    {
      return _client.SubscribeItems(table, _listener);
    }


  }
}
