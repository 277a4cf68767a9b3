using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// The kinds of device the overview and the scenes know.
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
