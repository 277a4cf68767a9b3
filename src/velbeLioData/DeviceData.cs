using System;
using System.Collections.Generic;
using System.Xml;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Record of one device registered with the velbeLio system.
	/// Every attribute the user changes is sent to the device at once through the DeviceDatabase.
	/// </summary>
	public abstract class DeviceData
	{
		#region Private Fields
		private DeviceType type;
		private Object deviceId;
		private int serverId;
		private string name;
		private string description;
		private string controller;
		private bool enabled;
		private bool suspended;
		private bool healthy;
		private DeviceLocation location;
		private DeviceHeight height;
		private int scalingFactor;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor. Stores the registered values; nothing is sent to the device.
		/// </summary>
		protected DeviceData(
			DeviceType type, Object deviceId, int serverId, string name, string description, string controller,
			bool enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
		{
			this.type = type;
			this.deviceId = deviceId;
			this.serverId = serverId;
			this.name = name;
			this.description = description;
			this.controller = controller;
			this.enabled = enabled;
			this.suspended = suspended;
			this.healthy = healthy;
			this.location = location;
			this.height = height;
			this.scalingFactor = scalingFactor;
		}
		#endregion

		#region Properties
		/// <summary>
		/// The kind of device.
		/// </summary>
		internal DeviceType Type { get { return this.type; } }

		/// <summary>
		/// The registration node of this device in its server's script.
		/// </summary>
		internal Object DeviceId { get { return this.deviceId; } }

		/// <summary>
		/// The ID of the server that registered this device.
		/// </summary>
		internal virtual int ServerId { get { return this.serverId; } }

		/// <summary>
		/// The registered name of the device.
		/// </summary>
		internal virtual string Name { get { return this.name; } }

		/// <summary>
		/// The registered description, one of the DCProtocol.description_* texts.
		/// </summary>
		internal virtual string Description { get { return this.description; } }

		/// <summary>
		/// The zone of the device. Setting it sends the new position to the device.
		/// </summary>
		internal virtual DeviceLocation Location
		{
			get { return this.location; }
			set
			{
				this.location = value;
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, DCAttributeSection.AttributeType.Position);
			}
		}

		/// <summary>
		/// The height of the device. Setting it sends the new position to the device.
		/// </summary>
		internal virtual DeviceHeight Height
		{
			get { return this.height; }
			set
			{
				this.height = value;
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, DCAttributeSection.AttributeType.Position);
			}
		}

		/// <summary>
		/// Whether the device takes part in effects.
		/// </summary>
		internal virtual bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, DCAttributeSection.AttributeType.Enabled);
			}
		}

		/// <summary>
		/// Whether the device is suspended by the user.
		/// </summary>
		internal virtual bool Suspended
		{
			get { return this.suspended; }
			set
			{
				this.suspended = value;
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, DCAttributeSection.AttributeType.Suspended);
			}
		}

		/// <summary>
		/// Whether the device registered as working.
		/// </summary>
		internal virtual bool Healthy { get { return this.healthy; } }

		/// <summary>
		/// The persistent intensity of the device, corrected to the valid range.
		/// </summary>
		internal virtual int ScalingFactor
		{
			get { return this.scalingFactor; }
			set
			{
				this.scalingFactor = DCTools.CorrectScalingFactor(value);
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, DCAttributeSection.AttributeType.ScalingFactor);
			}
		}
		#endregion

		#region Internal functions
		/// <summary>
		/// Starts the test of this device. Subclasses make the device show itself.
		/// </summary>
		internal virtual void StartTest()
		{
			DCTools.Log(DCTools.ReportType.Info, "Start test of {0}.", this);
		}

		/// <summary>
		/// Ends the test of this device by switching it off.
		/// </summary>
		internal virtual void StopTest()
		{
			DCTools.Log(DCTools.ReportType.Info, "Stop test of {0}.", this);
			this.Stop();
		}

		/// <summary>
		/// Switches the device off.
		/// </summary>
		internal virtual void Stop()
		{
			DeviceDatabase.GetInstance().ProcessDeviceStop(this);
		}

		/// <summary>
		/// Human-readable representation for the log.
		/// </summary>
		public override string ToString()
		{
			return String.Format("{0} ({1}, server {2})", this.Name, this.Description, this.ServerId);
		}
		#endregion

		#region Static functions
		/// <summary>
		/// Returns the protocol device kind that selects the icon of the given device.
		/// A wall washer answers for its selected light.
		/// </summary>
		internal static PADeviceType GetDeviceIcon(DeviceData deviceData)
		{
			PADeviceType deviceType;
			if (!DCTools.DeviceDescriptions.TryGetValue(deviceData.Description, out deviceType))
			{
				deviceType = PADeviceType.Light;
			}
			return deviceType;
		}

		/// <summary>
		/// Builds the device record of a registration and puts it in the DeviceDatabase.
		/// Wall washer lights wait in the partial pool until all three lights are registered;
		/// they then join the visible pool as one WallWasherDeviceData.
		/// </summary>
		internal static DeviceData CreateDevice(
			PADeviceType deviceType, XmlNode node, int serverId, string name, string description, string controller,
			bool enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
		{
			DeviceDatabase database = DeviceDatabase.GetInstance();
			DeviceData device;
			switch (deviceType)
			{
				case PADeviceType.Fan:
					device = FanDeviceData.Create(node, serverId, name, description, controller, enabled, suspended, healthy, location, height, scalingFactor);
					break;
				case PADeviceType.Rumbler:
					device = RumblerDeviceData.Create(node, serverId, name, description, controller, enabled, suspended, healthy, location, height, scalingFactor);
					break;
				case PADeviceType.SpeakerLight:
					device = new LightDeviceData(DeviceType.SpeakerLight, node, serverId, name, description, controller, enabled, suspended, healthy, location, height, scalingFactor);
					break;
				default:
					device = new LightDeviceData(DeviceType.Light, node, serverId, name, description, controller, enabled, suspended, healthy, location, height, scalingFactor);
					break;
			}

			if (deviceType == PADeviceType.WallWasher_L || deviceType == PADeviceType.WallWasher_M || deviceType == PADeviceType.WallWasher_R)
			{
				database.PartialDevices.Add(device);
				WallWasherDeviceData wallWasher = WallWasherDeviceData.Assemble(database.PartialDevices);
				if (wallWasher != null)
				{
					database.VisibleDevices.Add(wallWasher);
				}
			}
			else
			{
				database.VisibleDevices.Add(device);
			}
			DCTools.Log(DCTools.ReportType.Important, "Registered device {0}.", device);
			return device;
		}

		/// <summary>
		/// Forgets the device registered by the given node. A wall washer that loses one of its
		/// lights leaves the visible pool, and its other lights wait in the partial pool again.
		/// </summary>
		internal static DeviceData RemoveDevice(XmlNode node)
		{
			DeviceDatabase database = DeviceDatabase.GetInstance();
			foreach (DevicePool pool in new DevicePool[] { database.VisibleDevices, database.PartialDevices })
			{
				foreach (DeviceData device in pool.GetOverviewDevices())
				{
					WallWasherDeviceData wallWasher = device as WallWasherDeviceData;
					DeviceData removed = null;
					if (device.DeviceId == node)
					{
						removed = device;
					}
					else if (wallWasher != null)
					{
						removed = wallWasher.FindLight(node);
					}
					if (removed != null)
					{
						pool.Remove(device);
						if (wallWasher != null)
						{
							foreach (DeviceData light in wallWasher.Lights)
							{
								if (light != removed)
								{
									database.PartialDevices.Add(light);
								}
							}
						}
						DCTools.Log(DCTools.ReportType.Important, "Removed device {0}.", removed);
						return removed;
					}
				}
			}
			DCTools.Log(DCTools.ReportType.Warning, "No device registered by node '{0}'.", node.Name);
			return null;
		}
		#endregion
	}
}
