using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Keeps track of device data in the full device and partial device pool.
	/// Serves as only link of the UI with the velbeLio System. It can be seen as a wrapper for velbeLioSystem.
	/// Singleton class: only 1 instance is allowed to exist.
	/// </summary>
	public class DeviceDatabase
	{
		#region Private Fields
		/// <summary>
		/// Created lazily by GetInstance and never reset, so the constructor and library startup
		/// run at most once per process.
		/// </summary>
		private static DeviceDatabase instance;
		private DevicePool visibleDevices;
		private DevicePool partialDevices;
		private int globalBrightness;
		private bool closing = false;
		private bool suspended = false;
		private ServerPool servers;
		#endregion
		
		#region Public Data Read/Write Methods
		/// <summary>
		/// Gets the only existing instance of this class, initializes velbeLio on first call.
		/// Singleton.
		/// </summary>
		/// <returns>velbeLioDatabase reference</returns>
		public static DeviceDatabase GetInstance()
		{
			if(instance == null)
			{
				// The field is assigned only after the constructor returns, so code run from the
				// constructor must not call GetInstance, or it would build a second instance.
				instance = new DeviceDatabase();
				// initialize DLL connection
				velbeLioSystem.DLL_CallStatus status = velbeLioSystem.ConnectionStatus;
			}
			return instance;
		}
		
		/// <summary>
		/// Protected constructor
		/// </summary>
		protected DeviceDatabase()
		{
			// Loaded straight into the field without going through the setter. No device gets it
			// here; lights receive it only when visibleDevices_DeviceAddedEvent reapplies it.
			globalBrightness = ConfigurationData.GetBrightness();
			visibleDevices = new DevicePool("visible");
			partialDevices = new DevicePool("partial");
			servers = new ServerPool();

			// Subscribed before startup, so devices added once servers connect pick up the current
			// brightness and suspend state.
			visibleDevices.DeviceAddedEvent += new DeviceAddedEventHandler(visibleDevices_DeviceAddedEvent);

			// When the main window already shows an error, startup is skipped and the server
			// handlers are never attached. No server is then ever found, and every command is
			// dropped by PostCommand with a log entry.
			if(MainWindow.ErrorStateText == TextAssets.ID.None)
			{
				velbeLioSystem.DLL_CallStatus status = this.velbeLioStartup();
				if(status != velbeLioSystem.DLL_CallStatus.DLL_OK)
				{
					DCTools.Log(DCTools.ReportType.Error, "velbeLioStartup reported error {0}.", status);
					// This is only a consistency check. ErrorStateText is still assigned whatever
					// the property returns, None included.
					if(this.VelbeLioConnectionErrorTextId == TextAssets.ID.None)
					{
						DCTools.Log(DCTools.ReportType.Error, "Internal error: if velbeLioStartup() returned error, VelbeLioConnectionErrorTextId should contain error text.");
					}
					MainWindow.ErrorStateText = this.VelbeLioConnectionErrorTextId;
				}
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Progress, "MainWindow reporting error state {0}, not connecting to velbeLio System.", MainWindow.ErrorStateText);
			}
		}

		/// <summary>
		/// VelbeLioDevices that should be shown to the user.
		/// </summary>
		internal DevicePool VisibleDevices {get {return visibleDevices;}}
		
		/// <summary>
		/// VelbeLioDevices that should not be shown to or modified by the user.
		/// </summary>
		internal DevicePool PartialDevices {get {return partialDevices;}}
		
		/// <summary>
		/// Destructor
		/// </summary>
		~DeviceDatabase()
		{
		}

		/// <summary>
		/// Retrieves the Text ID that corresponds to the current 
		/// connection status to the velbeLio System.
		/// </summary>
		internal TextAssets.ID VelbeLioConnectionErrorTextId
		{
			get
			{
				// DLL_OK maps to None. Any status not listed below falls through to the generic
				// error text.
				switch(velbeLioSystem.ConnectionStatus)
				{
					case velbeLioSystem.DLL_CallStatus.DLL_OK: return TextAssets.ID.None;
					case velbeLioSystem.DLL_CallStatus.DLL_ERROR_DLL_NOT_FOUND: return TextAssets.ID.id082_VELBELIO_h_DLLNotFound;
					case velbeLioSystem.DLL_CallStatus.DLL_ERROR_NOT_INITIALISED:
					case velbeLioSystem.DLL_CallStatus.DLL_ERROR_NOT_CONNECTED:
						return TextAssets.ID.id083_VELBELIO_h_notInitialized;
					case velbeLioSystem.DLL_CallStatus.DLL_ERROR_FIND_SERVERS_FAILED: return TextAssets.ID.id084_VELBELIO_h_findServersFailed;
					case velbeLioSystem.DLL_CallStatus.DLL_ERROR_INIT_FAILED: return TextAssets.ID.id085_VELBELIO_h_initFailed;
					case velbeLioSystem.DLL_CallStatus.DLL_ERROR_UNKNOWN_ID: return TextAssets.ID.id086_VELBELIO_h_unknownServer;
					case velbeLioSystem.DLL_CallStatus.DLL_ERROR_SEND_FAILED: return TextAssets.ID.id087_VELBELIO_h_sendFailed;
				}
				return TextAssets.ID.id081_VELBELIO_h_genericError;
			}
		}
		
		#endregion
		#region Bulk Device Methods
		/// <summary>
		/// Sets all lights to a certain display color.
		/// </summary>
		/// <param name="color">The new RGB display color.</param>
		/// <param name="millis">The fading time to get there.</param>
		public void SetAllDevices(RGBColour color, int millis)
		{
			// Input validation is handled within the ProcessDeviceChange method
			foreach(DeviceData aDevice in this.VisibleDevices.GetVelbeLioDevices())
			{
				// A wall washer reaching ProcessDeviceChange with a fade time is only logged
				// there, not changed.
				if(aDevice is LightDeviceData)
				{
					this.ProcessDeviceChange(aDevice, color, millis);
				}
			}
		}

		/// <summary>
		/// Sets all available devices to off.
		/// </summary>
		public void StopAllDevices()
		{
			// Only visible devices are stopped or reset; the partial pool is never touched by the
			// bulk methods.
			foreach(DeviceData aDevice in this.VisibleDevices.GetVelbeLioDevices())
			{
				ProcessDeviceStop(aDevice);
			}
		}

		/// <summary>
		/// Resets all available devices to their default values.
		/// </summary>
		public void ResetAllDevices()
		{
			foreach(DeviceData aDevice in this.VisibleDevices.GetVelbeLioDevices())
			{
				ProcessDeviceReset(aDevice);
			}
		}

		/// <summary>
		/// The setting of the slider to control the amount of light given off (0-255).
		/// Applies only to light-controlling hardware in the UI, not to stored scenes or presets!
		/// </summary>
		public int GlobalBrightness
		{
			get
			{
				return this.globalBrightness;
			}
			set
			{
				// Stored before the loop, so lights present now and lights added later both use
				// the same value. It is not range-checked here.
				this.globalBrightness = value;
				foreach(DeviceData device in this.VisibleDevices.GetVelbeLioDevices())
				{
					if(device is LightDeviceData)
					{
						((LightDeviceData)device).NonPersistentScalingFactor = this.globalBrightness;
					}
				}
			}
		}
		
		/// <summary>
		/// Whenever the application is closing, shut down the connection and discard all servers.
		/// </summary>
		public bool Closing
		{
			get
			{
				return this.closing;
			}
			set
			{
				this.closing = value;
				// Setting it back to false does not reconnect, because startup runs only from the
				// constructor. Setting true again repeats the shutdown and discard.
				if(this.closing)
				{
					this.velbeLioShutdown();
					this.servers.Discard();
				}
			}
		}

		/// <summary>
		/// Fires when the Suspended property changes.
		/// </summary>
		public event SuspendedChangedEventHandler SuspendedChangedEvent;

		/// <summary>
		/// Delegate, used by SuspendedChangedEvent
		/// </summary>
		/// <param name="newState">The new suspension state.</param>
		public delegate void SuspendedChangedEventHandler(bool newState);

		/// <summary>
		/// Mirrors the suspend state of the application
		/// </summary>
		public bool Suspended
		{
			get
			{
				return this.suspended;
			}
			set
			{
				// The event fires on every assignment, even an unchanged value, because
				// visibleDevices_DeviceAddedEvent reassigns the current state.
				this.suspended = value;
				foreach(DeviceData device in this.VisibleDevices.GetVelbeLioDevices())
				{
					device.Suspended = this.suspended;
				}
				if(SuspendedChangedEvent != null)
				{
					SuspendedChangedEvent(this.suspended);
				}
			}
		}
		#endregion
		#region velbeLio System Methods
		/// <summary>
		/// Connects to the velbeLio System.
		/// Get all available velbeLio Servers.
		/// Query all available velbeLio Devices. 
		/// </summary>
		private velbeLioSystem.DLL_CallStatus velbeLioStartup()
		{
			DCTools.Log(DCTools.ReportType.Progress, "Startup.");

			// connect to the velbeLio library
			velbeLioSystem.ServerFound += new velbeLioSystem.ServerFoundHandler(this.velbeLioSystem_ServerFound);
			velbeLioSystem.ServerLost += new velbeLioSystem.ServerLostHandler(this.velbeLioSystem_ServerLost);
			velbeLioSystem.FunctionReceived += new velbeLioSystem.FunctionReceivedHandler(this.velbeLioSystem_FunctionReceived);

			// Startup library communications
			return velbeLioSystem.Startup();
		}

		/// <summary>
		/// Close connection to the velbeLio System.
		/// </summary>
		private void velbeLioShutdown()
		{
			velbeLioSystem.Shutdown();
			DCTools.Log(DCTools.ReportType.Progress, "Shutdown.");
		}

		/// <summary>
		/// Low level method for incoming remote DLL function calls from the Server.
		/// </summary>
		/// <param name="ID">The ID of a Server</param>
		/// <param name="functionData">Public Data message from the corresponding Server.</param>
		private void velbeLioSystem_FunctionReceived(int ID, byte[] functionData)
		{
			// find the server that sent this function
			Server sender;
			// Messages from a server ID not in the pool are dropped and logged.
			if(this.servers.TryGetServer(ID, out sender))
			{
				sender.ProcessFunction(functionData);
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Error, "FunctionReceived called for unrecognized Server: ID={0}", ID);
			}
		}

		/// <summary>
		/// Low level method that handles the loss of a Server.
		/// </summary>
		/// <param name="ID">The ID of the Server that was lost.</param>
		private void velbeLioSystem_ServerLost(int ID)
		{
			// find the server that reported the new lack of connected devices
			Server sender;
			if(this.servers.TryGetServer(ID, out sender))
			{
				DCTools.Log(DCTools.ReportType.VelbeLioInfo, "ID={0}.", ID);

				// Remove all velbeLioDevice objects corresponding to this server.
				sender.Discard(false);
				this.servers.RemoveServer(ID);
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Error, "Attempting to remove an unrecognized Server: ID={0}.", ID);
			}
		}

		/// <summary>
		/// Low level method that handles the discovery of a new Server.
		/// </summary>
		/// <param name="ID">The ID of the Server that was found.</param>
		private void velbeLioSystem_ServerFound(int ID)
		{
			// create new server and add it to the list of servers
			if(this.servers.ContainsServer(ID))
			{
				DCTools.Log(DCTools.ReportType.Warning, "Found duplicate existing Server: ID={0}; removing old one.", ID);
				// A repeated ID is handled as a loss followed by a find, so the old server's
				// devices are removed before a fresh Server replaces it.
				this.velbeLioSystem_ServerLost(ID);
			}
			Server newServer = new Server(ID);
			this.servers.AddServer(newServer);

			DCTools.Log(DCTools.ReportType.VelbeLioInfo, "ID={0}.", ID);
		}
		#endregion
		#region Device Data Methods

		/// <summary>
		/// A null device is logged and ignored instead of throwing.
		/// </summary>
		internal void ProcessDeviceChange(DeviceData device, DCAttributeSection.AttributeType changedAttribute)
		{
			if(device != null)
			{
				this.PostCommand(device.ServerId, new DCGetSetCommand(device, changedAttribute));
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Warning, "Ignored attempt to change null device attribute. Device retracted?");
			}
		}

		/// <summary>
		/// Sends a new color to the device.
		/// </summary>
		/// <param name="device">The device to receive the setting</param>
		/// <param name="newColor">The new setting of the device</param>
		internal void ProcessDeviceChange(DeviceData device, RGBColour newColor)
		{
			// `is` is false for null, so a null device also ends up in the error branch.
			if(device is LightDeviceData)
			{
				this.PostCommand(device.ServerId, new DCPlayV1Command(newColor));
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Error, "Ignored attempt to set the color of a device that isn't a valid light: {0}. Device retracted?", device);
			}
		}
		
		/// <summary>
		/// Sends a new color to the device.
		/// </summary>
		/// <param name="device">The device to receive the setting</param>
		/// <param name="color">The new setting of the device</param>
		/// <param name="millis">The fading time to get there.</param>
		internal void ProcessDeviceChange(DeviceData device, RGBColour color, int millis)
		{
			// Wall washers are tested before the general light case and are never sent a timed
			// colour.
			if(device is WallWasherDeviceData)
			{
				DCTools.Log(DCTools.ReportType.Warning, "ProcessDeviceChange called for Wallwasher. You should be using a foreach (DeviceData dev in aDeviceDatabase).", device);
			}
			else if(device is LightDeviceData)
			{
				this.PostCommand(device.ServerId, new DCPlayV1Command(color, millis));
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Error, "Ignored attempt to set the color of a device that isn't a valid light: {0}. Device retracted?", device);
			}
		}

		/// <summary>
		/// Sends a new intensity to a fan or rumbler.
		/// </summary>
		/// <param name="device">The device to receive the setting</param>
		/// <param name="intensity">The new setting of the device</param>
		internal void ProcessDeviceChange(DeviceData device, int intensity)
		{
			// Fans and rumblers differ only in the flag passed to DCPlayV1Command: false for fan,
			// true for rumbler.
			if(device is FanDeviceData)
			{
				this.PostCommand(device.ServerId, new DCPlayV1Command(intensity, false));
			}
			else if(device is RumblerDeviceData)
			{
				this.PostCommand(device.ServerId, new DCPlayV1Command(intensity, true));
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Error, "Ignored attempt to set the intensity of a device that isn't a valid fan or rumbler: {0}. Device retracted?", device);
			}
		}

		/// <summary>
		/// Sends the command to switch off a device.
		/// </summary>
		/// <param name="visibleDevice">The device to be turned off</param>
		internal void ProcessDeviceStop(DeviceData visibleDevice)
		{
			if(visibleDevice != null)
			{
				this.PostCommand(visibleDevice.ServerId, new DCStopCommand());
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Warning, "Ignored attempt to stop a null device. Device retracted?");
			}
		}

		/// <summary>
		/// Sends the command to reset a device to the action it performs at start-up.
		/// </summary>
		/// <param name="visibleDevice">The device to be reset</param>
		internal void ProcessDeviceReset(DeviceData visibleDevice)
		{
			if(visibleDevice != null)
			{
				this.PostCommand(visibleDevice.ServerId, new DCResetToDefaultsCommand());
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Warning, "Ignored attempt to reset a null device. Device retracted?");
			}
		}

		/// <summary>
		/// Sends the specified command, but only if the device's server is known.
		/// Otherwise, ignore it.
		/// </summary>
		/// <param name="serverId">device.ServerId</param>
		/// <param name="command">The command that needs invoking</param>
		private void PostCommand(int serverId, DCCommand command)
		{
			Server commandingServer;
			// Commands for a server that was lost or never found are logged and discarded, never
			// queued.
			if(this.servers.TryGetServer(serverId, out commandingServer))
			{
				commandingServer.PostCommand(command);
			}
			else
			{
				DCTools.Log(DCTools.ReportType.Error, "Ignored command '{0}' for unknown (lost?) server: '{1}'.", command, serverId);
			}
		}
		#endregion
		#region Event Handling

		private void visibleDevices_DeviceAddedEvent(DeviceData deviceData)
		{
			// The self-assignments rerun both setters. The new device gets the current brightness
			// (if it is a light) and the suspend state, and SuspendedChangedEvent fires once per
			// added device.
			this.GlobalBrightness = this.GlobalBrightness;
			this.Suspended = this.Suspended;
		}
		#endregion
		#region Unit Tests
		/// <summary>
		/// Simulates a connected, fake server and an
		/// incoming message for this server.
		/// </summary>
		/// <param name="serverID">Fake serverID</param>
		/// <param name="p">Fake message</param>
		internal static void TEST_FakeServer(int serverID, byte[] p)
		{
			// This goes through GetInstance, so if no instance exists yet, the real constructor
			// and library startup run first.
			GetInstance().velbeLioSystem_ServerFound(serverID);
			GetInstance().velbeLioSystem_FunctionReceived(serverID, p);
		}
		#endregion
	}
}
