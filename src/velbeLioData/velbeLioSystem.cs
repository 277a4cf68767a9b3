using System;
using System.Security;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Class that provides access to the velbeLio system for velbeLio clients.
	/// Methods in this class can be called by velbeLio clients.
	/// </summary>
	internal static class velbeLioSystem
	{
		////////////////////
		// System constants
		////////////////////
		/// <summary>Value that indicates that the ID is invalid.</summary>
		internal const int INVALID_ID = -1;

		/////////////////////
		// Public data types
		/////////////////////

		// The following types are used by the velbeLioSystem.
		// They must NOT be declared [MarshalAs(UnmanagedType.Internal), its not supported by mono.
        public enum DLL_CallStatus { 
            /// <summary>
            /// The native functions return these as plain integers. Each member's position must
            /// match the native code: DLL_OK is 0, DLL_ERROR_DLL_NOT_FOUND is 1, and so on up to
            /// 10. Inserting or reordering members silently changes what every returned code means.
            /// </summary>
            DLL_OK,
            DLL_ERROR_DLL_NOT_FOUND,
            DLL_ERROR_NOT_INITIALISED,
            DLL_ERROR_CREATE_CONTROLLER_FAILED,
            DLL_ERROR_FIND_SERVERS_FAILED,
            DLL_ERROR_INIT_FAILED,
            DLL_ERROR_UNKNOWN_ID,
            DLL_ERROR_SEND_FAILED,
            DLL_ERROR_NOT_CONNECTED,
            DLL_ERROR_CREATE_APPLICATION_FAILED,
            DLL_ERROR_CREATE_ENGINE_CLIENT_FAILED
        };

		/// <summary>
		/// Delegate type, which the caller needs to implement in order to handle the event,
		/// that a server is found.
		/// </summary>
		public delegate void ServerFoundHandler(int ID);

		////////////////////////
		// Public event methods
		////////////////////////

		/// <summary>Event that signals that an velbeLio server has been found.</summary>
		public static event ServerFoundHandler ServerFound;

		/// <summary>
		/// Delegate type, which the caller needs to implement in order to handle the event,
		/// that a server disconnects.
		/// </summary>
		public delegate void ServerLostHandler(int ID);

		/// <summary>Event that signals that an velbeLio server has disconnected.</summary>
		public static event ServerLostHandler ServerLost;

		/// <summary>
		/// Delegate type, which the caller needs to implement in order to handle the event,
		/// that a function is received.
		/// </summary>
		public delegate void FunctionReceivedHandler(int ID, byte[] functionData);

		/// <summary>Event that signals that an velbeLio function has been received.</summary>
		public static event FunctionReceivedHandler FunctionReceived;

		//////////////////////
		// Public data members
		//////////////////////

        /// <summary>Reflects the connection status between this application and the velbeLio DLL.</summary>
        public static DLL_CallStatus ConnectionStatus
        {
            // This value is written by Startup and SendData on the caller's thread, and by
            // SetScript, RequestServers and GetVersion on whatever thread runs them, all without a
            // lock.
            get { return amBXDLLConnectionStatus; }
        }

		////////////////////
		// Public functions
		////////////////////

		/// <summary>
		/// Starts a connection between this application and the velbeLio DLL.
		/// </summary>
		/// <returns>Returns whether the connection was successfully established.</returns>
        public static DLL_CallStatus Startup()
        {
            // The status is reset first so it reads as not initialised while startup runs. It also
            // stays that way if creating the handler throws, since that call is outside the try.
            // The handler must exist before the callbacks are registered, because the found, lost
            // and function callbacks all post to it.
            amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_NOT_INITIALISED;

            // Create messageHandler for ourselves.
            messageHandler = new velbeLioSystemMessageHandler("velbeLioSystem thread", new DispatchMessageHandler(DispatchMessage));
		
            // Hook our local callbacks.
            try
            {
                // The four delegates passed here live in static fields so they stay reachable for
                // as long as the DLL can call back. A delegate created inline for this call could
                // be garbage collected while the native side still holds its function pointer. The
                // delegate types carry no UnmanagedFunctionPointer attribute, so they use the
                // platform default calling convention, and the native callbacks must match it.
                amBXDLLConnectionStatus = amBXDLL.Startup(serverFoundCB, serverLostCB, functionReceivedCB, debugDataCB);
                if (amBXDLLConnectionStatus == DLL_CallStatus.DLL_OK)
                {
                    // GetVersion is called here only for the log. If it throws, it overwrites the
                    // status with DLL_ERROR_DLL_NOT_FOUND, and that is then what this method
                    // returns, even though the server search is still posted.
                    DCTools.Log(DCTools.ReportType.Progress, "Connected to velbeLio DLL.");
                    // Startup was a success. Find servers.
                    DCTools.Log(DCTools.ReportType.Info, "velbeLio System reported version {0}.", GetVersion());
                    // Request servers to be found.
                    messageHandler.PostMessage(new RequestServersActionMessage());
                }
                else
                {
                    DCTools.Log(DCTools.ReportType.Error, "DLL_Startup failed: {0}", amBXDLLConnectionStatus);
                }
            }
            catch (SecurityException securityException)
            {
                // A SecurityException maps to DLL_ERROR_INIT_FAILED. Any other exception, such as
                // the DLL failing to load, maps to DLL_ERROR_DLL_NOT_FOUND.
                DCTools.Log(DCTools.ReportType.Error, "SecurityException: {0}", securityException.Message);
                amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_INIT_FAILED;
            }
            catch (Exception exception)
            {
                DCTools.Log(DCTools.ReportType.Error, "Exception: {0}", exception.Message);
                amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND;
            }
            return amBXDLLConnectionStatus;
        }

        /// <summary>
        /// Used when a (re)connect to servers is needed after a disconnect. This method initiates a search for servers.
        /// </summary>
		internal static void RequestServers()
		{
            // This runs on the message thread, either posted by Startup or re-posted as a retry.
            // FindServers turns any exception into DLL_ERROR_DLL_NOT_FOUND.
            DLL_CallStatus callStatus = FindServers();
		    switch (callStatus)
		    {
                    
		    // DLL_OK only means the search started. Servers are reported later through
		    // ServerFoundCB, one call per server, and finding none yet is valid.
		    case DLL_CallStatus.DLL_OK:
		        // Found no servers. This is a valid case: an active server may not be available.
                DCTools.Log(DCTools.ReportType.Info, "FindServers() returned {0}. Awaiting servers.", callStatus);
                		      // Wait for servers to connect.
                break;
            case DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND:
            case DLL_CallStatus.DLL_ERROR_NOT_INITIALISED:
                // These two are final: there is no retry, and both set the connection status to
                // DLL_ERROR_DLL_NOT_FOUND.
                DCTools.Log(DCTools.ReportType.Warning, "FindServers() failed with {0}. Abort.", callStatus);
                // set connection status to error.
                amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND;
                break;
            // for *this* method, the following two we treat the same. 
            // In the FindServers method we differentiate
		    case DLL_CallStatus.DLL_ERROR_CREATE_CONTROLLER_FAILED:
            case DLL_CallStatus.DLL_ERROR_FIND_SERVERS_FAILED:
                // The retry waits 1000 ms through Thread.Sleep in Execute on the message thread.
                // Anything queued behind it (found servers, functions, scripts) waits that long
                // too. Retries repeat for as long as one of these two codes comes back.
                DCTools.Log(DCTools.ReportType.Warning, "FindServers() failed with {0}. Retrying in {1} milliseconds.", callStatus, ActionMessage.DefaultTimeout );
                messageHandler.PostMessage(new velbeLioSystem.RequestServersActionMessage(ActionMessage.DefaultTimeout));
                break;
            default:
                // Other codes get neither a retry nor a change to the connection status.
                DCTools.Log(DCTools.ReportType.Error, "FindServers() failed with unexpected error: {0}.", callStatus);
                break;
		    }
		}
		
		/// <summary>
		/// Ends the connection between this application and the velbeLio DLL.
		/// </summary>
        public static void Shutdown()
        {
            // Kill hte thread
            if (messageHandler != null)
            {
                // messageHandler is only created in Startup, so the null check lets Shutdown run
                // even if Startup was never called. The message thread is stopped before the DLL
                // is shut down.
                messageHandler.Shutdown();
            }
            
            try
            {
                DCTools.Log(DCTools.ReportType.Progress, "Shutting down amBXDLL.");
                // Exceptions from the DLL are logged and swallowed here, for example when it never
                // loaded. The connection status is not changed.
                amBXDLL.Shutdown();
            }
            catch (Exception exception)
            {
                DCTools.Log(DCTools.ReportType.Error, "Error shutting down amBXDLL: {0}", exception.Message);
            }
        }

		/// <summary>
		/// Gets the version of the velbeLio software.
		/// </summary>
		/// <returns>Returns the software version.</returns>
        public static string GetVersion()
        {
            string versionText;
            try
            {
                StringBuilder stringBuffer = new StringBuilder(256);
                // The capacity, 256, is passed as maxChars so the native side knows the buffer
                // size. With no CharSet given, the StringBuilder marshals as ANSI.
                DLL_CallStatus callStatus = amBXDLL.GetVersion(stringBuffer, stringBuffer.Capacity);
                switch (callStatus)
                {
                    case (DLL_CallStatus.DLL_OK):
                        if (stringBuffer != null)
                        {
                            versionText = stringBuffer.ToString();
                        }
                        else
                        {
                            versionText = "no version specified.";
                        }
                        break;
                    default:
                        DCTools.Log(DCTools.ReportType.Error, "amBXDLL.GetVersion() returned invalid status: {0}.", callStatus);
                        versionText = "DCUI error retrieving version.";
                        break;
                }
            }
            catch (Exception exception)
            {
                DCTools.Log(DCTools.ReportType.Error, "DLL_GetVersion() exception: {0}", exception);
                // A failure here also changes the shared connection status, not just the returned
                // text.
                amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND;
                versionText = "DLL exception";
            }
            return versionText;
        }

        /// <summary>
        /// Method to search for servers.
        /// </summary>
        /// <returns>Returns whether the search succeeded.</returns>
        private static DLL_CallStatus FindServers()
        {
            try
            {
                // Exceptions map to DLL_ERROR_DLL_NOT_FOUND, which RequestServers treats as final.
                return (amBXDLL.FindServers());
            }
            catch (Exception exception)
            {
                DCTools.Log(DCTools.ReportType.Error, "DLL_FindServers() exception: {0}", exception);
                return (DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND);
            }
        }

		/// <summary>
		/// Sends a byte array to one of the velbeLio servers.
		/// </summary>
		/// <param name="ID">The server ID to which to send the array.</param>
		/// <param name="data">The array to send.</param>
		/// <returns>Returns whether the array was successfully sent.</returns>
        public static DLL_CallStatus SendData(int ID, byte[] data)
        {
            DLL_CallStatus status;
            try
            {
                // The length always comes from the array itself. A null array throws at
                // data.Length, and that is caught below like any other DLL failure.
                status = amBXDLL.SendData(ID, data, data.Length);
            }
            catch (Exception exception)
            {
                DCTools.Log(DCTools.ReportType.Error, "DLL_SendData() exception: {0}", exception.Message);
                DCTools.Log(DCTools.ReportType.Error, "    ID={0}, data= {1}", ID, DCTools.TEST_PrintDataBytes(data));
                status = DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND;
                // Only an exception changes the connection status. Error codes returned by the DLL
                // are logged and returned, but leave the status as it was.
                amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND;
            }
            switch (status)
            {
                case DLL_CallStatus.DLL_ERROR_NOT_INITIALISED:
                    DCTools.Log(DCTools.ReportType.Warning, "Attempt to send data when velbeLio System connection is not initialized. Data={0}", DCTools.TEST_PrintDataBytes(data));
                    break;
                case DLL_CallStatus.DLL_ERROR_NOT_CONNECTED:
                    DCTools.Log(DCTools.ReportType.Warning, "Unable to send data to server '{0}': error={1} (Server has disconnected?). Data={2}", ID, status, DCTools.TEST_PrintDataBytes(data));
                    break;
                case DLL_CallStatus.DLL_ERROR_SEND_FAILED:
                    DCTools.Log(DCTools.ReportType.Warning, "Unable to send data to server '{0}': error={1}; data={2}", ID, status, DCTools.TEST_PrintDataBytes(data));
                    break;
                case DLL_CallStatus.DLL_ERROR_UNKNOWN_ID:
                    DCTools.Log(DCTools.ReportType.Warning, "Unable to send data to server '{0}': unknown ID (Server has disconnected?). Data={1}", ID, DCTools.TEST_PrintDataBytes(data));
                    break;
                case DLL_CallStatus.DLL_OK:
                    break;
                default:
                    DCTools.Log(DCTools.ReportType.Error, "amBXDLL.SendData() returned invalid status: {0}.", status);
                    break;
            };
            return (status);
        }

		/// <summary>
		/// Sends a script to the velbeLio system.
		/// </summary>
		/// <param name="script">The script that should be sent to the system.</param>
        public static void SendScript(string script)
        {
            // in a lock: Do the SetScript operation (posted in the queue) on velbeLioSystem's thread.
            lock (currentScriptLock)
            {
                // Only the newest script is kept. SetScript reads it when the posted message runs,
                // so if several calls land before the message thread gets to them, each queued
                // SetScript acts on the latest value. This lock pairs with the one in SetScript.
                currentScript = script;
                messageHandler.PostMessage(new velbeLioSystem.ActionMessage(new ActionMessage.NoArgActionFunction(velbeLioSystem.SetScript)));
            }
        }

        /// <summary>
        /// Stops a running script
        /// </summary>
        public static void StopScript()
        {
            lock ( currentScriptLock )
            {
                // Null means "no script". SetScript then stops a running script and sends nothing
                // new.
                currentScript = null;
                messageHandler.PostMessage(new velbeLioSystem.ActionMessage(new ActionMessage.NoArgActionFunction(velbeLioSystem.SetScript)));
            }
        }


        /// <summary>
        /// Used by velbeLioSystem to implement a delayed action that will start a script. 
        /// </summary>
        private static void SetScript()
        {
            // Ideally this should catch any exceptions from within the lock, only.
            try
            {
                DLL_CallStatus callStatus;
                // protect against multiple access (SendScript() is called by the viewmodel)
                lock (currentScriptLock)
                {
                    // A running script is always stopped first, and any pending script is sent
                    // afterwards. When nothing is running, a script is sent only if currentScript
                    // is non-null. A null script with nothing running makes no DLL call at all.
                    if (currentScriptRunning)
                    {
                        callStatus = amBXDLL.StopScript();
                        DCTools.Log(DCTools.ReportType.Info, "StopScript() returned {0}.", callStatus);
                        switch (callStatus)
                        {
                            case DLL_CallStatus.DLL_ERROR_NOT_INITIALISED:
                                // this may happen while stopping a script
                                DCTools.Log(DCTools.ReportType.Warning, "Cannot stop scene: {0}.", callStatus);
                                break;
                            // success
                            case DLL_CallStatus.DLL_OK:
                                // Only a DLL_OK stop clears the running flag. On any other result
                                // the flag stays true, so the next SetScript tries to stop again
                                // before sending anything.
                                currentScriptRunning = false;
                                break;
                            case DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND:
                                // dll borked
                            default:
                                DCTools.Log(DCTools.ReportType.Error, "Internal error, unexpected return from StopScript(): {0}.", callStatus);
                                break;
                        }
                        
                        // After a successful stop, a pending script leads to a direct nested call:
                        // running is now false and the nested call sends currentScript. The lock
                        // is re-entrant, so recursing while holding it does not deadlock. Calling
                        // directly instead of posting keeps the stop and the send inside one lock
                        // hold, so SendScript and StopScript cannot change currentScript in
                        // between. If the stop failed, running is still true and SetScript is
                        // posted again after DefaultTimeout to try the stop again, as
                        // RequestServers retries.
                        if (currentScript != null) // new script has been assigned to be started when this one finished
                        {
                            if (currentScriptRunning)
                            {
                                messageHandler.PostMessage(new velbeLioSystem.ActionMessage(new ActionMessage.NoArgActionFunction(velbeLioSystem.SetScript), ActionMessage.DefaultTimeout));
                            }
                            else
                            {
                                // restart if we accidentally got our timing wrong
                                SetScript(); // do not use messageHandler, we are in it already.
                            }
                        }
                    }
                    else if (currentScript != null) // not running, no reason to call stop.
                    {
                        // send script to DLL. This may fail when the previous script didn't stop immediately. Currently this implementation can only work when the
                        // current script has ended.
                        callStatus = amBXDLL.SendScript(currentScript, currentScript.Length);
                        DCTools.Log(DCTools.ReportType.Info, "SendScript() returned {0}. Script='{1}'.", callStatus, DCTools.VelbeLioScriptToString(currentScript));

                        // NB when we send a new script, the old script is automatically stopped. Subsequent calls to StopScript() are not required.
                        switch ( callStatus )
                        {
                            case DLL_CallStatus.DLL_ERROR_NOT_INITIALISED:
                            case DLL_CallStatus.DLL_ERROR_NOT_CONNECTED:
                            case DLL_CallStatus.DLL_ERROR_CREATE_APPLICATION_FAILED:
                            case DLL_CallStatus.DLL_ERROR_CREATE_ENGINE_CLIENT_FAILED:
                                DCTools.Log(DCTools.ReportType.Error, "Could not start script: {0}.", callStatus);
                                break;
                            case DLL_CallStatus.DLL_ERROR_SEND_FAILED:
                                // this means the previous script is not stopped yet and a new script could not be send.
                                // resetting script (which stops the old and sends the new.
                                DCTools.Log(DCTools.ReportType.Warning, "Failed to send script: {0}. Retrying.", callStatus);
                                // The retry is posted with DefaultTimeout, as RequestServers retries,
                                // and sends whatever currentScript is by then.
                                messageHandler.PostMessage(new velbeLioSystem.ActionMessage(new ActionMessage.NoArgActionFunction(velbeLioSystem.SetScript), ActionMessage.DefaultTimeout));
                                break;
                            case DLL_CallStatus.DLL_OK:
                                // Only a DLL_OK send marks a script as running. After any other
                                // result the flag stays false, so a later StopScript makes no DLL
                                // stop call.
                                currentScriptRunning = true;
                                break;
                            default:
                                DCTools.Log(DCTools.ReportType.Error, "Internal error, unexpected return from SendScript(): {0}.", callStatus);
                                break;
                        }
                    }
                }// end lock
            }// end try
            catch (Exception exception)
            {
                DCTools.Log(DCTools.ReportType.Error, "DLL_SetScript() exception: {0}", exception);
                // Any exception in here, including the DLL failing to load on first use, marks the
                // connection as DLL_ERROR_DLL_NOT_FOUND. currentScriptRunning keeps whatever value
                // it had before the call that threw.
                amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND;
            }
        }
		/////////////////////
		// Private functions
		/////////////////////

        /// <summary>
        /// Primary event handler for inter-thread communication. We want to broadcast events where possible.
        /// </summary>
        /// <param name="message">Inter-thread message that needs to be processed.</param>
        private static void DispatchMessage(MessageHandler.Message message)
         {
             // There may be more than 1 constitent that is interested in funciton received messages,
             // so they are always broadcast.
             if (message is velbeLioFunctionReceivedMessage)
             {
                 // This runs on the message thread. Events are raised synchronously here, so
                 // subscribers run on that thread, not the UI thread, and a slow subscriber delays
                 // every later message.
                 velbeLioFunctionReceivedMessage functionRecceivedMessage = (velbeLioFunctionReceivedMessage)message;
                 // A function with null data, or one arriving with no subscribers, is dropped
                 // without a log entry.
                 if (functionRecceivedMessage.localFunctionData != null && FunctionReceived != null)
                 {
                     FunctionReceived(functionRecceivedMessage.serverID, functionRecceivedMessage.localFunctionData);
                 }
             }
             else if (message is velbeLioServerFoundMessage)
             {
                 if (ServerFound != null)
                 {
                     ServerFound((message as velbeLioServerFoundMessage).serverID);
                 }
             }
             else if (message is velbeLioSystem.ActionMessage)
             {
                ((message as velbeLioSystem.ActionMessage)).Execute();
             }
             else if (message is velbeLioServerLostMessage)
             {
                 if (ServerLost != null)
                 {
                     ServerLost((message as velbeLioServerLostMessage).serverID);
                 }
             }
             else
             {
                 // Unknown message types are logged and otherwise ignored.
                 DCTools.Log(DCTools.ReportType.Error, "Unknown velbeLioSystem message type: {0}.", message);
             }
         }

		/// <summary>
		/// Is called by the velbeLio DLL whenever a server is found.
		/// </summary>
		/// <param name="ID">The server ID of the server that was found.</param>
		private static void ServerFoundCB(int ID)
		{
            // Invoke the callback only if the DLL has found a serverID; Call the callback multiple
            // times upon successive DLL_Accept() iterations if multiple servers were found. (since manual says
            // DLL_Accept() & DLL_FindServer() return only 1 server at a time).
            if (ID != velbeLioSystem.INVALID_ID)
            {
                // IDs below INVALID_ID carry a negated error code rather than a server. For
                // example, an ID of -5 is reported as error 5 through -ID. Zero and positive IDs
                // are treated as real servers and passed on to the message thread.
                if (ID < velbeLioSystem.INVALID_ID)
                {
                    // Unexpected errors are beyond the control of DCUI. (DLL could not allocate memory etc).
                    DCTools.Log(DCTools.ReportType.DLLError, "A server connection could not be established: {0}.", DCTools.GetAmBXAPIError(-ID));
                }
                else
                {
                    
                    // Now process the event on the proper thread.
                    messageHandler.PostMessage(new velbeLioServerFoundMessage(ID));
                }
			}
            else
            {
                //*** This condition is a bug in VelbeLio API v1.6 -- it will likely never get called since now (v1.7) DLL would crash if Accept() fails.
                
                // Error establishing connection
                // We don't need to report this error with priority: the server just may not be available.
                DCTools.Log(DCTools.ReportType.Warning, "A server connection could not be established (Accept() failed). Retrying FindServers() in {0} milliseconds.", ActionMessage.DefaultTimeout);
        
                // Retry finding servers.
                messageHandler.PostMessage(new RequestServersActionMessage(ActionMessage.DefaultTimeout));
            }
		}

		/// <summary>
		/// Is called by the velbeLio DLL whenever a server is lost.
		/// </summary>
		/// <param name="ID">The ID of the server that is lost.</param>
		private static void ServerLostCB(int ID)
		{
            // Posting moves the event off the DLL's calling thread, so subscriber code never runs
            // on the DLL's thread.
            messageHandler.PostMessage(new velbeLioServerLostMessage(ID));
		}

		/// <summary>
		/// Is called by the velbeLio DLL whenever a function is received.
		/// </summary>
		/// <param name="ID">The ID of the server from which the function is received.</param>
		/// <param name="functionData">The data of the function.</param>
		/// <param name="dataLength">The number of bytes in the data.</param>
        private static void FunctionReceivedCB(int ID, IntPtr functionData, int dataLength)
        {
            if (ID != INVALID_ID)
            {
                messageHandler.PostMessage(new velbeLioFunctionReceivedMessage(ID, functionData, dataLength));
            }
            else
            {
                // When ID is INVALID_ID, the pointer argument carries an error code instead of
                // data. It is read as an integer, and nothing is posted, so FunctionReceived is
                // not raised.
                DCTools.Log(DCTools.ReportType.Warning, "ReadFunction() returned error {0}.", DCTools.GetAmBXAPIError(functionData.ToInt32()));
            }
        }

        /// <summary>
        /// Tells the VelbeLio SDK to dump function data.
        /// </summary>
        /// <param name="data">IntPtr to the debug text.</param>
        /// <param name="dataLength"></param>
        private static void DebugDataCB(IntPtr data, int dataLength)
        {
            // Debug text is logged directly on the DLL's calling thread rather than posted. It is
            // decoded as UTF-8 using the given byte length.
            DCTools.Log(DCTools.ReportType.DLL, Encoding.UTF8.GetString(DCTools.CopyToLocalByteArray(data, dataLength)));
        }

        /////////////////
		// Private data
		/////////////////

		/// <summary>Delegate type, which the router needs to implement in order
		/// to handle this event, that a server is found.</summary>
		private delegate void ServerFoundCallback(int ID);
		/// <summary>Delegate type, which the router needs to implement in order
		/// to handle this event, that a server is lost.</summary>
		private delegate void ServerLostCallback(int ID);
		/// <summary>Delegate type, which the router needs to implement in order
		/// to handle this event, that a function is received.</summary>
		private delegate void FunctionReceivedCallback(int ID, IntPtr functionData,
			int dataLength);

        /// <summary>Delegate type, which the presentation needs to implement in order
        /// to handle this event, that debug data is received from the amBXDLLWrapper's log.</summary>
        private delegate void DebugDataCallback(IntPtr data, int dataLength);

        /// <summary>
        /// Tells amBXDLL where to send DLL->DCUI ServerFound Events.
        /// Constraints: must be public (or the amBXDLL thread dies) and cannot be set to new() (or the amBXDLL thread dies).
        /// </summary>
        private static ServerFoundCallback serverFoundCB = new ServerFoundCallback(ServerFoundCB);
        /// <summary>
        /// Tells amBXDLL where to send DLL->DCUI ServerLost Events.
        /// Constraints: must be public (or the amBXDLL thread dies) and cannot be set to new() (or the amBXDLL thread dies).
        /// </summary>
        private static ServerLostCallback serverLostCB = new ServerLostCallback(ServerLostCB);
        /// <summary>
        /// Tells amBXDLL where to send DLL->DCUI FunctionReceived Events.
        /// Constraints: must be public (or the amBXDLL thread dies) and cannot be set to new() (or the amBXDLL thread dies).
        /// </summary>
        private static FunctionReceivedCallback functionReceivedCB = new FunctionReceivedCallback(FunctionReceivedCB);
        /// <summary>
        /// Tells amBXDLL where to send debug data.
        /// Constraints: must be public (or the amBXDLL thread dies) and cannot be set to new() (or the amBXDLL thread dies).
        /// </summary>
        private static DebugDataCallback debugDataCB = new DebugDataCallback(DebugDataCB);
        // Keep track if DLL is available for communications
        private static DLL_CallStatus amBXDLLConnectionStatus = DLL_CallStatus.DLL_ERROR_NOT_INITIALISED;
        /// <summary>The currently set script.</summary>
        private static string currentScript;
        /// <summary>Whether a script is currently running.</summary>
        private static bool currentScriptRunning;
        /// <summary>Handles the messages on velbeLioSystem's own thread.</summary>
        private static MessageHandler messageHandler;
        /// <summary>Lock protecting the currently set script.</summary>
        static object currentScriptLock = new object();


        #region amBXDLLDllImports
        /// <summary>
        /// encapsulates DLL imports for DCUI to use
        /// </summary>
        static class amBXDLL
        {
            /// <summary>
            /// The imports set no CharSet, so string and StringBuilder arguments marshal as ANSI.
            /// The DLL is loaded on the first call, which is where a load failure surfaces as an
            /// exception.
            /// </summary>
            const string VELBELIO_DLL_PATH = "amBXDLL.dll";

            /// <summary>
            /// initializes the DLL with callbacks -- one per ServerFound, ServerLost, FunctionReceived, and Debug
            /// </summary>
            /// <param name="serverFoundCB">The callback when servers are found</param>
            /// <param name="serverLostCB">The callback when servers are lost</param>
            /// <param name="functionReceivedCB">The callback when functions are received</param>
            /// <param name="debugDataCB">The callback for receiving debug data (useful for logging)</param>
            /// <returns></returns>
            [DllImport(VELBELIO_DLL_PATH)]
            static extern DLL_CallStatus DLL_Startup(ServerFoundCallback serverFoundCB, ServerLostCallback serverLostCB, FunctionReceivedCallback functionReceivedCB, DebugDataCallback debugDataCB);

            /// <summary>
            /// shuts down the DLL
            /// </summary>
            [DllImport(VELBELIO_DLL_PATH)]
            static extern void DLL_Shutdown();

            /// <summary>
            /// Gets the current SDK version
            /// </summary>
            /// <param name="stringBuffer">The version number</param>
            /// <param name="maxChars"></param>
            /// <returns></returns>
            [DllImport(VELBELIO_DLL_PATH)]
            static extern DLL_CallStatus DLL_GetVersion(StringBuilder stringBuffer, int maxChars);

            /// <summary>
            /// Find the velbeLio server and start listening
            /// </summary>
            /// <returns></returns>
            [DllImport(VELBELIO_DLL_PATH)]
            static extern DLL_CallStatus DLL_FindServers();

            /// <summary>
            /// Sends data to a server
            /// </summary>
            /// <param name="ID"></param>
            /// <param name="data"></param>
            /// <param name="dataLength"></param>
            /// <returns></returns>
            [DllImport(VELBELIO_DLL_PATH)]
            static extern DLL_CallStatus DLL_SendData(int ID, byte[] data, int dataLength);

            /// <summary>
            /// Sends a script to a server (must open bracket, creator, and terminate with a valid frame)
            /// </summary>
            /// <param name="pScript"></param>
            /// <param name="scriptLen"></param>
            /// <returns></returns>
            [DllImport(VELBELIO_DLL_PATH)]
            static extern DLL_CallStatus DLL_SendScript(string pScript, int scriptLen);

            /// <summary>
            /// Stops a running script. Undefined behavior when stopping non-running script (0 command frame, etc?)
            /// </summary>
            /// <returns></returns>
            [DllImport(VELBELIO_DLL_PATH)]
            static extern DLL_CallStatus DLL_StopScript();

            // these wrap the DllImports to make using DLL easier

            internal static DLL_CallStatus Startup(ServerFoundCallback serverFoundCB, ServerLostCallback serverLostCB, FunctionReceivedCallback functionReceivedCB, DebugDataCallback debugDataCB)
            {
                // These wrappers add no handling of their own. Exceptions from the imports reach
                // the velbeLioSystem methods that call them.
                return DLL_Startup(serverFoundCB, serverLostCB, functionReceivedCB, debugDataCB);
            }

            internal static void Shutdown()
            {
                DLL_Shutdown();
            }

            internal static DLL_CallStatus GetVersion(StringBuilder stringBuffer, int maxChars)
            {
                return DLL_GetVersion(stringBuffer, maxChars);
            }

            internal static DLL_CallStatus FindServers()
            {
                return DLL_FindServers();
            }

            internal static DLL_CallStatus SendData(int ID, byte[] data, int dataLength)
            {
                return DLL_SendData(ID, data, dataLength);
            }

            internal static DLL_CallStatus SendScript(string pScript, int scriptLen)
            {
                return DLL_SendScript(pScript, scriptLen);
            }

            internal static DLL_CallStatus StopScript()
            {
                return DLL_StopScript();
            }
        }
        #endregion amBXDLLDllImports
        #region velbeLioSystemMessageHandling
        
        /// <summary>
        /// Generic class for doing work on VelbelioSystem's private thread (such as 'Shutdown' and 'SetScript')
        /// </summary>
        public class ActionMessage : MessageHandler.Message
		{
			/// <summary>Default amount of time to wait in between successive attempts to connect</summary>
            public const int DefaultTimeout = 1000;

            /// <summary>Property for the amount of time to wait</summary>
			public int MillisToWait
			{
				get { return millisToWait; }
				protected set { millisToWait = value; }
			}

            /// <summary>
            /// The 'no arguments' constructor.
            /// </summary>
            /// <param name="noArgAction"></param>
            /// <param name="millisToWait"></param>
			public ActionMessage(NoArgActionFunction noArgAction, int millisToWait)
			{
				MillisToWait = millisToWait;
				this.noArgAction = noArgAction;
			}

            /// <summary>
            /// Constructor that sets the action to what is passed
            /// </summary>
            /// <param name="action"></param>
            /// <param name="param"></param>
            /// <param name="millisToWait"></param>
			public ActionMessage(ActionFunction action, object param, int millisToWait)
			{
				MillisToWait = millisToWait;
				this.action = action;
				this.param = param;
			}

            /// <summary>
            /// Constructor that sets the action to what is passed and sets the time to wait to 0.
            /// </summary>
            /// <param name="action"></param>
            /// <param name="param"></param>
            public ActionMessage(ActionFunction action, object param)
                : this(action, param, 0)
			{
			}

            /// <summary>
            /// Constructor that sets the no-arg action to what is passed and sets the time to wait to 0.
            /// </summary>
            /// <param name="action"></param>
			public ActionMessage(NoArgActionFunction action)
				: this(action, 0)
			{
			}

            /// <summary>
            /// executes the code that the action defines (calls ActionFunction('object') or NoArgActionFunction()).
            /// </summary>
			public void Execute()
			{
                // The wait happens before the action, on the dispatching thread. A value of zero
                // or below means no wait.
                if (MillisToWait > 0)
                {
                    Thread.Sleep(MillisToWait);
                }

                // If both actions were set, the no-arg action wins. Each constructor sets only one
                // of them.
                if (noArgAction != null)
                {
                    noArgAction();
                }
                else if (action != null)
                {
                    action(param);
                }
                else
                {
                    DCTools.Log(DCTools.ReportType.Error, "Internal error: one action must be specified.");
                }
			}

			/// <summary>Private member that contains the action to take.</summary>
			private NoArgActionFunction noArgAction;

            /// <summary>
            /// Private member that contains the action to take.
            /// </summary>
			private ActionFunction action;

            /// <summary>
            /// Private member that contains the action to execute on.
            /// </summary>
			private object param;

            /// <summary>
            /// Private member that contains the amount of time to wait.
            /// </summary>
			private int millisToWait;

			/// <summary>Type for the action method.</summary>
			public delegate void ActionFunction(object param);

            /// <summary>Type for the no-arg action method.</summary>
			public delegate void NoArgActionFunction();
		}

        /// <summary>
        /// Request servers action message.
        /// </summary>
		public class RequestServersActionMessage : ActionMessage
		{
            /// <summary>
            /// Constructor. Sets the action to velbeLioSystem static RequestServers().
            /// </summary>
            public RequestServersActionMessage()
                : base(new ActionMessage.NoArgActionFunction(velbeLioSystem.RequestServers))
			{
			}

            /// <summary>
            /// Constructor. Sets the action to velbeLioSystem static RequestServers() and waits the given amount of millis.
            /// </summary>
            /// <param name="millisToWait">The time to wait in milliseconds.</param>
            public RequestServersActionMessage(int millisToWait)
                : base(new ActionMessage.NoArgActionFunction(velbeLioSystem.RequestServers), millisToWait)
			{
			}
		}

        /// <summary>
        /// Parent class for inter-thread meassages (stuff like servers found, server lost, function received, etc).
        /// </summary>
		public abstract class IncomingMessage : MessageHandler.Message
		{
            /// <summary>
            /// ID of the server sending the message.
            /// </summary>
			public int serverID;

            /// <summary>
            /// Constructor for the incoming message.
            /// </summary>
            /// <param name="serverID"></param>
			public IncomingMessage(int serverID)
			{
				this.serverID = serverID;
			}
		}

        /// <summary>
        /// A server found message.
        /// </summary>
		public class velbeLioServerFoundMessage : IncomingMessage
		{
            /// <summary>
            /// Constructor that sets the message type to server found plus who it came from.
            /// </summary>
            /// <param name="serverID">The server that found a server.</param>
            internal velbeLioServerFoundMessage(int serverID)
				: base(serverID)
			{
			}
		}

        /// <summary>
        /// A server lost message.
        /// </summary>
		public class velbeLioServerLostMessage : IncomingMessage
		{
            /// <summary>
            /// Constructor that sets the message type to a server returning that the server has been lost.
            /// </summary>
            /// <param name="serverID">The ID of the server that sent the message.</param>
			internal velbeLioServerLostMessage(int serverID)
				: base(serverID)
			{
			}
		}

        /// <summary>
        /// A function received message.
        /// </summary>
		public class velbeLioFunctionReceivedMessage : IncomingMessage
		{
            /// <summary>
            /// Data being sent.
            /// </summary>
			public byte[] localFunctionData;

            /// <summary>
            /// Constructor for a function received message.
            /// </summary>
            /// <param name="serverID">The ID of the server that sent the function received message.</param>
            /// <param name="functionData">The contents of the function.</param>
            /// <param name="dataLength">The length of the function.</param>
			internal velbeLioFunctionReceivedMessage(int serverID, IntPtr functionData, int dataLength)
				: base(serverID)
			{
				// The bytes are copied here because this constructor runs inside
				// FunctionReceivedCB, on the DLL's calling thread, before the message is queued.
				// Subscribers only ever see this managed copy, never the native pointer.
				localFunctionData = DCTools.CopyToLocalByteArray(functionData, dataLength);
			}
		}

		#endregion velbeLioSystemMessageHandling
    };
}
