namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    /// <summary>
    /// Receives velbeLio system messages.
    /// </summary>
    class velbeLioSystemMessageHandler : MessageHandler
    {
        /// <summary>
        /// Initializes a new instance of the velbeLioSystemMessageHandler class.
        /// </summary>
        /// <param name="handlerName">The name of the handler.</param>
        /// <param name="handler">What the handler does when it receives a message.</param>
        public velbeLioSystemMessageHandler(string handlerName, DispatchMessageHandler handler)
            : base(handlerName, handler)
        {
        }

        /// <summary>
        /// Other messages pass through unchanged and in order.
        /// </summary>
        protected override Message GetNextMessageToDispatch()
        {
            Message CurrentMessage;

            Message currentMessage;

            do
            {
                currentMessage = base.GetNextMessageToDispatch();

                CurrentMessage = currentMessage;
            }
            // A server-list request is discarded only while the next queued message is another
            // one, so each back-to-back run dispatches just its last request.
            while (currentMessage is velbeLioSystem.RequestServersActionMessage
                   &&
                   PeekMessage() is velbeLioSystem.RequestServersActionMessage);

            return CurrentMessage;
        }
    }
}
