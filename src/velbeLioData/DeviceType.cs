using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// The kinds of device the overview and the scenes know.
	/// The order follows the rows of the overview's segment table: Light, WallWasher, Fan, SpeakerLight, Rumbler.
	/// </summary>
	public enum DeviceType
	{
		Light = 0,
		WallWasher,
		Fan,
		SpeakerLight,
		Rumbler
	}
}
