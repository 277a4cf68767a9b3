using System;
using System.Collections.Generic;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// A set of devices as the overview shows them: a wall washer is one entry here, while
	/// GetVelbeLioDevices lists each of its lights. Safe to use from the velbeLio thread and the UI.
	/// </summary>
	internal class DevicePool
	{
		#region Private Fields
		private string name;
		private List<DeviceData> devices = new List<DeviceData>();
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Name of the pool, for the log.</param>
		internal DevicePool(string name)
		{
			this.name = name;
		}

		#region Events
		/// <summary>
		/// Fires after a device has been added.
		/// </summary>
		internal event DeviceAddedEventHandler DeviceAddedEvent;

		/// <summary>
		/// Fires after a device has been removed.
		/// </summary>
		internal event DeviceRemovedEventHandler DeviceRemovedEvent;
		#endregion

		#region Methods
		/// <summary>
		/// Returns a copy of the devices as the overview shows them.
		/// </summary>
		internal List<DeviceData> GetOverviewDevices()
		{
			lock (this.devices)
			{
				return new List<DeviceData>(this.devices);
			}
		}

		/// <summary>
		/// Returns a copy of the devices registered with the velbeLio system: a wall washer gives
		/// its three lights.
		/// </summary>
		internal IEnumerable<DeviceData> GetVelbeLioDevices()
		{
			List<DeviceData> velbeLioDevices = new List<DeviceData>();
			foreach (DeviceData device in this.GetOverviewDevices())
			{
				if (device is WallWasherDeviceData)
				{
					velbeLioDevices.AddRange(((WallWasherDeviceData)device).Lights);
				}
				else
				{
					velbeLioDevices.Add(device);
				}
			}
			return velbeLioDevices;
		}

		/// <summary>
		/// Adds a device and fires DeviceAddedEvent.
		/// </summary>
		internal void Add(DeviceData device)
		{
			lock (this.devices)
			{
				this.devices.Add(device);
			}
			DCTools.Log(DCTools.ReportType.Minor, "Device {0} added to the {1} pool.", device, this.name);
			if (this.DeviceAddedEvent != null)
			{
				this.DeviceAddedEvent(device);
			}
		}

		/// <summary>
		/// Removes a device and fires DeviceRemovedEvent; a device not in the pool is ignored.
		/// </summary>
		internal void Remove(DeviceData device)
		{
			bool removed;
			lock (this.devices)
			{
				removed = this.devices.Remove(device);
			}
			if (removed)
			{
				DCTools.Log(DCTools.ReportType.Minor, "Device {0} removed from the {1} pool.", device, this.name);
				if (this.DeviceRemovedEvent != null)
				{
					this.DeviceRemovedEvent(device);
				}
			}
		}
		#endregion
	}
}
