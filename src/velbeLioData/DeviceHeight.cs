using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Device heights, in the order of the height slider (0 to 3).
	/// </summary>
	public enum DeviceHeight
	{
		None = 0,
		Bottom,
		Middle,
		Top
	}
}
