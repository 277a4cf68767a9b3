using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Delegate, used by DevicePool.DeviceAddedEvent.
	/// </summary>
	/// <param name="deviceData">The device that was added, as the overview shows it.</param>
	internal delegate void DeviceAddedEventHandler(DeviceData deviceData);
}
