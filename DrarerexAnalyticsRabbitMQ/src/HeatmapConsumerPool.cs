/*
 * Keeps one connection to a RabbitMQ broker and, on each successful connect, opens a single
 * channel and creates one Worker consumer per source group on it. Workers decode JSON message
 * bodies and pass them to the heat map writer. A failed connect, a failed consumer setup or an
 * unexpected broker shutdown leads to a new attempt through a one-shot timer. _connection, _model
 * and _consumers are shared by the constructor, timer callbacks and the shutdown handler.
 * onConnected needs the empty state that onDisconnected restores. Disposal sets flags that make
 * any pending timer attempt return without reconnecting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Drarerex.Analytics.DataAccess.BL;
using Drarerex.Analytics.DataContract;
using Drarerex.Analytics.DataContract.Exceptions;
using Drarerex.Analytics.DataContract.HeatMap;
using Drarerex.Analytics.DataContract.Messaging;
using DRAREREX.Utility;
using DRAREREX.Utility.Logging;
using Newtonsoft.Json;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RabbitMQ.Client.Exceptions;

namespace Drarerex.Analytics.RabbitMQ
{
    public class HeatmapConsumerPool : IDisposable
    {
        /// <summary>
        /// Because BasicQos is called with global set to false, each consumer on the channel holds
        /// at most one unacknowledged delivery; the next one arrives only after the current one is
        /// acked or nacked.
        /// </summary>
        private const int PrefetchCount = 1;
        /// <summary>
        /// Delay before retrying after a failed connect or a failed consumer setup; a broker-side
        /// shutdown retries at once instead.
        /// </summary>
        private const int ConnectAttemptIntervalMilliseconds = 5000;

        private ConnectionFactory _factory;
        private IConnection _connection;
        private IModel _model;
        private string _rabbitHost;
        private string[] _sourceGroups;
        private IHeatMapDataWriterService _writer;

        private bool _disposed;
        /// <summary>
        /// True only while dispose(true) runs, so a timer callback that fires during teardown
        /// returns instead of reconnecting.
        /// </summary>
        private bool _disposing;

        /// <summary>
        /// One Worker per source group on the current channel; emptied on every disconnect so
        /// onConnected can fill it again.
        /// </summary>
        private List<Worker> _consumers = new List<Worker>();

        public HeatmapConsumerPool(string rabbitHost, string[] sourceGroups, IHeatMapDataWriterService writer)
        {
            Guard.Verify(!String.IsNullOrEmpty(rabbitHost), "rabbitHost IsNullOrEmpty");

            _rabbitHost = rabbitHost;
            _writer = writer;
            _factory = new ConnectionFactory
            {
                HostName = rabbitHost,
                // This pool reconnects by itself; the client library's own recovery (on by default
                // since its version 6) would open a second connection beside it.
                AutomaticRecoveryEnabled = false,
            };
            // sourceGroups must be set before the first connect attempt just below, because
            // onConnected builds one Worker per entry; that attempt runs on the constructor's
            // thread, and if it fails the constructor still returns while retries continue on
            // timer threads.
            _sourceGroups = sourceGroups;

            // first connect in available (poll every 5 seconds in case of failure)
            tryToConnect(null);
        }

        private void onConnectionShutdown(object sender, ShutdownEventArgs reason)
        {
            if (_disposed)
            {
                // for expected shutting down of connection, do nothing here
                return;
            }

            // in abnormal case, log and retry connect
            Guard.Verify(sender == _connection, "callback must be from the connection that is current now");
            ((IConnection)sender).ConnectionShutdown -= onConnectionShutdown;

            // The shut-down connection stays in _connection; the next tryToConnect disposes it
            // before opening a new one.
            onDisconnected();
            Log.Info("Disconnected from RabbitMQ Broker");

            // A due time of 0 makes the reconnect attempt run immediately on a timer thread.
            startTryToConnect(0);
        }

        private void startTryToConnect()
        {
            startTryToConnect(ConnectAttemptIntervalMilliseconds);
        }

        /// <summary>
        /// A one-shot timer, since an infinite period disables repeats. It is passed to the
        /// callback as state so the callback can dispose it.
        /// </summary>
        private void startTryToConnect(int dueTime)
        {
            // This timer will be disposed after called callback.
            Timer timer = new Timer(tryToConnect);

            // Setting the Timer
            timer.Change(dueTime, Timeout.Infinite);
        }

        /// <summary>
        /// Called from the constructor with null and as a timer callback with its own timer as
        /// state; each call makes one attempt and, on failure, schedules the next attempt itself.
        /// </summary>
        private void tryToConnect(object timer)
        {
            if (timer != null)
                ((Timer) timer).Dispose();

            Log.Debug("Trying to connect");

            if (_disposed || _disposing)
            {
                // if disposed or started disposing, do nothing
                return;
            }

            // _connection is still set here after a failed onConnected or an unexpected shutdown,
            // because neither path disposes the connection; releasing it here lets the Guard below
            // hold.
            if (_connection != null)
            {
                // if connection creation failed later, dispose it
                disposeConnection();
            }

            // try to create connection
            bool isConnected = false;
            // Only socket and unreachable-broker failures are caught; for them isConnected stays
            // false and the else branch schedules a retry.
            try
            {
                Guard.Verify(_connection == null, "_connection must be null here");
                _connection = _factory.CreateConnection();
                isConnected = true;
            }
            catch (SocketException ex)
            {
                Log.Error(ex, "ConnectionFactory.CreateConnection failed");
            }
            catch (BrokerUnreachableException ex)
            {
                Log.Error(ex, "ConnectionFactory.CreateConnection  failed");
            }

            // check if connected
            if (isConnected)
            {
                // successfully connected
                try
                {
                    onConnected();
                    Log.Info("Connected to RabbitMQ.");
                    // The shutdown handler is attached only after the consumers are set up, so a
                    // connection abandoned by a failed onConnected never calls back into this
                    // pool.
                    _connection.ConnectionShutdown += onConnectionShutdown;
                }
                catch (Exception)
                {
                    // if any error in OnConnected, disconnect
                    onDisconnected();

                    // retry to connect
                    startTryToConnect();
                }
            }
            else
            {
                // all broker disconnected, retry
                Log.Error("Failed to connected to any Broker. Retrying in {0} ms", ConnectAttemptIntervalMilliseconds);

                // confirm
                Guard.Verify(_connection == null, "_connection must be null here");

                // startTryToConnect again
                startTryToConnect();
            }
            return;
        }

        /// <summary>
        /// Requires the state left by onDisconnected, with no channel and no consumers; it opens
        /// one channel shared by all Workers, and any exception is logged and rethrown so
        /// tryToConnect can roll back and retry.
        /// </summary>
        private void onConnected()
        {
            Log.Debug("OnConnected");
            try
            {
                Guard.Verify(_model == null, "_model must be null here");
                Guard.Verify(_consumers.Count == 0, "_consumers.Count must be 0 here");

                // populate them
                _model = _connection.CreateModel();
                _model.BasicQos(0, PrefetchCount, false);
                // With an empty sourceGroups array, no Worker is created and the connection stays
                // open but consumes nothing.
                _sourceGroups.ToList().ForEach(b => 
                {
                    var w = new Worker(b, _model, _writer);
                    _consumers.Add(w);
                });
            }
            catch (SocketException ex)
            {
                Log.Error(ex, "Connection to Broker error\nPlease check that the RabbitMQ Service is running at the specified endpoint.");
                throw;
            }
            catch (BrokerUnreachableException ex)
            {
                Log.Error(ex, "Cannot connect to Broker\nPlease check that the RabbitMQ Service is running at the specified endpoint.");
                throw;
            }
            catch (OperationInterruptedException ex)
            {
                Log.Error(ex, "Broker connection was closed.\nPlease check that the RabbitMQ Service is running at the specified endpoint.");
                throw;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to create consumer");
                throw;
            }
            return;
        }

        /// <summary>
        /// An IOException from closing a channel already broken by an error is logged and
        /// swallowed, so _model is still reset to null.
        /// </summary>
        private void disposeModel()
        {
            if (_model != null)
            {
                try
                {
                    _model.Dispose();
                }
                catch (IOException ex)
                {
                    // closed by error, ignore it
                    Log.Error(ex, "disposing _model");
                }
                _model = null;
            }
        }

        /// <summary>
        /// Interrupted-operation and IO errors from closing a broken connection are logged and
        /// swallowed, so _connection still ends up null.
        /// </summary>
        private void disposeConnection()
        {
            if (_connection != null)
            {
                try
                {
                    _connection.Dispose();
                }
                catch (OperationInterruptedException ex)
                {
                    // closed by error, ignore it
                    Log.Error(ex, "disposing _connection");
                }
                catch (IOException ex)
                {
                    // closed by error, ignore it
                    Log.Error(ex, "disposing _connection");
                }
                _connection = null;
            }
        }

        /// <summary>
        /// Restores the precondition of onConnected; clearing the list only drops the Worker
        /// references, and the channel disposed next is what they consume on.
        /// </summary>
        private void onDisconnected()
        {
            Log.Debug("OnDisconnected");
            _consumers.Clear();
            disposeModel();
            return;
        }

        /// <summary>
        /// dispose(false) from the finalizer only marks the pool disposed, which makes any later
        /// timer attempt return at once.
        /// </summary>
        private void dispose(bool disposing)
        {
            if (!_disposed)
            {
                // _disposing is raised first so concurrent timer attempts return, and the shutdown
                // handler is removed before the connection is closed, because onConnectionShutdown
                // checks only _disposed, which stays false until the end of this block.
                if (disposing)
                {
                    // Dispose all managed resources here

                    // set disposing flag
                    _disposing = true;

                    // unregister event handlers
                    if (_connection != null)
                        _connection.ConnectionShutdown -= onConnectionShutdown;

                    // dispose all connections and their concurrent models
                    _consumers.Clear();
                    disposeModel();
                    disposeConnection();

                    // dispose connection factory at last
                    _factory = null;
                }

                _disposed = true;
                // From here on _disposed alone blocks further attempts, so the transient
                // _disposing flag is cleared.
                _disposing = false;
            }
        }

        public void Dispose()
        {
            dispose(true);
            // take this object off finalization queue
            //       and prevent finalization code for this object
            //       from executing a second time.
            GC.SuppressFinalize(this);
        }

        // use C# destructor syntax for finalization code
        ~HeatmapConsumerPool()
        {
            // simply call Dispose(false)
            dispose(false);
        }

        /// <summary>
        /// Each Worker binds the shared durable queue to its source group's routing pattern and
        /// consumes from it with manual acknowledgement; since all Workers read the same queue, the
        /// broker spreads deliveries among them, and a Worker may receive messages of any bound
        /// group.
        /// </summary>
        public class Worker : EventingBasicConsumer
        {
            private string _sourceGroup;
            private IHeatMapDataWriterService _writer;
             
            public Worker(string sourceGroup, IModel model, IHeatMapDataWriterService writer)
                : base(model)
            {
                Guard.Verify(!String.IsNullOrEmpty(sourceGroup), "sourceGroup IsNullOrEmpty");
                Guard.Verify(model != null, "model is null");
                Guard.Verify(writer != null, "writer is null");

                _sourceGroup = sourceGroup;
                _writer = writer;
                Model = model;

                // A durable topic exchange and a durable, non-exclusive queue that is not
                // auto-deleted; each Worker declares them again with the same arguments, which the
                // broker accepts.
                model.ExchangeDeclare(Helper.AnalyticsExchange, "topic", true);
                model.QueueDeclare(Helper.RegularQueue, true, false, false, null);

                // For source group 5 the binding is heatmap.5.#, which matches every key that
                // starts with the words heatmap and 5.
                string routing = String.Format(Helper.SourceGroupRoutingFormat, sourceGroup);
                model.QueueBind(Helper.RegularQueue, Helper.AnalyticsExchange, routing);
                // The handler is attached before BasicConsume, so no delivery can arrive without a
                // subscriber.
                Received += heatmapConsumer_Received;
                const bool noAck = false;
                Model.BasicConsume(Helper.RegularQueue, noAck, this);
            }

            #region Message processing utils
            /// <summary>
            /// Every path ends in an ack or a nack. A handled message is acked inside its process
            /// method. Database and IO failures are nacked with requeue, and the IO exception is
            /// rethrown after its nack. Old messages, unknown keys and any other failure are nacked
            /// without requeue.
            /// </summary>
            private void heatmapConsumer_Received(object sender, BasicDeliverEventArgs args)
            {
                try
                {
                    Log.Debug(args.RoutingKey);

                    // The fourth dot-separated word is the message flag: heatmap.5.abc.cfg gives
                    // cfg, heatmap.5.abc.smpl.ZoneMessage gives smpl, and a key of three words or
                    // fewer gives an empty string, which falls to the default branch.
                    string prefix = args.RoutingKey
                        .Split('.')
                        .Skip(3)
                        .DefaultIfEmpty(string.Empty)
                        .First();

                    switch (prefix)
                    {
                        case Helper.ConfigurationMessageFlag:
                            processConfiguration(args);
                            break;
                        case Helper.SampleMessageFlag:
                            processSample(args);
                            break;
                        default:
                            processInvalidMessage("Error: Invalid routing key.", args);
                            break;
                    }
                }
                catch (OldMessageException ex)
                {
                    processInvalidMessage(ex.ToString(), args);
                }
                catch (DbException ex)
                {
                    processDbException(string.Format("{0}\n {1}.\n", ex, ex.StackTrace), args);
                }
                catch (IOException ex)
                {
                    processIOError(string.Format("{0}\n {1}.\n", ex, ex.StackTrace), args);
                    throw;
                }
                catch (Exception ex)
                {
                    processInvalidMessage(string.Format("{0}\n {1}.\n", ex, ex.StackTrace), args);
                }
            }

            private void processConfiguration(BasicDeliverEventArgs args)
            {
                // The ack comes after the write, so if Write throws, the delivery is not acked
                // here and the caller's catch nacks it.
                var c = args.Body.ToArray().Deserialize<ConfigurationMessage>();

                _writer.Write(c);
                Model.BasicAck(args.DeliveryTag, false);
                Log.Debug("[r]: {0}\n{1}", c, Encoding.UTF8.GetString(args.Body.ToArray()));
            }

            private void processSample(BasicDeliverEventArgs args)
            {
                var m = args.Body.ToArray().Deserialize<BasicSampleMessage>();

                // Only DetectorMessage and ZoneMessage results are written; any other result, null
                // included, is still acked and so leaves the queue.
                if (m is DetectorMessage)
                    _writer.Write(m as DetectorMessage);
                else if (m is ZoneMessage)
                    _writer.Write(m as ZoneMessage);

                Model.BasicAck(args.DeliveryTag, false);

                Log.Debug("[r]: {0}", m);
            }

            private void processInvalidMessage(string errorMessage, BasicDeliverEventArgs args)
            {
                Log.Error("{0}, routing key {1}, body {2}", errorMessage, args.RoutingKey, Encoding.UTF8.GetString(args.Body.ToArray()));
                // Requeue is false, so the broker does not put this message back on the queue.
                Model.BasicNack(args.DeliveryTag, false, false);
            }

            private void processIOError(string errorMessage, BasicDeliverEventArgs args)
            {
                Log.Error("{0}, routing key {1}, body {2}", errorMessage, args.RoutingKey, Encoding.UTF8.GetString(args.Body.ToArray()));
                // Requeued like a database fault, so the delivery neither stays unacknowledged nor
                // is lost.
                Model.BasicNack(args.DeliveryTag, false, true);
            }

            private void processDbException(string errorMessage, BasicDeliverEventArgs args)
            {
                Log.Error("{0}, routing key {1}, body {2}", errorMessage, args.RoutingKey, Encoding.UTF8.GetString(args.Body.ToArray()));
                Model.BasicNack(args.DeliveryTag, false, true);
            }
            #endregion
        }
    }
}
