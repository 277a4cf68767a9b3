/*
 * Fan device model, an intensity device fixed to DeviceType.Fan. Because its constructor is
 * protected, it is built through the internal Create factory. Starting a test also sets the
 * intensity to 100 through the Intensity setter. The value is therefore corrected and reported to
 * the device database like any other change.
 */
using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	public class FanDeviceData: IntenseDeviceData
	{
		
		#region Constructor

		protected FanDeviceData(
			Object deviceId, int serverId, string name, string description, string controller, 
			Boolean enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
			: base(DeviceType.Fan, deviceId, serverId, name, description, controller, 
				enabled, suspended,healthy, location, height, scalingFactor)
		{
		}

		internal static FanDeviceData Create(
			Object deviceId, int serverId, string name, string description, string controller, 
			Boolean enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
		{
			return new FanDeviceData(
				deviceId, serverId, name, description,controller,enabled, suspended, healthy, location, height, scalingFactor);
		}

		#endregion //Constructor
	
		#region Internal functions

		internal override void StartTest()
		{	
			base.StartTest();
			// Runs after base.StartTest, so the base test setup is done before the full-intensity
			// change is reported.
			this.Intensity = 100;
		}
	
		#endregion //Internal
	}
}
