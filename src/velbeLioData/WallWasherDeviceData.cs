using System;
using System.Collections.Generic;
using System.Xml;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// The wall washer: one device in the overview made of three lights, each registered on its
	/// own (wallwasher_l, wallwasher_m, wallwasher_r). Attributes act on the selected light; the
	/// location is shared by all three.
	/// </summary>
	public class WallWasherDeviceData: LightDeviceData
	{
		/// <summary>
		/// The three lights, in the order of the overview's segments.
		/// </summary>
		internal enum WallWasherLight
		{
			Left = 0,
			Middle = 1,
			Right = 2
		}

		#region Private Fields
		private LightDeviceData[] lights;
		private WallWasherLight selectedLight = WallWasherLight.Middle;
		#endregion

		#region Constructor

		private WallWasherDeviceData(LightDeviceData left, LightDeviceData middle, LightDeviceData right)
			: base(DeviceType.WallWasher, null, middle.ServerId, middle.Name, middle.Description, null,
				   middle.Enabled, middle.Suspended, middle.Healthy, middle.Location, middle.Height, middle.ScalingFactor)
		{
			this.lights = new LightDeviceData[] { left, middle, right };
		}

		/// <summary>
		/// Takes the three wall washer lights out of the given pool and returns them as one wall
		/// washer, or returns null while one of them is missing.
		/// </summary>
		internal static WallWasherDeviceData Assemble(DevicePool partialDevices)
		{
			string[] descriptions = { DCProtocol.description_wallwasher_l, DCProtocol.description_wallwasher_m, DCProtocol.description_wallwasher_r };
			LightDeviceData[] found = new LightDeviceData[descriptions.Length];
			foreach (DeviceData device in partialDevices.GetOverviewDevices())
			{
				int index = Array.IndexOf(descriptions, device.Description);
				if (index >= 0 && found[index] == null)
				{
					found[index] = (LightDeviceData)device;
				}
			}
			if (Array.IndexOf(found, null) >= 0)
			{
				return null;
			}
			foreach (LightDeviceData light in found)
			{
				partialDevices.Remove(light);
			}
			return new WallWasherDeviceData(found[0], found[1], found[2]);
		}

		#endregion //Constructor

		#region Lights

		/// <summary>
		/// The light that the attributes act on.
		/// </summary>
		internal WallWasherLight SelectedLight
		{
			get { return this.selectedLight; }
			set { this.selectedLight = value; }
		}

		/// <summary>
		/// Selects the light that is the given device.
		/// </summary>
		internal DeviceData SelectedLightByDevice
		{
			set
			{
				int index = Array.IndexOf(this.lights, value);
				if (index >= 0)
				{
					this.selectedLight = (WallWasherLight)index;
				}
				else
				{
					DCTools.Log(DCTools.ReportType.Warning, "{0} is not a light of this wall washer.", value);
				}
			}
		}

		/// <summary>
		/// One of the three lights.
		/// </summary>
		internal LightDeviceData this[WallWasherLight light]
		{
			get { return this.lights[(int)light]; }
		}

		/// <summary>
		/// The three lights, left to right.
		/// </summary>
		internal IEnumerable<DeviceData> Lights
		{
			get { return this.lights; }
		}

		/// <summary>
		/// Returns the light registered by the given node, or null.
		/// </summary>
		internal DeviceData FindLight(XmlNode node)
		{
			foreach (LightDeviceData light in this.lights)
			{
				if (light.DeviceId == node)
				{
					return light;
				}
			}
			return null;
		}

		private LightDeviceData Selected
		{
			get { return this.lights[(int)this.selectedLight]; }
		}

		#endregion //Lights

		#region Attributes of the selected light

		internal override int ServerId { get { return this.Selected.ServerId; } }

		internal override string Name { get { return this.Selected.Name; } }

		internal override string Description { get { return this.Selected.Description; } }

		internal override bool Healthy { get { return this.Selected.Healthy; } }

		/// <summary>
		/// The wall washer is in one place: a new location goes to all three lights.
		/// </summary>
		internal override DeviceLocation Location
		{
			get { return this.Selected.Location; }
			set
			{
				foreach (LightDeviceData light in this.lights)
				{
					light.Location = value;
				}
			}
		}

		internal override DeviceHeight Height
		{
			get { return this.Selected.Height; }
			set { this.Selected.Height = value; }
		}

		internal override bool Enabled
		{
			get { return this.Selected.Enabled; }
			set { this.Selected.Enabled = value; }
		}

		internal override bool Suspended
		{
			get { return this.Selected.Suspended; }
			set { this.Selected.Suspended = value; }
		}

		internal override int ScalingFactor
		{
			get { return this.Selected.ScalingFactor; }
			set { this.Selected.ScalingFactor = value; }
		}

		internal override RGBColour Color
		{
			get { return this.Selected.Color; }
			set { this.Selected.Color = value; }
		}

		internal override int NonPersistentScalingFactor
		{
			get { return this.Selected.NonPersistentScalingFactor; }
			set { this.Selected.NonPersistentScalingFactor = value; }
		}

		internal override void StartTest()
		{
			this.Selected.StartTest();
		}

		internal override void StopTest()
		{
			this.Selected.StopTest();
		}

		/// <summary>
		/// Switches the selected light off; the scenes select each light in turn to switch it off.
		/// </summary>
		internal override void Stop()
		{
			this.Selected.Stop();
		}

		#endregion
	}
}
