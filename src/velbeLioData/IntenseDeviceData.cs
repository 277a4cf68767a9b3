/*
 * Base for devices with an intensity level. Every write through Intensity is passed through
 * DCTools.CorrectIntensity. The corrected value is then sent to the DeviceDatabase singleton, and
 * the getter returns that corrected value.
 */
using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	public abstract class IntenseDeviceData: DeviceData
	{
		#region Properties

		public Int32 Intensity
		{
			get { return this.intensity; }
			set
			{
				this.intensity = DCTools.CorrectIntensity(value);
				// Process the change
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, this.intensity);
			}
		}

		private Int32 intensity;

		#endregion //Properties
		
		#region Constructor
	
		
		protected IntenseDeviceData(
			DeviceType type, Object deviceId, int serverId, string name, string description, string controller, 
			Boolean enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
			: base(type, deviceId, serverId, name, description, controller, enabled, suspended,healthy,
				   location, height, scalingFactor)
		{
			// Writes the field directly, so the initial 100 is neither corrected nor reported to
			// the database during construction.
			this.intensity = 100;
		}
	
		#endregion //Constructor
	}
}
