/*
 * Handles one server, identified by Id, in both directions. Outgoing commands are posted to a
 * per-server message handler thread. That thread calls DispatchCommand, which serialises each
 * command and sends it through velbeLioSystem.SendData with up to three attempts. Incoming
 * function data is tried first as an XML script, then as binary Get commands. Scripts build up
 * serverScript, the XML record of this server's registered device nodes, and register or retract
 * devices through DeviceData. Discard forgets every recorded device and shuts the handler down;
 * messageHandlerLock keeps posting and shutdown from overlapping.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
    class Server
    {
        /// <summary>
        /// Used in the thread name, in log lines, as the SendData target, in command identifiers,
        /// and when devices are created.
        /// </summary>
        internal int Id { get; set; }
        /// <summary>
        /// Set to null once shut down; PostCommand checks it under messageHandlerLock.
        /// </summary>
        private MessageHandler messageHandler;
        private object messageHandlerLock;
        /// <summary>
        /// Null until the first script is parsed. Its root is a copy of that script's root without
        /// children, and its children are the imported nodes of registered devices.
        /// </summary>
        private XmlDocument serverScript;

        /// <summary>
        /// The handler thread starts as soon as the handler is constructed. The registration
        /// request is posted here, so it is queued before any command posted after construction.
        /// </summary>
        internal Server(int id)
        {
            this.Id = id;
            this.messageHandlerLock = new object();
            lock (this.messageHandlerLock)
            {
                // The thread is named, for example, "Server 3 thread", and it passes every queued
                // message to DispatchCommand.
                this.messageHandler = new ServerMessageHandler(String.Format("Server {0} thread", this.Id), this.DispatchCommand);
            }
            this.PostCommand(new DCGetRegistrationCommand());
        }

        /// <summary>
        /// Shuts the handler down if Discard has not already done so; a second call does nothing
        /// because the field is already null.
        /// </summary>
        ~Server()
        {
            this.ShutdownMessageHandler();
        }

        /// <summary>
        /// Runs on the handler thread, which dispatches one message at a time. Commands are
        /// therefore sent one after another in the order they were posted, and those posted before
        /// a shutdown are still sent first.
        /// </summary>
        private void DispatchCommand(MessageHandler.Message message)
        {
            DCCommand command = message as DCCommand;
            if (command == null)
            {
                // Internal error - should never happen
                DCTools.Log(DCTools.ReportType.Error, "Internal error: this message is not an DCCommand: {0}!", message);
                return;
            }
            this.SendCommand(command);
        }

        /// <summary>
        /// Removes every recorded device node and its DeviceData, then shuts the handler down.
        /// initiatedByDCUI changes only the log text; both branches remove nodes in the same way.
        /// </summary>
        internal void Discard(bool initiatedByDCUI)
        {
            if (this.serverScript != null)
            {
                // ToList copies the children first because RetractDeviceNode removes them from
                // this same parent; looping over the live child list while removing would skip
                // nodes.
                foreach (XmlNode node in this.serverScript.DocumentElement.ChildNodes.Cast<XmlNode>().ToList())
                {
                    if (node is XmlElement && 
                        DCTools.IdentifierEquals(node.Name, DCProtocol.tag_device))
                    {
                        // Either way the node is removed below without any retraction message
                        // being sent.
                        if (initiatedByDCUI)
                        {
                            // Sever is being 'discarded' because a 'dccontrollerus' process has exited.

                            DCTools.Log(DCTools.ReportType.Minor, "Removing node '{0}' from serverID={1} without retraction.",
                                DCTools.GetVelbeLioStyleText(node, DCProtocol.tag_name),
                                this.Id
                                );
                        }
                        else
                        {
                            // Sever is being 'discarded' because the corresponding 'dccontroller' process has exited
                            // (but this 'dccontrollerus' process has NOT exited).

                            DCTools.Log(DCTools.ReportType.Minor, "Removing node '{0}' from serverID={1} without retraction (see Tracker CCR232).",
                                DCTools.GetVelbeLioStyleText(node, DCProtocol.tag_name),
                                this.Id
                                );
                        }

                        // No retraction, just forget everything about this node.

                        this.RetractDeviceNode(node, this.serverScript.DocumentElement);
                    }
                }
            }
            else
            {
                // serverScript is still null, meaning no script was ever parsed through this
                // server.
                DCTools.Log(DCTools.ReportType.Warning, "Server '{0}' discarded without ever registering anything.", this.Id);
                DCTools.Log(DCTools.ReportType.Other, "Triggering RequestServers() manually.");
                velbeLioSystem.RequestServers();
            }

            // Runs after device removal in both branches.
            this.ShutdownMessageHandler();
        }

        /// <summary>
        /// Shares its lock with PostCommand, so a post cannot reach a handler after it has been
        /// shut down. Setting the field to null makes later posts log a warning and makes repeated
        /// calls do nothing.
        /// </summary>
        private void ShutdownMessageHandler()
        {
            lock (this.messageHandlerLock)
            {
                if (this.messageHandler != null)
                {
                    this.messageHandler.Shutdown();
                    this.messageHandler = null;
                }
            }
        }

        /// <summary>
        /// The script test only looks at the first byte. Data that fails it is parsed as binary Get
        /// commands, and if that finds none the bytes are logged.
        /// </summary>
        internal void ProcessFunction(byte[] functionData)
        {
            if (this.AttemptToProcessScript(functionData))
            {
                // Cool
            }
            else if (this.AttemptToProcessCommand(functionData))
            {
                // Cool
            }
            else
            {
                this.FailProcessFunction(functionData);
            }
        }

        private void FailProcessFunction(byte[] functionData)
        {
            // Unexpected: maybe time to complain!
            DCTools.Log(DCTools.ReportType.Warning, "Unrecognized function data: ID={0}, data={1}",
                this.Id,
                DCTools.TEST_PrintDataBytes(functionData)
                );
        }

        /// <summary>
        /// Returns true for any non-empty data that starts with '&lt;'. Such data is never tried as
        /// a binary command, even when XML parsing throws, because the exception is only logged.
        /// </summary>
        private bool AttemptToProcessScript(byte[] functionData)
        {
            // Note: ASCII '<' is 0x3C=60

            bool isScript = false;
            if (functionData != null &&
                functionData.Length > 0 &&
                functionData[0] == 0x3C)
            {
                // This is a script :
                isScript = true;

                // The whole buffer is decoded as UTF-8 before parsing.
                string functionText = System.Text.Encoding.UTF8.GetString(functionData);

                // Function will only be printed if the log level is high enough
                DCTools.TEST_PrintFunction(this.Id, functionText);

                try
                {
                    XmlDocument scriptDoc = new XmlDocument();
                    // With no resolver, LoadXml fetches no external DTD or entity.
                    scriptDoc.XmlResolver = null;

                    scriptDoc.LoadXml(functionText);
                    // If this throws, the catch below logs it and the rest of the script is
                    // skipped.
                    DCTools.CheckVelbeLioRoot(scriptDoc);

                    if (this.serverScript == null)
                    {
                        // Create a blank script root to initialise it:
                        this.serverScript = new XmlDocument();
                        // A shallow import copies the root element without its children;
                        // registered devices are appended to it later.
                        XmlNode velbeLio = this.serverScript.ImportNode(scriptDoc.DocumentElement, false);
                        this.serverScript.AppendChild(velbeLio);
                    }

                    // Note: it's legal for a script to contain multiple device and/or retraction nodes:
                    foreach (XmlNode node in scriptDoc.DocumentElement.ChildNodes)
                    {
                        // Only elements count; other node types such as comments are skipped
                        // silently.
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            if (DCTools.ElementTagEquals(node, DCProtocol.tag_device))
                            {
                                // Nodes are handled in document order, so one script can register
                                // a device and retract another.
                                this.ProcessDeviceNode(node, this.serverScript.DocumentElement);
                            }
                            else if (DCTools.ElementTagEquals(node, DCProtocol.tag_version))
                            {
                                // Note: currently we have nothing to do with version tag.
                            }
                            else if (DCTools.ElementTagEquals(node, DCProtocol.tag_retract))
                            {
                                // serverScript is non-null by now, because it was created above if
                                // needed.
                                this.ProcessRetractionScript(node);
                            }
                            else
                            {
                                DCTools.Log(DCTools.ReportType.Warning, "Unrecognized script node: '{0}' ignored.",
                                    node.Name);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DCTools.Log(DCTools.ReportType.Warning, "Exception: {0}'", ex.Message);
                }

                if (isScript)
                {
                    DCTools.Log(DCTools.ReportType.Minor, "Successful.");
                }
                else
                {
                    DCTools.Log(DCTools.ReportType.Warning, "Failed.");
                }
            }

            return isScript;
        }

        /// <summary>
        /// Each device element inside the retraction removes the matching registered device. Any
        /// other element, or any non-element child, is logged and skipped.
        /// </summary>
        private void ProcessRetractionScript(XmlNode retractionNode)
        {
            foreach (XmlNode retractedNode in retractionNode.ChildNodes)
            {
                if (retractedNode is XmlElement)
                {
                    if (DCTools.ElementTagEquals(retractedNode, DCProtocol.tag_device))
                    {
                        this.RetractDeviceNode(retractedNode, serverScript.DocumentElement);
                    }
                    else
                    {
                        DCTools.Log(DCTools.ReportType.Warning, "Invalid script node: '{0}' ignored.",
                            retractedNode.Name);
                    }
                }
                else
                {
                    DCTools.Log(DCTools.ReportType.Warning, "Node '{0}' has unexpected child node of type '{1}': ignored.",
                        retractionNode.Name, retractedNode.NodeType);
                }
            }
        }

        /// <summary>
        /// Looks for a recorded device among the children of existingDeviceParent. The DeviceData
        /// is removed before the XML node, so the two records are cleared together. An unknown
        /// device changes nothing and is only logged.
        /// </summary>
        private void RetractDeviceNode(XmlNode deviceToRetract, XmlNode existingDeviceParent)
        {
            XmlNode existingDevice = DCTools.GetExistingMatchingNode(deviceToRetract, existingDeviceParent);

            if (existingDevice != null)
            {
                DeviceData.RemoveDevice(existingDevice);
                existingDeviceParent.RemoveChild(existingDevice);
            }
            else
            {
                DCTools.Log(DCTools.ReportType.Warning, "Attempt to retract unknown device '{0}' ignored.",
                    DCTools.GetVelbeLioStyleText(deviceToRetract, DCProtocol.tag_name)
                    );
            }
        }

        /// <summary>
        /// Part 1 checks each required field in turn. The first failure logs and returns before
        /// serverScript or DeviceData is touched, so a rejected device leaves no state behind. Part
        /// 2 runs only when every check passes.
        /// </summary>
        private void ProcessDeviceNode(XmlNode candidateNode, XmlNode existingParent)
        {
            // -------------------------------------------------
            // Part 1 : consistency check:
            // -------------------------------------------------

            // Note: don't use GetVelbeLioStyleText() here for the registration check as that supplies
            // the default 'blah' if it's missing!  We don't want to supply a default, we want to see clearly
            // if it's missing from a device registration.

            String vendor = DCTools.GetNodeText(candidateNode[DCProtocol.tag_vendor]);
            if (String.IsNullOrEmpty(vendor))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device has no vendor. Ignore.");
                return;
            }

            // The vendor must match DCProtocol.vendor under IdentifierEquals.
            if (!DCTools.IdentifierEquals(vendor, DCProtocol.vendor))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device vendor '{0}' not supported. Ignore.", vendor);
                return;
            }


            String name = DCTools.GetNodeText(candidateNode[DCProtocol.tag_name]);
            if (String.IsNullOrEmpty(name))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device has no name. Ignore.");
                return;
            }

            String controlDevice = DCTools.GetNodeText(candidateNode[DCProtocol.tag_device_controller]);
            if (String.IsNullOrEmpty(controlDevice))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device has no device_controller. Ignore.");
                return;
            }

            String description = DCTools.GetNodeText(candidateNode[DCProtocol.tag_description]);
            if (String.IsNullOrEmpty(description))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' has no description. Ignore.", name);
                return;
            }
            PADeviceType deviceType;
            // The description selects the device type, which is later mapped back to the
            // capability type string the device must declare.
            if (!DCTools.DeviceDescriptions.TryGetValue(description, out deviceType))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' description '{1}' is not valid. Ignore device.", name, description);
                return;
            }
            string version = DCTools.GetNodeText(candidateNode[DCProtocol.tag_device_command_version]);

            if (String.IsNullOrEmpty(version))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device has no command version. Ignore.");
                return;
            }

            if (!DCTools.IdentifierEquals(version, DCProtocol.device_command_version))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device command version '{0}' not supported. Ignore.", version);
                return;
            }

            XmlNode fragment = candidateNode[DCProtocol.tag_fragment];

            if (fragment == null)
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' contains no fragments. Ignore device.", name);
                return;
            }

            // The XmlNode name indexer returns the first child element with that name, so only the
            // first fragment and its first capability are checked.
            XmlNode role = fragment[DCProtocol.tag_capability];

            if (role == null)
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' fragment contains no capabilities. Ignore device.", name);
                return;
            }

            string enabledString = DCTools.GetNodeText(role[DCProtocol.tag_enabled]);
            bool enabled;
            // Enabled, suspended and healthy must all parse as velbeLio booleans, or the whole
            // device is rejected.
            if (!DCTools.TryGetVelbeLioBoolean(enabledString, out enabled))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' capability enabled tag has invalid text '{1}'. Ignore device.", name, enabledString);
                return;
            }

            string suspendedString = DCTools.GetNodeText(role[DCProtocol.tag_suspended]);
            bool suspended;
            if (!DCTools.TryGetVelbeLioBoolean(suspendedString, out suspended))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' capability suspended tag has invalid text '{1}'. Ignore device.", name, suspendedString);
                return;
            }

            string healthyString = DCTools.GetNodeText(role[DCProtocol.tag_healthy]);
            bool healthy;
            if (!DCTools.TryGetVelbeLioBoolean(healthyString, out healthy))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' capability healthy tag has invalid text '{1}'. Ignore device.", name, healthyString);
                return;
            }

            string scalingFactorString = DCTools.GetNodeText(role[DCProtocol.tag_scaling_factor]);
            int scalingFactor;
            if (!Int32.TryParse(scalingFactorString, out scalingFactor))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' capability scaling_factor tag has invalid text '{1}'. Ignore device.", name, scalingFactorString);
                return;
            }
            // The value is passed through CorrectScalingFactor before it is stored in the
            // DeviceData.
            scalingFactor = DCTools.CorrectScalingFactor(scalingFactor);

            string typeString = DCTools.GetNodeText(role[DCProtocol.tag_type]);
            if (String.IsNullOrEmpty(typeString))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' first capability has no type. Ignore device.", name);
                return;
            }
            string deviceTypeString;
            // Logged as an Error because deviceType came from DeviceDescriptions, so a missing
            // entry means the two tables disagree.
            if (!DCTools.DeviceTypes.TryGetValue(deviceType, out deviceTypeString))
            {
                DCTools.Log(DCTools.ReportType.Error, "Internal error, unrecognized device type '{0}'. Ignore device.", deviceType);
                return;
            }
            if (!DCTools.IdentifierEquals(typeString, deviceTypeString))
            {
                // Note: DCTools.DeviceTypes[deviceType] is sensible like "LightBasic", whereas deviceType is just an enum integer.
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' first capability type is '{1}' instead of expected '{2}'. Ignore device.", name, typeString, deviceTypeString);
                return;
            }


            string locationLabel = DCTools.GetNodeText(role[DCProtocol.tag_location]);
            if (String.IsNullOrEmpty(locationLabel))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' has no location. Ignore.", name);
                return;
            }
            DeviceLocation deviceLocation;
            if (!DCTools.DeviceLocations.TryGetValue(locationLabel, out deviceLocation))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' location '{1}' is not valid. Ignore device.", name, locationLabel);
                return;
            }

            // role now points at the location element, so height is looked up as a child of
            // location, not of the capability.
            role = role[DCProtocol.tag_location];
            string heightLabel = DCTools.GetNodeText(role[DCProtocol.tag_height]);
            // A missing height does not reject the device: it falls back to height_none, which
            // still has to be found in DeviceHeights below.
            if (String.IsNullOrEmpty(heightLabel))
            {
                DCTools.Log(DCTools.ReportType.Info, "Device '{0}' has no height. Assume default '{1}'.", name, DCProtocol.height_none);
                heightLabel = DCProtocol.height_none;
            }
            DeviceHeight locationHeight;
            if (!DCTools.DeviceHeights.TryGetValue(heightLabel, out locationHeight))
            {
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' height '{1}' is not valid. Ignore device.", name, heightLabel);
                return;
            }

            // -------------------------------------------------
            // Part 2 : registration or connect:
            // -------------------------------------------------

            XmlNode existingMatchingNode = DCTools.GetExistingMatchingNode(candidateNode, existingParent);

            // A new device is deep-imported into serverScript and appended, and the DeviceData
            // keeps that imported node, which RetractDeviceNode later passes to RemoveDevice. For
            // a duplicate, the existing registration is kept unchanged.
            if (existingMatchingNode == null)
            {
                // Not matched (device does not already exist, so we want to register a new device):
                existingMatchingNode = this.serverScript.ImportNode(candidateNode, true);
                existingParent.AppendChild(existingMatchingNode);
                DCTools.Log(DCTools.ReportType.Progress, "Received registration script through server '{0}': \r\n\t Desc={1}, Name={2}, Cont={3}.", this.Id, description, name, controlDevice);

                DeviceData.CreateDevice(deviceType, existingMatchingNode, this.Id, name, description, controlDevice, enabled, suspended, healthy, deviceLocation, locationHeight, scalingFactor);
            }
            else
            {
                // Duplicate node : ignore 
                DCTools.Log(DCTools.ReportType.Warning, "Device '{0}' on controller '{1}' is a duplicate! Ignore device.", name, controlDevice);
            }
        }

        /// <summary>
        /// Wraps at 10000 to fit the four-digit field. For example, with Id 7 and counter 9999 the
        /// identifier is "[seq=007:9999]" and the next is "[seq=007:0000]". It appears only in log
        /// lines.
        /// </summary>
        int commandSequenceNumberCounter = 0;
        private string NextCommandIdentifier
        {
            get
            {
                string result = String.Format("[seq={0:000}:{1:0000}]", this.Id, this.commandSequenceNumberCounter);
                this.commandSequenceNumberCounter += 1;
                this.commandSequenceNumberCounter %= 10000;
                return result;
            }
        }

        /// <summary>
        /// Runs on the handler thread through DispatchCommand. It serialises the command with
        /// DCDataWriter and logs both its text and its bytes before sending.
        /// </summary>
        private void SendCommand(DCCommand command)
        {
            String identifier = this.NextCommandIdentifier;
            String commandString = command.ToString();

            DCDataWriter writer = new DCDataWriter(command);
            DCTools.Log(DCTools.ReportType.Progress, "Send {0}: {1}...", identifier, commandString);

            byte[] functionData = writer.GetBytes();
            DCTools.Log(DCTools.ReportType.Important, "Sending Command to server {0}: {1}", this.Id, DCTools.TEST_PrintDataBytes(functionData));

            velbeLioSystem.DLL_CallStatus result;
            // This could take a few attempts as DLL_ERROR_SEND_FAILED can sometimes be returned.
            // After the third the command is given up, so later commands are not held forever:
            int attemptsLeft = 3;
            // The decrement runs only after a send failure. Trace: a failure leaves attemptsLeft
            // at 2 and the loop retries; a second failure leaves 1 and it retries again; a third
            // failure leaves 0 and the loop stops. That makes at most three SendData calls. Any
            // other status, success included, ends the loop at once.
            while ((result = velbeLioSystem.SendData(this.Id, functionData)) == velbeLioSystem.DLL_CallStatus.DLL_ERROR_SEND_FAILED && --attemptsLeft > 0)
            {
                DCTools.Log(DCTools.ReportType.Warning, "Error sending data: retrying command {0} ({1}).", identifier, commandString);
            }
            // The final status is only logged; the caller gets nothing back.
            DCTools.Log(DCTools.ReportType.Progress, "{0} result: {1}.", identifier, result);
        }

        /// <summary>
        /// Can be called from any thread; the lock makes the null check and the post one step with
        /// respect to ShutdownMessageHandler.
        /// </summary>
        internal void PostCommand(DCCommand command)
        {
            lock (this.messageHandlerLock)
            {
                if (this.messageHandler != null)
                {
                    this.messageHandler.PostMessage(command);
                }
                else
                {
                    // This should never happen : Stop() or other command should not be called after Discard().
                    DCTools.Log(DCTools.ReportType.Warning, "Ignored attempt to post message to Server '{0}' that is shutting down.",
                        this.Id
                        );
                }
            }
        }

        /// <summary>
        /// Fetches Get commands with forever false, so the first command of any other type stops
        /// the loop. For example, data holding Set then Get yields nothing, returns false, and is
        /// reported by FailProcessFunction. Returns true if at least one Get was found.
        /// </summary>
        private bool AttemptToProcessCommand(byte[] functionData)
        {
            bool isCommand = false;
            DCDataReader reader = new DCDataReader(functionData);
            DCCommand command;
            while ((command = DCCommand.FetchCommand(DCControlSection.ControlType.Get, reader, false)) != null)
            {
                // Not currently exercised (velbeLio Server does not issue get commands).
                isCommand = true;
                // The cast holds because Create builds a DCGetSetCommand for the Get type.
                this.ExecuteCommand((DCGetSetCommand)command);
            }

            return isCommand;
        }

        private void ExecuteCommand(DCGetSetCommand command)
        {
        }
    }
}
