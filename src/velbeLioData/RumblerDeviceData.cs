/*
 * Rumbler device model, an intensity device fixed to DeviceType.Rumbler. Because its constructor
 * is protected, it is built through the internal Create factory. Starting a test first runs the
 * base test start, then sets the intensity to 100 through the property setter. That write goes
 * through correction and is reported to the device database.
 */
using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	public class RumblerDeviceData: IntenseDeviceData
	{
		#region Constructor

		protected RumblerDeviceData(
			Object deviceId, int serverId, string name, string description, string controller, 
			Boolean enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
			: base(DeviceType.Rumbler, deviceId, serverId, name, description, controller, 
				enabled, suspended, healthy, location, height, scalingFactor)
		{
		}

		internal static RumblerDeviceData Create(
			Object deviceId, int serverId, string name, string description, string controller, 
			Boolean enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
		{
			return new RumblerDeviceData(deviceId, serverId, name, description, controller, 
				enabled, suspended, healthy, location, height, scalingFactor);
		}

		#endregion //Constructor
	
		#region Internal functions

		internal override void StartTest()
		{	
			base.StartTest();
            // Uses the property rather than the field, so the test intensity is corrected and
            // reported as a device change.
            this.Intensity=100;
		}

		#endregion //Internal
	}
}
