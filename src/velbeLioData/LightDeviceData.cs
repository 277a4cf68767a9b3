using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Light device record: a speaker light or one light of a wall washer.
	/// </summary>
	public class LightDeviceData: DeviceData
	{
		#region Properties

		/// <summary>
		/// The colour the light shows. Setting it sends the colour to the light.
		/// </summary>
		internal virtual RGBColour Color
		{
			get { return this.color; }
			set
			{
				this.color = value;
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, this.color);
			}
		}

		/// <summary>
		/// The global brightness applied to this light on top of its scaling factor; not stored
		/// by the device.
		/// </summary>
		internal virtual int NonPersistentScalingFactor
		{
			get { return this.nonPersistentScalingFactor; }
			set
			{
				this.nonPersistentScalingFactor = value;
				DeviceDatabase.GetInstance().ProcessDeviceChange(this, DCAttributeSection.AttributeType.NonPersistentScalingFactor);
			}
		}

		private RGBColour color;
		private int nonPersistentScalingFactor = 100;

		#endregion //Properties

		#region Constructor

		internal LightDeviceData(
			DeviceType type, Object deviceId, int serverId, string name, string description, string controller,
			Boolean enabled, bool suspended, bool healthy,
			DeviceLocation location, DeviceHeight height, int scalingFactor)
			: base(type, deviceId, serverId, name, description, controller, enabled, suspended, healthy,
				   location, height, scalingFactor)
		{
		}

		#endregion //Constructor

		#region Internal functions

		/// <summary>
		/// A light under test shows full white.
		/// </summary>
		internal override void StartTest()
		{
			base.StartTest();
			this.Color = new RGBColour(100, 100, 100);
		}

		#endregion //Internal
	}
}
