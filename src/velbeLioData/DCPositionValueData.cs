using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Position value: the location text and the height text, separated by a space (e.g. "nw top").
	/// </summary>
	internal class DCPositionValueData : DCValueData
	{
		private DeviceLocation location;
		private DeviceHeight height;

		internal DCPositionValueData(DeviceLocation location, DeviceHeight height)
		{
			this.location = location;
			this.height = height;
		}

		/// <summary>
		/// Constructor from received text; throws FormatException on an unknown location or height.
		/// </summary>
		internal DCPositionValueData(string valueText)
		{
			string[] parts = valueText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 2 ||
				!DCTools.DeviceLocations.TryGetValue(parts[0], out this.location) ||
				!DCTools.DeviceHeights.TryGetValue(parts[1], out this.height))
			{
				throw new FormatException(String.Format("'{0}' is not a position.", valueText));
			}
		}

		public override string ToString()
		{
			return DCTools.GetProtocolText(DCTools.DeviceLocations, this.location) + " " +
				DCTools.GetProtocolText(DCTools.DeviceHeights, this.height);
		}
	}
}
