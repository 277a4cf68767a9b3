using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Delegate, used by DevicePool.DeviceRemovedEvent.
	/// </summary>
	/// <param name="deviceData">The device that was removed, as the overview showed it.</param>
	internal delegate void DeviceRemovedEventHandler(DeviceData deviceData);
}
