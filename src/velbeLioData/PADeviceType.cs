using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// The device kinds of the velbeLio protocol, one for each registered description.
	/// Unlike DeviceType, the three lights of a wall washer each have their own value.
	/// </summary>
	internal enum PADeviceType
	{
		Light = 0,
		WallWasher_L,
		WallWasher_M,
		WallWasher_R,
		Rumbler,
		Fan,
		SpeakerLight
	}
}
