using System;

namespace Zentevik.velbeLio.DirectControlUI.velbeLioData
{
	/// <summary>
	/// Rumbler asset value: the rumble intensity, 0..100.
	/// </summary>
	internal class DCRumblerValueData : DCIntegerValueData
	{
		internal DCRumblerValueData(int intensity)
			: base(DCTools.CorrectIntensity(intensity))
		{
		}
	}
}
