using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// The zones around the user, in the order of the overview's drop regions.
	/// </summary>
	public enum DeviceLocation
	{
		North = 0,
		NorthEast,
		East,
		SouthEast,
		South,
		SouthWest,
		West,
		NorthWest,
		Center
	}
}
