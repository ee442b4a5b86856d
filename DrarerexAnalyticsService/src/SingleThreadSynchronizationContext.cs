/*
 * Queues posted callbacks and runs them one at a time on whichever thread calls
 * RunOnCurrentThread, giving a console-hosted service a message loop.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Drarerex.Analytics.Service
{
    sealed class SingleThreadSynchronizationContext : SynchronizationContext
    {
        private readonly BlockingCollection<KeyValuePair<SendOrPostCallback, object>>
            _queue = new BlockingCollection<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
        }

        public void RunOnCurrentThread()
        {
            KeyValuePair<SendOrPostCallback, object> workItem;
            // Returns once 500 ms pass with nothing queued, or at once when the queue is empty
            // after Complete.
            while (_queue.TryTake(out workItem, 500))
                workItem.Key(workItem.Value);
        }

        public void Complete()
        {
            _queue.CompleteAdding();
        }
    }
}
