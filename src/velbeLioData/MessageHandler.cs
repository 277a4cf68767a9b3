using Zentevik.velbeLio.DirectControlUI.velbeLioData;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    public delegate void DispatchMessageHandler(MessageHandler.Message dataMessage);

    /// <summary>
    /// Runs one dedicated thread per instance. It takes messages from the queue in arrival order
    /// and passes each one to the DispatchMessage subscribers on that thread, so handlers never run
    /// on the poster's thread.
    /// </summary>
    public class MessageHandler
    {
        protected string handlerName;
        protected MessageQueue messageQueue = new MessageQueue();
        public MessageHandler(string handlerName, DispatchMessageHandler handler)
        {

            this.handlerName = handlerName;
            
            // The handler is attached before the thread starts, so the first message dispatched
            // already has a subscriber.
            this.d += new DispatchMessageHandler(handler);

            // Threads are foreground by default, so this one keeps the process alive until the
            // shutdown message is taken from the queue.
            Thread messageHandlerThread = new Thread(this.MessageLoop);
            messageHandlerThread.Name = this.handlerName;
            messageHandlerThread.Start();
        }

        public void PostMessage(Message m)
        {
            this.messageQueue.PutMessage(m);
        }

        public Message PeekMessage()
        {
            return this.messageQueue.PeekMessage();
        }

        public void Shutdown()
        {
            DCTools.Log(DCTools.ReportType.Major, "Closing message handler thread: {0}.", handlerName);
            // The shutdown marker is queued behind any pending messages, so those are dispatched
            // first. Nothing posted after it is ever dispatched.
            PostMessage(new ShutdownMessage());
        }

        // Note: default (field-like) event declaration generates compiler warning CS0067.
        // Therefore, explicitly define the add and remove methods.
        private DispatchMessageHandler d;
        public event DispatchMessageHandler DispatchMessage
        {
            // Synchronized locks on this instance, so a concurrent add and remove cannot lose a
            // subscriber.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                d += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                d -= value;
            }
        }

        private void MessageLoop()
        {
            for (; ; )
            {
                Message currentMsg = GetNextMessageToDispatch();

                // The marker ends the loop and is never passed to subscribers.
                if (currentMsg is ShutdownMessage)
                    break;

                // Read once: another thread may remove the last subscriber after the check.
                DispatchMessageHandler handler = this.d;
                if (handler != null)
                {
                    DCTools.Log(DCTools.ReportType.Minor, "Dispatching message: {0}.", currentMsg);
                    handler(currentMsg);
                }
                else
                {
                    DCTools.Log(DCTools.ReportType.Warning, "No-one is handling this message: {0}.", currentMsg);
                }
            }

            DCTools.Log(DCTools.ReportType.Major, "Closed message handler thread: {0}.", Thread.CurrentThread.Name);
        }

        protected virtual Message GetNextMessageToDispatch()
        {
            return this.messageQueue.GetMessage();
        }

        protected class MessageQueue
        {
            private Queue<Message> theQueue = new Queue<Message>();
            //Sent a signal when a new message is available
            private ManualResetEvent semaphore = new ManualResetEvent(false);

            public void PutMessage(Message message)
            {
                lock (theQueue)
                {
                    theQueue.Enqueue(message);
                    // Set here and Reset in GetMessage both happen under the queue lock. A put
                    // therefore cannot slip in between a dequeue and the Reset that follows it.
                    semaphore.Set();
                }

            }

            public Message GetMessage()
            {
                Message msg = null;

                //wait until there is at least one message available
                semaphore.WaitOne();

                lock (theQueue)
                {
                    msg = theQueue.Dequeue();
                    if (theQueue.Count == 0)
                    {
                        // The event is reset only once the queue is empty, so the next GetMessage
                        // blocks until another PutMessage.
                        semaphore.Reset();
                    }

                }

                return msg;
            }

            /// <summary>
            /// Returns null when the queue is empty and never removes the message it returns.
            /// </summary>
            internal Message PeekMessage()
            {
                Message msg = null;
                lock (theQueue)
                {
                    if (theQueue.Count > 0)
                    {
                        try
                        {
                            msg = theQueue.Peek();
                        }
                        catch (InvalidOperationException)
                        {
                            // Do not worry about this : if a race condition should happen
                            // then we might get an inconcistent response - but velbeLio requests are
                            // asynchronous - it should not cause any harm and we should not 
                            // add too much complexity to fix this.
                        }
                    }
                }

                return msg;
            }

            internal void ClearAllMessages()
            {
                lock (theQueue)
                {
                    theQueue.Clear();
                    // Reset as GetMessage does for an empty queue, so the next GetMessage waits.
                    semaphore.Reset();
                }
            }
        }

        public abstract class Message {
        }

        private class ShutdownMessage : Message
        {
            internal ShutdownMessage()
            {
            }
        }
    }
}
