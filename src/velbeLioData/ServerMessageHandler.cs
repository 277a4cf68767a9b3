/*
 * Drops a dequeued server message when the message queued right behind it supersedes it, so only
 * the latest of such a run is dispatched; the check peeks at the next entry without removing it.
 */
using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    internal class ServerMessageHandler : MessageHandler
    {
        public ServerMessageHandler(string handlerName, DispatchMessageHandler handler) :
        base(handlerName, handler)
        { }

        protected override Message GetNextMessageToDispatch()
        {
            // Repeats until no queued message replaces the current one; e.g. plain messages A, A,
            // B dispatch only the second A.
            while (true)
            {
                Message nextMessage = base.GetNextMessageToDispatch();

                if (!IsMessageOverridden(nextMessage))
                {
                    return nextMessage;
                }
            }
        }

        private bool IsMessageOverridden(Message current)
        {
            bool o = false;

            Message next = messageQueue.PeekMessage();

            if (next != null)
            {
                // Get/set commands replace each other only when their attribute types match; the
                // same-type rule is never reached for them.
                if (current is DCGetSetCommand)
                {
                    if (next is DCGetSetCommand && ((current as DCGetSetCommand).AttributeType == (next as DCGetSetCommand).AttributeType))
                    {
                        o = true;
                    }
                }
                else if (current.GetType().Equals(next.GetType()))
                {
                    o = true;
                }
                else if (current is DCPlayV1Command || current is DCStopCommand)
                {
                    if (next is DCPlayV1Command || next is DCStopCommand)
                    {
                        o = true;
                    }
                }
            }

            return o;
        }
    }
}
